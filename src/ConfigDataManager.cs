/*
 * Singleton that maps config keys to JSON file names and loads a JSON text asset into a list of
 * records. Until Init runs, the map is null and getJsonFile returns null for every key.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ConfigDataManager : Util.Singleton<ConfigDataManager> {

	Dictionary<string, string> JsonFileName ;
	public void Init()
	{
		JsonFileName = new Dictionary<string, string> ();
		JsonFileName.Add ("Craft", "Craft");
		JsonFileName.Add ("Materials", "Materials");
		JsonFileName.Add ("AdventurersTalks", "AdventurersTalks");
		JsonFileName.Add ("QuestArea", "QuestArea");
	}
	public string  getJsonFile(string key)
	{
		try
		{
			// A missing key, or a map never created, throws inside the try and yields null
			// instead.
			return JsonFileName [key];
		}
		catch(System.Exception)
		{
			return null;
		}
	}
	public void LoadData()
	{
		
	}
	public List<T> LoadJson<T> (string fileName)
	{
		// Example: fileName "Craft" loads "FileData/Craft"; the result must be a TextAsset,
		// otherwise txtData is null and reading its text throws.
		var txtData =  ResourcesLoad.Load ("FileData/" + fileName, typeof(TextAsset)) as TextAsset;
		var strData = txtData.text;
		// Empty text returns null rather than an empty list.
		if (strData.Length > 0) {
			return  JsonMapper.ToObject<List<T>>(strData);
		}
		return null;
	}
}
