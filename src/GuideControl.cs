/*
 * Holds guide progress, made of a current guide id and a record of counts keyed by strings, in a
 * model that Init creates once. getData and setData convert the record to and from JSON through a
 * Serialization wrapper. Record strings have four dash-separated parts: the first three form the
 * key and the fourth is a number.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
public class GuideControl : ControlsBase<GuideControl>
{
    private GuideModel m_GuideInfo;
    private bool m_IsInit;


    public GuideControl()
    {
    }

    public void Init()
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_GuideInfo = new GuideModel();
        }
    }
    public GuideInfo getData()
    {
        GuideInfo info = new GuideInfo();
        info.GuideId = getGuideId();
        Serialization<string, int> recordDict = new Serialization<string, int>(getGuideRecord());
        info.GuideRecord = JsonUtility.ToJson(recordDict);
        return info;
    }
    public void setData(GuideInfo info)
    {
        setGuideId(info.GuideId);
        // Replaces the whole record with the parsed dictionary.
        setGuideRecord(JsonUtility.FromJson<Serialization<string, int>>(info.GuideRecord).ToDictionary()); ;
    }
    public void setGuideId(int id)
    {
        m_GuideInfo.GuideId = id;
    }

    public int getGuideId()
    {
        return m_GuideInfo.GuideId;
    }

    public bool checkGuideRecord(string target)
    {
        if (string.IsNullOrEmpty(target))
        {
            return false;
        }
        // Needs at least four parts and an integer fourth part, or indexing or int.Parse throws;
        // for example, a-b-c-2 passes when key a-b-c holds 2 or more.
        string[] strArr = target.Split('-');
        int num = int.Parse(strArr[3]);
        string key = strArr[0] + "-" + strArr[1] + "-"+strArr[2];
        if (m_GuideInfo.GuideRecord.ContainsKey(key))
        {
            if (m_GuideInfo.GuideRecord[key] >= num)
                return true;
            else
                return false;
        }
        else
            return false;
    }
    public void addGuideRecord(string record)
    {
        if(string.IsNullOrEmpty(record))
        {
            return;
        }
        // Adds to any stored count, so recording a-b-c-1 twice leaves 2.
        string[] strArr = record.Split('-');
        int num = int.Parse(strArr[3]);
        string key = strArr[0]+"-"+strArr[1]+"-"+ strArr[2];
        if (m_GuideInfo.GuideRecord.ContainsKey(key))
        {
            m_GuideInfo.GuideRecord[key] += num;
        }
        else
            m_GuideInfo.GuideRecord.Add(key, num);
    }
    public void setGuideRecord(Dictionary<string, int> dict)
    {
        m_GuideInfo.GuideRecord = dict;
    }
    public Dictionary<string, int> getGuideRecord()
    {
        return m_GuideInfo.GuideRecord;
    }
}
