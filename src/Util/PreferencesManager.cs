using UnityEngine;

namespace GalneZa.Pebble.Client.Util
{
  public static class PreferencesManager
  {
    /// <summary>
    /// The flags kept in the preferences last one empire's run; a new start or prestige clears them.
    /// </summary>
    public static void ClearFlagsOnPrestige()
    {
      PlayerPrefs.DeleteAll();
    }
  }
}
