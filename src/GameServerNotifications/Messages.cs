using GalneZa.Pebble.Client.Util;
using System.Collections.Generic;

namespace GalneZa.Pebble.GameServerNotifications.Messages
{
  /// <summary>
  /// Used as dictionary keys in the save, where Json.NET writes the member name ("BANK"). Renaming
  /// a member orphans that key in existing save files.
  /// </summary>
  public enum BusinessType
  {
    UNKNOWN_BUSINESS, BANK, CASINO, CLUB, FACTORY, GAS_STATION, METROPOLIS, MOVIE_STUDIO, RESTAURANT,
    RETAIL_STORE, SPORTS_TEAM
  }

  /// <summary>
  /// The first member is the default for an ID the table lacks. Each MULTIPLIER_ and COST_ member
  /// maps to the business with the same name.
  /// </summary>
  public enum UpgradeType
  {
    STARTER_UPGRADE_UNKNOWN, ALL_PROFIT_MULTIPLIER,
    MULTIPLIER_BANK, MULTIPLIER_CASINO, MULTIPLIER_CLUB, MULTIPLIER_FACTORY, MULTIPLIER_GASSTATION,
    MULTIPLIER_METROPOLIS, MULTIPLIER_MOVIESTUDIO, MULTIPLIER_RESTAURANT, MULTIPLIER_RETAILSTORE,
    MULTIPLIER_SPORTSTEAM,
    COST_BANK, COST_CASINO, COST_CLUB, COST_FACTORY, COST_GASSTATION, COST_METROPOLIS, COST_MOVIESTUDIO,
    COST_RESTAURANT, COST_RETAILSTORE, COST_SPORTSTEAM
  }

  public enum EmpireType { STARTER }

  public enum MainTutorialStep { NO_TUT, AVATAR_CHOSEN }

  public enum UserFlag { FB_CONNECTED }

  public class UserInfo
  {
    /// <summary>
    /// A missing key means the flag was never set; FB_CONNECTED only appears after a successful
    /// connect.
    /// </summary>
    public Dictionary<UserFlag, bool> Flags = new Dictionary<UserFlag, bool>();
  }

  public class UserExtra
  {
    public MainTutorialStep MainTutorialStep;
  }

  public class BusinessData
  {
    public int FreeCount;
  }

  public class BasicData
  {
    public Dictionary<BusinessType, BusinessData> Businesses = new Dictionary<BusinessType, BusinessData>();
  }

  public class BusinessEmpireData
  {
    public BasicData BasicData = new BasicData();
    public double Cash, LifetimeCash, Seeds, LifetimeSeeds;
    public int PrestigeCount;
    // When the empire was last updated, in ms since the epoch; 0 before the first update.
    public long LastUpdateTime;
  }

  public class EmpireEcon
  {
    /// <summary>
    /// CashSinceLastSession is the cash credited for the time the game was closed.
    /// </summary>
    public double Cash, CashLifetime, CashSinceLastSession, Seeds, SeedsLifetime;
    public int PrestigeCount;
  }

  public class LoginEcon
  {
    public long Time;
    public EmpireEcon Starter = new EmpireEcon();
  }

  public class SaveGameState
  {
    public UserInfo UserInfo;
    public UserExtra UserExtra;
    public BusinessEmpireData Starter;
  }

  public class FacebookUserInfo
  {
    public string FacebookID, FirstName, LastName, Locale, Gender, Hometown, Location;
    /// <summary>
    /// Whole numbers only, so a fractional timezone such as 5.5 is sent as 5.
    /// </summary>
    public int Timezone, MinAge, MaxAge;
  }

  public class ClientInfo
  {
    public DeviceInfo Device;
    public string InstallReferrer, AdvertisingId, Email;
    public bool LimitAdTracking;
    public int BundleVersionCode;
  }
}
