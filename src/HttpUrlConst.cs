/*
 * Holds the web endpoint addresses in private static fields that the static constructor sets once.
 * Only Web_Urls is public, and it maps request ids to addresses.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

public class HttpUrlConst
{
    private static string Web_UserCenter;
    private static string Web_GameCenter;
    private static string Web_PayCenter;
    private static string Web_GameTop;
    private static string Web_MainGame;
    public static Dictionary<int, string> Web_Urls;
    static HttpUrlConst()
    {
        Web_UserCenter = "http://192.168.1.254:8080/client/request";
        Web_GameCenter = "http://192.168.1.14:8802/gc";
        Web_PayCenter = "http://192.168.1.14:8802/pc";
        Web_GameTop = "http://192.168.1.14:8802/gt";
        Web_MainGame = "http://192.168.1.14:8802/mg";
        // Only key 1001 is mapped, to the user center address. Reading any other key through the
        // indexer throws KeyNotFoundException.
        Web_Urls = new Dictionary<int, string>()
        {
            {1001, Web_UserCenter},
        };
    }
}
