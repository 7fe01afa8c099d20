using GalneZa.Pebble.Client.Util;
using UnityEngine;

namespace GalneZa.Pebble.Client
{
  /// <summary>
  /// Shows the game's popups; with no screen, each is shown as a line of the log.
  /// </summary>
  public class ScreenManager : MonoBehaviour
  {
    public void ShowWelcomeBackPopup(long lastClosedTimeMs, double cashMade)
    {
      long secondsAway = (TimeUtil.GetMsTime() - lastClosedTimeMs) / 1000;
      Debug.Log(string.Format("Welcome back! You were away for {0} seconds and made ${1:F2}.", secondsAway, cashMade));
    }

    public void ShowChooseAvatarPopup()
    {
      Debug.Log("Choose your avatar.");
    }
  }
}
