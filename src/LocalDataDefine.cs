/*
 * Two static string keys, one for save data and one for a first-play flag.
 */
using UnityEngine;

public class LocalDataDefine {
	public static string LOCAL_KEY_USER_SAVEDATA = "SaveData";
	public static string LOCAL_KEY_USER_ISFIRSTPLAY = "IsFirstPlay";
}
