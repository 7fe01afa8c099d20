namespace GalneZa.Pebble.Client.Util
{
  /// <summary>
  /// The phone's details, filled by the platform's populateDeviceInfo and sent in the client info.
  /// </summary>
  public class DeviceInfo
  {
    public string advertiserID, carrierName, deviceID, displayVersion, networkType, packageName;
    public string phoneModel, phoneName, referralCode, registrationID, systemDescription, systemVersion;
    public string uniqueIdentifier, language, country, signature, referalData;
    public int fullVersion, screenSize, sDKVersion;
    public bool isConnectedToCell, isConnectedToWiFi, limitAdTracking;
  }
}
