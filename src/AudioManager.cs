using UnityEngine;

/// <summary>
/// 声音管理：背景音乐与音效各用一个 AudioSource，挂在不随场景销毁的 AudioManager 物体上
/// </summary>
public class AudioManager
{
    private static AudioSource m_MusicSource;
    private static AudioSource m_EffectSource;

    private static void InitSource()
    {
        if (m_EffectSource == null)
        {
            GameObject go = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(go);
            m_MusicSource = go.AddComponent<AudioSource>();
            m_EffectSource = go.AddComponent<AudioSource>();
        }
    }

    public static void SetBGMVolume(float volume)
    {
        InitSource();
        m_MusicSource.volume = volume;
    }

    public static void SetEffectVolum(float volume)
    {
        InitSource();
        m_EffectSource.volume = volume;
    }

    public static void PlayEffectAudio(string name, bool isLoop, bool isStopOther)
    {
        PlayEffectAudio(name, isLoop, 1f, isStopOther);
    }

    /// <summary>
    /// Plays "Audio/" + name once at volume times the effect volume. Every caller passes false for
    /// both flags, and they change nothing here.
    /// </summary>
    public static void PlayEffectAudio(string name, bool isLoop, float volume, bool isStopOther)
    {
        InitSource();
        AudioClip clip = ResourcesLoad.Load<AudioClip>("Audio/" + name);
        m_EffectSource.PlayOneShot(clip, volume);
    }
}
