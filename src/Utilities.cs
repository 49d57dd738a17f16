/*
 * Current UTC Unix milliseconds, and milliseconds to whole days truncated, e.g. 129600000 gives 1.
 */
using System;

public static class Utilities
{
    public static long GetUTCTimeAsMilliseconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static int ConvertMillisecondsToDays(long milliseconds)
    {
        return (int) (milliseconds / (24L * 60 * 60 * 1000));
    }
}
