using GalneZa.Pebble.Client.Util;
using UnityEngine;

namespace GalneZa.Pebble.Client.Android
{
  /// <summary>
  /// Calls the app's Java plugin, which exists only on Android, so each call checks the platform first.
  /// </summary>
  class DeviceInfo_Android
  {
    /// <summary>
    /// Looks up the plugin class afresh on every call and invokes the named static Java method; T
    /// has to match the Java return type.
    /// </summary>
    private static T call<T>(string method)
    {
      return new AndroidJavaClass("com.galneza.pebble.DeviceInfoPlugin").CallStatic<T>(method);
    }

    internal static string getPrimaryEmail()
    {
      // Off Android this returns null, not an empty string.
      return Application.platform == RuntimePlatform.Android ? call<string>("getPrimaryEmail") : null;
    }

    internal static void populateDeviceInfo(DeviceInfo info)
    {
      // Off Android no field is touched, so info keeps whatever values it already had.
      if (Application.platform == RuntimePlatform.Android)
      {
        // Fetched once and used for both phoneModel and systemDescription, so the two always
        // match.
        string platform = call<string>("getPlatform");
        info.advertiserID = call<string>("getAdvertisingIdentifier");
        info.carrierName = call<string>("getCarrierName");
        info.deviceID = call<string>("getDeviceID");
        info.displayVersion = call<string>("getDisplayVersion");
        info.fullVersion = call<int>("getFullVersion");
        info.isConnectedToCell = call<bool>("isConnectedToCell");
        info.isConnectedToWiFi = call<bool>("isConnectedToWiFi");
        info.limitAdTracking = call<bool>("limitAdTracking");
        info.networkType = call<string>("getNetworkType");
        info.packageName = call<string>("getPackageName");
        info.phoneModel = platform;
        info.phoneName = call<string>("getPhoneName");
        info.referralCode = call<string>("getReferralCode");
        info.registrationID = call<string>("getRegistrationID");
        info.screenSize = call<int>("getScreenSize");
        info.sDKVersion = call<int>("getSDKVersion");
        info.systemDescription = platform;
        info.systemVersion = call<string>("getSystemVersion");
        info.uniqueIdentifier = call<string>("getUniqueIdentifier");
        info.language = call<string>("getLocaleLanguage");
        info.country = call<string>("getLocaleCountry");
        info.signature = call<string>("getSignature");
        info.referalData = call<string>("getReferralData");
      }
    }
  }
}
