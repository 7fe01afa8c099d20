using GalneZa.Pebble.Client;
using GalneZa.Pebble.Client.IOS;
using Newtonsoft.Json.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeviceInfoTests
{
  [Fact]
  public void AndroidClientInfoGoesOnceBothCallbacksCame()
  {
    using (Game game = new Game("Android"))
    {
      game.Launch();
      game.Scene.SendMessage("OnInstall", "utm_source=mail");
      // ClientInfo is held back even after the install callback; it only goes out once a frame has
      // run.
      Assert.Equal(0, game.Count("ClientInfo"));
      Application.RunFrame();
      JObject info = game.Sent("ClientInfo");
      Assert.Equal("utm_source=mail", (string)info["InstallReferrer"]);
      Assert.Equal("ad-1", (string)info["AdvertisingId"]);
      Assert.Equal("Carrier", (string)info["Device"]["carrierName"]);
      Assert.Equal("player@example.com", (string)info["Email"]);

      // Where no install callback came, the device's referral data stands in.
      Application.Quit();
      // Relaunching without OnInstall leaves the referral data as the only source.
      game.Launch();
      Application.RunFrame();
      Assert.Equal("device_ref", (string)game.Sent("ClientInfo")["InstallReferrer"]);
    }
  }

  [Fact]
  public void IOSClientInfoComesFromTheBindings()
  {
    using (Game game = new Game("IPhonePlayer"))
    {
      game.Launch();
      Application.RunFrame();
      JToken device = game.Sent("ClientInfo")["Device"];
      Assert.Equal("Carrier", (string)device["carrierName"]);
      Assert.Equal(42, (int)device["fullVersion"]);
      Assert.Equal("iPhone9,1", (string)device["phoneModel"]);
      // phoneModel and systemDescription carry the same value.
      Assert.Equal("iPhone9,1", (string)device["systemDescription"]);
      // Cell before Wi-Fi, then Wi-Fi, then None.
      Assert.Equal("Cell", (string)device["networkType"]);
      // getNetworkType is private static, so it is reached by reflection; the arguments are (cell,
      // wifi).
      MethodInfo networkType = typeof(DeviceInfo_IOS).GetMethod("getNetworkType", BindingFlags.NonPublic | BindingFlags.Static);
      Assert.Equal("Wifi", networkType.Invoke(null, new object[] { false, true }));
      Assert.Equal("None", networkType.Invoke(null, new object[] { false, false }));
    }
  }

  [Fact]
  public void PrimaryEmailIsAskedOnceAndNullReadsAsEmpty()
  {
    using (Game game = new Game())
    {
      game.Launch();
      // Off Android the null email reads as "".
      Assert.Equal("", DeviceInfoHelper.getPrimaryEmail());
      // Switching the platform afterwards does not change the answer, because the email is asked
      // only once.
      System.Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
      Assert.Equal("", DeviceInfoHelper.getPrimaryEmail());
    }
  }
}
