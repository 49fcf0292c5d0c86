/// <summary>
/// Static settings holder: the readonly strings are key names, and the float fields are mutable
/// process-wide values, with music volume starting at 5 and both toggles at 1.
/// </summary>
public class GameSet
{
	public static readonly string m_Key_MusicVolume 		= "key_musicvolume";
	public static readonly string m_Key_MusicEffectVolume 	= "key_musiceffectvolume";
    public static readonly string m_Key_Last_Weapon = "key_lastweapon";

    public static float m_gameMusicVolume=5;
    public static float m_toggleMusicBG = 1;
    public static float m_toggleMusicEffect = 1;
    public static readonly string m_Key_MusicBG = "key_musicbg";
    public static readonly string m_Key_MusicEffect = "key_musiceffect";
}
