using System;

/// <summary>
/// 时间工具
/// </summary>
public class TimeUtil
{
    /// <summary>
    /// Unix time now, in seconds, or in milliseconds when isSecond is false.
    /// </summary>
    public static long GetTimeStamp(bool isSecond = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return isSecond ? (long)ts.TotalSeconds : (long)ts.TotalMilliseconds;
    }

    /// <summary>
    /// A duration as a clock, e.g. 3725 gives "01:02:05"; below zero counts as zero.
    /// </summary>
    public static string GetSecondString(long second)
    {
        if (second < 0)
            second = 0;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second % 3600 / 60, second % 60);
    }

    /// <summary>
    /// A duration in words, e.g. 3725 gives "1小时2分5秒", 65 gives "1分5秒"; below zero counts as
    /// zero.
    /// </summary>
    public static string GetSecondStrings(long second)
    {
        if (second < 0)
            second = 0;
        long hour = second / 3600;
        long minute = second % 3600 / 60;
        long sec = second % 60;
        if (hour > 0)
            return hour + "小时" + minute + "分" + sec + "秒";
        if (minute > 0)
            return minute + "分" + sec + "秒";
        return sec + "秒";
    }
}
