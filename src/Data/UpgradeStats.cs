using GalneZa.Pebble.GameServerNotifications.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GalneZa.Pebble.Client.Data
{
  public static class UpgradeStats
  {
    /// <summary>
    /// Maps both the profit multiplier and the buy-cost upgrade of a business to that business;
    /// anything else, including ALL_PROFIT_MULTIPLIER, gives UNKNOWN_BUSINESS.
    /// </summary>
    public static BusinessType getBusinessType(UpgradeType upgrade)
    {
      switch (upgrade)
      {
        case UpgradeType.MULTIPLIER_BANK: //Profit
        case UpgradeType.COST_BANK:       //Buy
          return BusinessType.BANK;

        case UpgradeType.MULTIPLIER_CASINO:
        case UpgradeType.COST_CASINO:
          return BusinessType.CASINO;

        case UpgradeType.MULTIPLIER_CLUB:
        case UpgradeType.COST_CLUB:
          return BusinessType.CLUB;

        case UpgradeType.MULTIPLIER_FACTORY:
        case UpgradeType.COST_FACTORY:
          return BusinessType.FACTORY;

        case UpgradeType.MULTIPLIER_GASSTATION:
        case UpgradeType.COST_GASSTATION:
          return BusinessType.GAS_STATION;

        case UpgradeType.MULTIPLIER_METROPOLIS:
        case UpgradeType.COST_METROPOLIS:
          return BusinessType.METROPOLIS;

        case UpgradeType.MULTIPLIER_MOVIESTUDIO:
        case UpgradeType.COST_MOVIESTUDIO:
          return BusinessType.MOVIE_STUDIO;

        case UpgradeType.MULTIPLIER_RESTAURANT:
        case UpgradeType.COST_RESTAURANT:
          return BusinessType.RESTAURANT;

        case UpgradeType.MULTIPLIER_RETAILSTORE:
        case UpgradeType.COST_RETAILSTORE:
          return BusinessType.RETAIL_STORE;

        case UpgradeType.MULTIPLIER_SPORTSTEAM:
        case UpgradeType.COST_SPORTSTEAM:
          return BusinessType.SPORTS_TEAM;

        default:
          return BusinessType.UNKNOWN_BUSINESS;
      }
    }

    //Does it affect profit from business or not?
    public static Boolean isProfitUpgrade(UpgradeType upgrade)
    {
      switch (upgrade)
      {
        case UpgradeType.MULTIPLIER_BANK:
        case UpgradeType.MULTIPLIER_CASINO:
        case UpgradeType.MULTIPLIER_CLUB:
        case UpgradeType.MULTIPLIER_FACTORY:
        case UpgradeType.MULTIPLIER_GASSTATION:
        case UpgradeType.MULTIPLIER_METROPOLIS:
        case UpgradeType.MULTIPLIER_MOVIESTUDIO:
        case UpgradeType.MULTIPLIER_RESTAURANT:
        case UpgradeType.MULTIPLIER_RETAILSTORE:
        case UpgradeType.MULTIPLIER_SPORTSTEAM:
        case UpgradeType.ALL_PROFIT_MULTIPLIER:
          return true;

        default:
          return false;
      }
    }

    /// <summary>
    /// Counterpart of isProfitUpgrade: true only for the per-business COST_ upgrades, so an upgrade
    /// type is never both.
    /// </summary>
    public static Boolean isBuyUpgrade(UpgradeType upgrade)
    {
      switch (upgrade)
      {
        case UpgradeType.COST_BANK:
        case UpgradeType.COST_CASINO:
        case UpgradeType.COST_CLUB:
        case UpgradeType.COST_FACTORY:
        case UpgradeType.COST_GASSTATION:
        case UpgradeType.COST_METROPOLIS:
        case UpgradeType.COST_MOVIESTUDIO:
        case UpgradeType.COST_RESTAURANT:
        case UpgradeType.COST_RETAILSTORE:
        case UpgradeType.COST_SPORTSTEAM:
          return true;

        default:
          return false;
      }
    }
  }

  /// <summary>
  /// One table per currency, each loaded once from its bundled resource when the class is first
  /// touched and shared through Get.
  /// </summary>
  public class AngelUpgradeStats : BaseUpgradeStats
  {
    private static AngelUpgradeStats instance = new AngelUpgradeStats();
    private AngelUpgradeStats() : base("Data/angelupgradestats") { }

    public static AngelUpgradeStats Get
    {
      get
      {
        return instance;
      }
    }
  }

  public class CashUpgradeStats : BaseUpgradeStats
  {
    private static CashUpgradeStats instance = new CashUpgradeStats();
    private CashUpgradeStats() : base("Data/cashupgradestats") { }

    public static CashUpgradeStats Get
    {
      get
      {
        return instance;
      }
    }
  }

  public class DiamondUpgradeStats : BaseUpgradeStats
  {
    private static DiamondUpgradeStats instance = new DiamondUpgradeStats();
    private DiamondUpgradeStats() : base("Data/diamondupgradestats") { }

    /// <summary>
    /// Returns the smallest ALL_PROFIT_MULTIPLIER value that is at least currMax, or currMax itself
    /// if none qualifies. Example: values 3, 5, 10 with currMax 4 give 5; with currMax 11 they give
    /// 11.
    /// </summary>
    public int GetNextAllProfitMultiplier(int currMax)
    {
      int ret = currMax;
      bool taken = false;
      foreach (int ID in GetIDs())
      {
        if (getUpgradeType(ID) == UpgradeType.ALL_PROFIT_MULTIPLIER)
        {
          // The double value is truncated, so 2.9 counts as 2 here.
          int val = (int)(getValue(ID));
          if (val >= currMax)
          {
            // taken stays false until the first candidate; a value equal to currMax is kept, since
            // nothing smaller can qualify.
            if (!taken)
            {
              ret = val;
              taken = true;
            }
            else
            {
              ret = Math.Min(val, ret);
            }
          }
        }
      }

      return ret;
    }

    public static DiamondUpgradeStats Get
    {
      get
      {
        return instance;
      }
    }
  }

  /// <summary>
  /// Holds one upgrade table keyed by upgrade ID. The file is tab separated, with the ID in the
  /// first column followed by the Col columns in enum order, so Col index + 1 is the file column.
  /// </summary>
  public class BaseUpgradeStats
  {
    public enum Col { UPGRADE_NAME, UPGRADE_TYPE, VALUE, COST }

    protected ReadOnlyCollection<int> ids;
    protected IDictionary<int, String> upgradeNames = new Dictionary<int, String>();
    protected IDictionary<int, UpgradeType> upgradeTypes = new Dictionary<int, UpgradeType>();
    protected IDictionary<int, double> values = new Dictionary<int, double>();
    protected IDictionary<int, double> costs = new Dictionary<int, double>();

    protected BaseUpgradeStats(String file)
    {
      // Any load or parse failure is only logged, leaving ids null and the dictionaries partly
      // filled; callers of GetIDs must allow for null.
      parseTextFile(file);
    }

    private void parseTextFile(String filePath)
    {
      try
      {
        TextAsset txtAsset = (TextAsset)Resources.Load(filePath, typeof(TextAsset));

        // A missing resource makes txtAsset null, and the resulting exception is caught below.
        StringReader reader = new StringReader(txtAsset.text);
        List<int> idList = new List<int>();

        // Skip the col header
        reader.ReadLine();

        String line;
        while ((line = reader.ReadLine()) != null)
        {
          // Read the columns of data
          String[] columns = line.Split('\t');

          // We want at least five columns
          if (columns.Length < (int)Col.COST + 2) continue;

          // Parse the upgrade ID from the first column
          int upgradeId = int.Parse(columns[0]);

          // Add the ID to our list
          idList.Add(upgradeId);

          // Save out the rest
          saveStat(upgradeId, Col.UPGRADE_NAME, columns[(int)Col.UPGRADE_NAME + 1]);
          // A later row with the same ID overwrites the earlier values, but its ID is still added
          // to the list a second time.
          saveStat(upgradeId, Col.UPGRADE_TYPE, columns[(int)Col.UPGRADE_TYPE + 1]);
          saveStat(upgradeId, Col.VALUE, columns[(int)Col.VALUE + 1]);
          saveStat(upgradeId, Col.COST, columns[(int)Col.COST + 1]);
        }

        // Sort and make const the list
        idList.Sort();
        // IDs are sorted, so GetIDs always enumerates in ascending order, whatever the row order
        // in the file.
        ids = new ReadOnlyCollection<int>(idList);

        reader.Close();
      }
      catch (Exception e)
      {
        Debug.LogError("Error is :" + e);
      }
    }

    private void saveStat(int id, Col col, string value)
    {
      switch (col)
      {
        case Col.UPGRADE_NAME:
          upgradeNames[id] = value;
          break;
        case Col.UPGRADE_TYPE:
          // Unknown type names fall back to STARTER_UPGRADE_UNKNOWN instead of throwing, so one
          // bad row does not drop the rest of the table.
          if (Enum.IsDefined(typeof(UpgradeType), value))
          {
            upgradeTypes[id] = (UpgradeType)Enum.Parse(typeof(UpgradeType), value);
          }
          else
          {
            upgradeTypes[id] = UpgradeType.STARTER_UPGRADE_UNKNOWN;
            Debug.LogError("Couldn't parse UpgradeType: " + value);
          }
          break;
        case Col.VALUE:
          // The tables are written with a decimal point, whatever the device's locale.
          values[id] = double.Parse(value, CultureInfo.InvariantCulture);
          break;
        case Col.COST:
          costs[id] = double.Parse(value, CultureInfo.InvariantCulture);
          break;
      }
    }

    public ReadOnlyCollection<int> GetIDs()
    {
      return ids;
    }

    public double getCost(int id)
    {
      // The -1, "Empty", STARTER_UPGRADE_UNKNOWN and 0 defaults mark an ID that is not in the
      // table.
      return costs.ContainsKey(id) ? costs[id] : -1;
    }

    public String getUpgradeName(int id)
    {
      return upgradeNames.ContainsKey(id) ? upgradeNames[id] : "Empty";
    }

    public UpgradeType getUpgradeType(int id)
    {
      return upgradeTypes.ContainsKey(id) ? upgradeTypes[id] : UpgradeType.STARTER_UPGRADE_UNKNOWN;
    }

    public double getValue(int id)
    {
      return values.ContainsKey(id) ? values[id] : 0;
    }

    /// <summary>
    /// Counts distinct IDs that have a type, which can be fewer than GetIDs when IDs repeat.
    /// </summary>
    public int getLengthOfUpgrades()
    {
      return upgradeTypes.Count;
    }
  }

}
