/// <summary>
/// Static string keys for audio: several background tracks, a button click, a boss catch, a gun
/// change and a wave loop. The fields are reassignable, not const.
/// </summary>
public class AudioDefine
{
    public static string HALL_BG = "bgm_lobby";
    public static string WXHH_BG = "WXHHbgm";
    public static string MATCH_BG = "bgm_cpt";
    public static string COMMON_BUTTON_CLICK = "B02";
    public static string FISH_CATCH_BOSS = "CoinLightMove";
    public static string CHANGE_GUN = "change_seat";
    public static string MAIN_WAVE_LOOP = "WaveBackground";
}
