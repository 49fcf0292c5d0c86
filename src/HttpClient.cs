/*
 * Sends a signed JSON POST through BestHTTP and hands successful replies to NetManager. Init wraps
 * the caller's data string and action id in an HttpRequestHead, signs the data with an MD5 digest,
 * serializes the head with JsonUtility and sends it. BestHTTP later calls OnRequestFinished, which
 * parses the body as an HttpResponseHead and forwards its action id and data to
 * NetManager.Instance.DispatchHttpProto.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using Util;
using Net;
using BestHTTP;

public class HttpClient
{
    [Serializable]
    public class HttpRequestHead
    {
        public int msgId;
        public string sid;
        public int uid = 0;
        public int actionId;
        public string sign;
        public string data;
    }

    public class HttpResponseHead
    {
        public int msgId;
        public int actionId;
        public string data;
        public int ret;
        public string errorMsg;
        public string sign;
    }

    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as uppercase hex, two characters per byte, so the 16-byte
    /// digest always gives 32 characters; a byte of 10 becomes "0A".
    /// </summary>
    static string UserMd5(string str)
    {
        String cl = str;
        StringBuilder sb = new StringBuilder();
        MD5 md5 = MD5.Create();
        byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));
        for (int i = 0; i < s.Length; i++)
        {
            sb.Append(s[i].ToString("X2"));
        }
        return sb.ToString();
    }
    public void Init(string url, string data, int actionId)
    {
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, OnRequestFinished);

        string contentData = data;
        HttpRequestHead httpRequestHead = new HttpRequestHead();
        httpRequestHead.sid = string.Empty;
        httpRequestHead.actionId = actionId;
        httpRequestHead.data = contentData;

        // The sign covers only the data string plus a fixed suffix. sid, uid, msgId and actionId
        // are sent unsigned, with msgId and uid left at 0 and sid empty.
        httpRequestHead.sign = UserMd5(httpRequestHead.data + "<SIGN_KEY>");

        // The whole head is serialized again, including the data string that callers pass already
        // in JSON, so that data travels as an escaped string field.
        request.RawData = Encoding.UTF8.GetBytes(JsonUtility.ToJson(httpRequestHead));

        request.AddHeader("Content-type", "application/json; charset=utf-8");
        request.SetHeader("Accept", "application/json");
        request.Send();
    }

    private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
    {
        if (response != null)
        {
            // Bodies are parsed for status 400 as well as 200. Any other status, or a null
            // response, is dropped without a log.
            if (response.StatusCode == 400 || response.StatusCode == 200)
            {
                try
                {
                    HttpResponseHead httpResponseHead = JsonUtility.FromJson<HttpResponseHead>(response.DataAsText);
                    // A negative ret is dropped silently, and errorMsg is not read here.
                    if (httpResponseHead.ret >= 0)
                    {
                        NetManager.Instance.DispatchHttpProto(httpResponseHead.actionId, httpResponseHead.data);
                    }
                }
                catch (Exception)
                {
                    // Both parse failures and exceptions thrown inside DispatchHttpProto end up
                    // here and are only logged.
                    Debug.LogError("接收error");
                }
            }
        }
    }
}
