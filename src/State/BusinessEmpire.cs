using GalneZa.Pebble.Client.Util;
using GalneZa.Pebble.GameServerNotifications.Messages;
using System.Collections.Generic;

namespace GalneZa.Pebble.Client.State
{
  /// <summary>
  /// An empire's figures, kept in its BusinessEmpireData so that they are saved and sent as they are.
  /// </summary>
  public class BusinessEmpire
  {
    // Cash that one business of each type earns per second.
    private static readonly IDictionary<BusinessType, double> ProfitPerSecond = new Dictionary<BusinessType, double>
    {
      { BusinessType.BANK, 1 }, { BusinessType.CASINO, 4 }, { BusinessType.CLUB, 10 },
      { BusinessType.FACTORY, 25 }, { BusinessType.GAS_STATION, 60 }, { BusinessType.METROPOLIS, 150 },
      { BusinessType.MOVIE_STUDIO, 400 }, { BusinessType.RESTAURANT, 1000 },
      { BusinessType.RETAIL_STORE, 2500 }, { BusinessType.SPORTS_TEAM, 6000 }
    };

    public BusinessEmpireData Data { get; private set; }

    public BusinessEmpire(BusinessEmpireData data)
    {
      Data = data;
    }

    public double Cash { get { return Data.Cash; } }
    public double LifetimeCash { get { return Data.LifetimeCash; } }
    public double Seed { get { return Data.Seeds; } }
    public double LifetimeSeed { get { return Data.LifetimeSeeds; } }
    public int PrestigeCount { get { return Data.PrestigeCount; } }

    /// <summary>
    /// Credits the profit of every business owned for the time since the last update, and returns
    /// that last update time in ms; the very first update credits nothing.
    /// </summary>
    public long Update()
    {
      long now = TimeUtil.GetMsTime();
      long last = Data.LastUpdateTime;
      if (last > 0)
      {
        double seconds = (now - last) / 1000.0;
        foreach (KeyValuePair<BusinessType, BusinessData> business in Data.BasicData.Businesses)
        {
          double profit;
          if (ProfitPerSecond.TryGetValue(business.Key, out profit))
          {
            double made = profit * business.Value.FreeCount * seconds;
            Data.Cash += made;
            Data.LifetimeCash += made;
          }
        }
      }
      Data.LastUpdateTime = now;
      return last;
    }
  }
}
