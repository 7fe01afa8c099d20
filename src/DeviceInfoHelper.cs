using Facebook.Unity;
using GalneZa.Pebble.Client.Android;
using GalneZa.Pebble.Client.IOS;
using GalneZa.Pebble.Client.Util;
using System;
using UnityEngine;

namespace GalneZa.Pebble.Client
{
  /// <summary>
  /// Collects install and advertising details arriving from platform callbacks; each arrival clears
  /// its waiting flag and retries sending the client info.
  /// </summary>
  class DeviceInfoHelper
  {
    public static bool WaitingForAdvertisingId { get; private set; }
    public static bool WaitingForInstallReferrer { get; private set; }

    public static string InstallReferrer { get; private set; }
    public static string AdvertisingId { get; private set; }
    public static bool LimitAdTracking { get; private set; }

    static DeviceInfoHelper()
    {
      WaitingForAdvertisingId = true;
      WaitingForInstallReferrer = true;
    }

    internal static void OnInstall(string installReferrer)
    {
      WaitingForInstallReferrer = false;
      InstallReferrer = installReferrer;
      NetworkConnection.TrySendingClientInfo(false);
    }

    internal static void OnObtainedAdvertisingId(string advertisingId, bool limitAdTracking)
    {
      WaitingForAdvertisingId = false;
      AdvertisingId = advertisingId;
      LimitAdTracking = limitAdTracking;
      NetworkConnection.TrySendingClientInfo(false);
    }

    public static int getBundleVersionCode()
    {
      return TrackedBundleVersion.CurrentAndroidBundleVersionCode;
    }

    private static string email;
    /// <summary>
    /// The email lookup result is cached; a null result becomes the empty string, so the platform
    /// is asked at most once.
    /// </summary>
    public static string getPrimaryEmail()
    {
      if (email == null)
      {
        email = DeviceInfo_Android.getPrimaryEmail();
      }

      if (email == null)
      {
        email = String.Empty;
      }

      return email;
    }

    public static DeviceInfo getDeviceInfo()
    {
      DeviceInfo info = new DeviceInfo();
      DeviceInfo_Android.populateDeviceInfo(info);
      DeviceInfo_IOS.populateDeviceInfo(info);

      // If no install referrer callback has arrived yet, the referral data from the device info is
      // used instead and the wait ends.
      if (WaitingForInstallReferrer)
      {
        WaitingForInstallReferrer = false;
        InstallReferrer = info.referalData;
      }

      return info;
    }
  }
}
