using GalneZa.Pebble.Client.Data;
using GalneZa.Pebble.GameServerNotifications.Messages;
using System;
using System.Globalization;
using System.IO;
using Xunit;

public class UpgradeStatsTests
{
  /// <summary>
  /// Exposes the base constructor so the tests can load a table from any resource path.
  /// </summary>
  class Table : BaseUpgradeStats
  {
    public Table(string file) : base(file)
    {
    }
  }

  [Fact]
  public void TableAnswersByIdInAscendingOrder()
  {
    CashUpgradeStats table = CashUpgradeStats.Get;
    // IDs come back in ascending order.
    Assert.Equal(new[] { 1, 2, 3, 4 }, table.GetIDs());
    Assert.Equal("Golden Vaults", table.getUpgradeName(1));
    Assert.Equal(UpgradeType.MULTIPLIER_BANK, table.getUpgradeType(1));
    Assert.Equal(1.5, table.getValue(1));
    Assert.Equal(250.75, table.getCost(1));
    // An ID that is not in the table.
    Assert.Equal("Empty", table.getUpgradeName(9));
    Assert.Equal(UpgradeType.STARTER_UPGRADE_UNKNOWN, table.getUpgradeType(9));
    Assert.Equal(0, table.getValue(9));
    // A cost of -1 marks a missing ID, so it is not mistaken for a free upgrade.
    Assert.Equal(-1, table.getCost(9));
  }

  [Fact]
  public void MissingTableIsLoggedNotThrown()
  {
    StringWriter error = new StringWriter();
    TextWriter stderr = Console.Error;
    Console.SetError(error);
    // The constructor catches the load failure and writes "Error is" to stderr instead of
    // throwing.
    Table table = new Table("Data/missing");
    Console.SetError(stderr);
    // After a failed load GetIDs is null, not empty.
    Assert.Null(table.GetIDs());
    Assert.Contains("Error is", error.ToString());
  }

  [Fact]
  public void NextAllProfitMultiplierIsTheSmallestAtLeastCurrMax()
  {
    Assert.Equal(5, DiamondUpgradeStats.Get.GetNextAllProfitMultiplier(5));
    // Both 4 and 5 give 5: the result is the smallest entry not below the argument.
    Assert.Equal(5, DiamondUpgradeStats.Get.GetNextAllProfitMultiplier(4));
    Assert.Equal(11, DiamondUpgradeStats.Get.GetNextAllProfitMultiplier(11));
  }

  [Fact]
  public void ValuesReadTheSameUnderAGermanLocale()
  {
    CultureInfo culture = CultureInfo.CurrentCulture;
    // Under de-DE the comma is the decimal separator. The values must still read as 1.5 and
    // 250.75, so parsing cannot follow the current culture.
    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    Table table = new Table("Data/cashupgradestats");
    // Restored before the asserts, so only the load runs under de-DE.
    CultureInfo.CurrentCulture = culture;
    Assert.Equal(1.5, table.getValue(1));
    Assert.Equal(250.75, table.getCost(1));
  }

  [Fact]
  public void UpgradesAreClassifiedByBusinessAndKind()
  {
    Assert.Equal(BusinessType.CASINO, UpgradeStats.getBusinessType(UpgradeType.COST_CASINO));
    Assert.Equal(BusinessType.SPORTS_TEAM, UpgradeStats.getBusinessType(UpgradeType.MULTIPLIER_SPORTSTEAM));
    // ALL_PROFIT_MULTIPLIER belongs to no single business.
    Assert.Equal(BusinessType.UNKNOWN_BUSINESS, UpgradeStats.getBusinessType(UpgradeType.ALL_PROFIT_MULTIPLIER));
    // Profit upgrades are the multiplier kinds; buy upgrades are the COST_ kinds.
    Assert.True(UpgradeStats.isProfitUpgrade(UpgradeType.ALL_PROFIT_MULTIPLIER));
    Assert.False(UpgradeStats.isProfitUpgrade(UpgradeType.COST_BANK));
    Assert.True(UpgradeStats.isBuyUpgrade(UpgradeType.COST_BANK));
    Assert.False(UpgradeStats.isBuyUpgrade(UpgradeType.MULTIPLIER_BANK));
  }
}
