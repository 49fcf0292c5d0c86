/*
 * Holds the player's settings in a SettingModels instance that Init creates once, and applies them
 * to audio. setData loads a SettingInfo into the model, decoding two schedule dictionaries from
 * JSON, and getData builds the reverse snapshot. The music and sound setters push volume to
 * AudioManager at once. The add methods change schedule counts and save after every call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.AccessControl;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏设置数据管理
/// </summary>
public class SettingControl : ControlsBase<SettingControl>
{
    SettingModels m_SettingModel;

    bool m_IsInit = false;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void Init()        
    {
        if (!m_IsInit)
        {
            m_IsInit = true;
            m_SettingModel = new SettingModels();
            InitEventListener();
        }
    }

    public void InitEventListener()
    {

    }

    public void RemoveEventListener()
    {

    }

    public void setData(SettingInfo setting)
    {
        // A null or empty JSON string skips the setter, so the model keeps its previous schedule
        // instead of being cleared.
        if (!string.IsNullOrEmpty(setting.MaterialSchedules))
        {
            // JsonUtility cannot serialize a Dictionary directly, so the Serialization wrapper
            // carries the pairs and ToDictionary rebuilds them.
            setMaterialSchedule(JsonUtility.FromJson<Serialization<int, int>>(setting.MaterialSchedules).ToDictionary());
        }

        if (!string.IsNullOrEmpty(setting.CreateSchedule))
        {
            setCreateSchedule(JsonUtility.FromJson<Serialization<int, int>>(setting.CreateSchedule).ToDictionary());
        }

        // These three values are applied unconditionally; setMusicState and setSoundState also
        // change the live volumes.
        setReNameCount(setting.ReNameCount);

        setMusicState(setting.MusicState);

        setSoundState(setting.SoundState);
    }

    public SettingInfo getData()
    {
        SettingInfo tmp = new SettingInfo
        {
            MusicState = getMusicState(),
            SoundState = getSoundState(),
            ReNameCount = getReNameCount(),
            MaterialSchedules = JsonUtility.ToJson(new Serialization<int, int>(getMaterialSchedule())),
            CreateSchedule = JsonUtility.ToJson(new Serialization<int, int>(getCreateSchedule())),
        };

        return tmp;
    }

    #region 
    /// <summary>
    /// 音乐开启
    /// </summary>
    /// <param name="state"></param>
    public void setMusicState(bool state)
    {
        m_SettingModel.MusicState = state;
        if(state)
        {
            AudioManager.SetBGMVolume(1.0f);
        }
        else
        {
            AudioManager.SetBGMVolume(0.0f);
        }
    }

    public bool getMusicState()
    {
        return m_SettingModel.MusicState;
    }
    #endregion

    #region 
    /// <summary>
    /// 音效开启
    /// </summary>
    /// <param name="state"></param>
    public void setSoundState(bool state)
    {
        m_SettingModel.SoundState = state;
        if (state)
        {
            GameSet.m_toggleMusicEffect = 1.0f;
            AudioManager.SetEffectVolum(1.0f);
        }
        else
        {
            GameSet.m_toggleMusicEffect = 0.0f;
            AudioManager.SetEffectVolum(0.0f);
        }
    }

    public bool getSoundState()
    {
        return m_SettingModel.SoundState;
    }
    #endregion

    #region 
    public void setReNameCount(int count)
    {
        m_SettingModel.ReNameCount = count;
    }

    public int getReNameCount()
    {
        return m_SettingModel.ReNameCount;
    }
    #endregion

    #region 
    public void setMaterialSchedule(Dictionary<int, int> dict)
    {
        // Stores the caller's dictionary by reference, and the getter returns that same object, so
        // later changes through either side reach the model and the next getData.
        m_SettingModel.MaterialSchedule = dict;
    }

    public Dictionary<int, int> getMaterialSchedule()
    {
        return m_SettingModel.MaterialSchedule;
    }

    public void addMaterialSchedule(int key,int num)
    {
        // Counts accumulate per key: with key 3 at 5, adding 2 gives 7; a missing key starts at
        // num.
        if(m_SettingModel.MaterialSchedule.ContainsKey(key))
        {
            m_SettingModel.MaterialSchedule[key] += num;
        }else{
            m_SettingModel.MaterialSchedule.Add(key,num);
        }
        // SaveDate runs after every single addition, not once per batch.
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }
    #endregion

    #region 
    public void setCreateSchedule(Dictionary<int, int> dict)
    {
        m_SettingModel.CreateSchedule = dict;
    }

    public Dictionary<int, int> getCreateSchedule()
    {
        return m_SettingModel.CreateSchedule;
    }

    public void addCreateSchedule(int key,int num)
    {
        // Same accumulate-then-save rule as addMaterialSchedule, applied to the create schedule.
        if(m_SettingModel.CreateSchedule.ContainsKey(key))
        {
            m_SettingModel.CreateSchedule[key] += num;
        }else{
            m_SettingModel.CreateSchedule.Add(key,num);
        }

        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }
    #endregion
}
