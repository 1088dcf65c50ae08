/*
 * Returns the current UTC time as whole milliseconds since the Unix epoch, dropping fractions, for
 * Auth timestamps and UnityWebManage timeouts.
 */
using System;

/// <summary>
/// 汎用メソッド群
/// </summary>
public class Util
{
    public static DateTime unixTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    public static long Timestamp()
    {
        // 現在時刻をDateTimeで
        DateTime nowTime = System.DateTime.Now.ToUniversalTime();
        // 経過時間をTimeSpanで
        TimeSpan span = nowTime - unixTime;
        // MilliSecondに変換
        return (long)span.TotalMilliseconds;
    }

}
