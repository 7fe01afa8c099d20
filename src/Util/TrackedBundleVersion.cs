namespace GalneZa.Pebble.Client.Util
{
  public static class TrackedBundleVersion
  {
    // The Android build's version code, raised with each release.
    public const int CurrentAndroidBundleVersionCode = 1;
  }
}
