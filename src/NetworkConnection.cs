using GalneZa.Pebble.Client.Util;
using GalneZa.Pebble.GameServerNotifications.Messages;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace GalneZa.Pebble.Client
{
  /// <summary>
  /// Posts each message as JSON to the game server (PEBBLE_SERVER) plus the message's type name. A
  /// failed send is logged and the game goes on.
  /// </summary>
  public static class NetworkConnection
  {
    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

    private static string ServerAddress
    {
      get { return Environment.GetEnvironmentVariable("PEBBLE_SERVER") ?? "http://localhost:5080/"; }
    }

    public static void SendMessage(object message)
    {
      string type = message.GetType().Name;
      try
      {
        StringContent body = new StringContent(JsonConvert.SerializeObject(message), Encoding.UTF8, "application/json");
        client.Send(new HttpRequestMessage(HttpMethod.Post, ServerAddress + type) { Content = body }).EnsureSuccessStatusCode();
      }
      catch (Exception e)
      {
        Debug.LogError("Failed to send " + type + ": " + e.Message);
      }
    }

    /// <summary>
    /// Sends the client info, unless force is false and an install or advertising callback is still
    /// awaited.
    /// </summary>
    public static void TrySendingClientInfo(bool force)
    {
      DeviceInfo device = DeviceInfoHelper.getDeviceInfo();
      if (!force && (DeviceInfoHelper.WaitingForAdvertisingId || DeviceInfoHelper.WaitingForInstallReferrer))
      {
        return;
      }
      ClientInfo info = new ClientInfo();
      info.Device = device;
      info.InstallReferrer = DeviceInfoHelper.InstallReferrer;
      info.AdvertisingId = DeviceInfoHelper.AdvertisingId;
      info.LimitAdTracking = DeviceInfoHelper.LimitAdTracking;
      info.Email = DeviceInfoHelper.getPrimaryEmail();
      info.BundleVersionCode = DeviceInfoHelper.getBundleVersionCode();
      SendMessage(info);
    }
  }
}
