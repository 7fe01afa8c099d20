using System;

namespace GalneZa.Pebble.Client.Util
{
  public static class TimeUtil
  {
    /// <summary>
    /// UTC milliseconds since the Unix epoch, the same unit as LastUpdateTime.
    /// </summary>
    public static long GetMsTime()
    {
      return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
  }
}
