using System;
using GalneZa.Pebble.Client.Util;
using UnityEngine;
using System.Runtime.InteropServices;

namespace GalneZa.Pebble.Client.IOS
{
  /// <summary>
  /// Native iOS bindings resolved from the app binary itself; calling them off iOS would fail, so
  /// populateDeviceInfo checks the platform first.
  /// </summary>
  class DeviceInfo_IOS
  {
    [DllImport("__Internal")]
    private static extern string getAdvertisingIdentifier();

    [DllImport("__Internal")]
    private static extern string getCarrierName();

    [DllImport("__Internal")]
    private static extern string getDeviceID();

    [DllImport("__Internal")]
    private static extern string getDisplayVersion();

    [DllImport("__Internal")]
    private static extern Int32 getFullVersion();

    [DllImport("__Internal")]
    private static extern Boolean isConnectedToCell();

    [DllImport("__Internal")]
    private static extern Boolean isConnectedToWiFi();

    [DllImport("__Internal")]
    private static extern Boolean limitAdTracking();

    [DllImport("__Internal")]
    private static extern string getPackageName();

    [DllImport("__Internal")]
    private static extern string getPhoneName();

    [DllImport("__Internal")]
    private static extern string getReferralCode();

    [DllImport("__Internal")]
    private static extern string getRegistrationID();

    [DllImport("__Internal")]
    private static extern Int32 getScreenSize();

    [DllImport("__Internal")]
    private static extern Int32 getSDKVersion();

    [DllImport("__Internal")]
    private static extern string getPlatform();

    [DllImport("__Internal")]
    private static extern string getSystemVersion();

    [DllImport("__Internal")]
    private static extern string getUniqueIdentifier();

    [DllImport("__Internal")]
    private static extern string getLocaleLanguage();

    [DllImport("__Internal")]
    private static extern string getLocaleCountry();

    [DllImport("__Internal")]
    private static extern string getSignature();

    /// <summary>
    /// iOS never provides an email; the empty string is the fixed result.
    /// </summary>
    internal static string getPrimaryEmail()
    {
      return String.Empty;
    }

    internal static void populateDeviceInfo(DeviceInfo info)
    {
      // On other platforms the info object is left unchanged.
      if (Application.platform == RuntimePlatform.IPhonePlayer)
      {
        String platform = getPlatform();
        bool isConnectedToCell = DeviceInfo_IOS.isConnectedToCell();
        bool isConnectedToWiFi = DeviceInfo_IOS.isConnectedToWiFi();

        info.advertiserID = DeviceInfo_IOS.getAdvertisingIdentifier();
        info.carrierName = DeviceInfo_IOS.getCarrierName();
        info.deviceID = DeviceInfo_IOS.getDeviceID();
        info.displayVersion = DeviceInfo_IOS.getDisplayVersion();
        info.fullVersion = DeviceInfo_IOS.getFullVersion();
        info.isConnectedToCell = isConnectedToCell;
        info.isConnectedToWiFi = isConnectedToWiFi;
        info.limitAdTracking = DeviceInfo_IOS.limitAdTracking();
        // Cell takes precedence over Wi-Fi when both report connected.
        info.networkType = getNetworkType(isConnectedToCell, isConnectedToWiFi);
        info.packageName = DeviceInfo_IOS.getPackageName();
        // The same platform string fills both the phone model and the system description.
        info.phoneModel = platform;
        info.phoneName = DeviceInfo_IOS.getPhoneName();
        info.referralCode = DeviceInfo_IOS.getReferralCode();
        info.registrationID = DeviceInfo_IOS.getRegistrationID();
        info.screenSize = DeviceInfo_IOS.getScreenSize();
        info.sDKVersion = DeviceInfo_IOS.getSDKVersion();
        info.systemDescription = platform;
        info.systemVersion = DeviceInfo_IOS.getSystemVersion();
        info.uniqueIdentifier = DeviceInfo_IOS.getUniqueIdentifier();
        info.language = DeviceInfo_IOS.getLocaleLanguage();
        info.country = DeviceInfo_IOS.getLocaleCountry();
        info.signature = DeviceInfo_IOS.getSignature();
      }
    }

    private static string getNetworkType(bool cell, bool wifi)
    {
      if (cell)
      {
        return "Cell";
      }
      else if (wifi)
      {
        return "Wifi";
      }
      else
      {
        return "None";
      }
    }
  }
}
