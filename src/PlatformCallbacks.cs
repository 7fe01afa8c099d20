using UnityEngine;

namespace GalneZa.Pebble.Client
{
  /// <summary>
  /// Receives the platform's callbacks for DeviceInfoHelper: the advertising id, asked for in Start,
  /// and the install referrer, which the Android plugin sends as the message OnInstall.
  /// </summary>
  public class PlatformCallbacks : MonoBehaviour
  {
    void Start()
    {
      Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, errorMsg) =>
        DeviceInfoHelper.OnObtainedAdvertisingId(advertisingId, !trackingEnabled));
    }

    void OnInstall(string installReferrer)
    {
      DeviceInfoHelper.OnInstall(installReferrer);
    }
  }
}
