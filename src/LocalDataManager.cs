/*
 * Singleton wrapper over Unity PlayerPrefs that reads and writes string, int, float and bool
 * values by key. Reads return the given default when the key is absent, and bools are stored as
 * int 1 or 0.
 */
using UnityEngine;

public class LocalDataManager : Util.Singleton<LocalDataManager>
{
    public LocalDataManager()
    {

    }
    protected void Init()
    {

    }

    public string getStringValue(string key, string defaultVal)
    {
        string strValue = defaultVal;
        strValue = PlayerPrefs.GetString(key, defaultVal);
        return strValue;
    }

    /// <summary>
    /// PlayerPrefs keeps writes in memory until PlayerPrefs.Save runs or the app quits normally.
    /// </summary>
    public void setStringValue(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
    }

    public int getIntValue(string key, int defaultVal)
    {
        int intValue = defaultVal;
        intValue = PlayerPrefs.GetInt(key, defaultVal);
        return intValue;
    }

    public void setIntValue(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
    }

    public float getFloatValue(string key, float defaultVal)
    {
        float floatVal = defaultVal;
        floatVal = PlayerPrefs.GetFloat(key, defaultVal);
        return floatVal;
    }

    public void setFloatgValue(string key, float val)
    {
        PlayerPrefs.SetFloat(key, val);
    }

    /// <summary>
    /// The default is mapped to 1 or 0 before the read. Only a stored 1 gives true, so a stored 2
    /// reads as false.
    /// </summary>
    public bool getBoolValue(string key, bool defaultVal)
    {
        int intValue = 0;
        if (defaultVal)
        {
            intValue = 1;
        }
        intValue = PlayerPrefs.GetInt(key, intValue);
        if (intValue == 1)
        {
            return true;
        }
        return false;
    }

    public void setBoolValue(string key, bool val)
    {
        int intValue = 0;
        if (val)
        {
            intValue = 1;
        }
        PlayerPrefs.SetInt(key, intValue);
    }
}
