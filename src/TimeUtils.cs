using System;

/// <summary>
/// Unix seconds; a DateTime's clock reading is taken as UTC whatever its Kind.
/// </summary>
public static class TimeUtils
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static long GetCurrentUTSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public static DateTime ConvertUTCSecondToDateTime(long seconds)
    {
        return Epoch.AddSeconds(seconds);
    }

    public static long ConvertDateTimeToUTC(DateTime time)
    {
        return (time.Ticks - Epoch.Ticks) / TimeSpan.TicksPerSecond;
    }
}
