using GalneZa.Pebble.Client;
using GalneZa.Pebble.GameServerNotifications.Messages;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FacebookTests
{
  [Fact]
  public void ConnectSendsTheProfileAndMarksTheUser()
  {
    using (Game game = new Game())
    {
      game.Launch();
      Application.RunFrame();
      FacebookScript facebook = game.Scene.GetComponent<FacebookScript>();
      // No account on the device cancels the login; an unreadable one is an error.
      Environment.SetEnvironmentVariable("FACEBOOK_PROFILE", null);
      facebook.Connect();
      // A cancelled login writes nothing about Facebook to the error log.
      Assert.DoesNotContain("Facebook", game.Error.ToString());
      Environment.SetEnvironmentVariable("FACEBOOK_PROFILE", Path.Combine(game.DataPath, "missing.json"));
      facebook.Connect();
      Assert.Contains("Facebook Auth Error", game.Error.ToString());
      // Neither failure sends a profile or sets FB_CONNECTED.
      Assert.Equal(0, game.Count("FacebookUserInfo"));
      Assert.False(GameStateUpdater.Instance.User.Flags.ContainsKey(UserFlag.FB_CONNECTED));

      string profile = Path.Combine(game.DataPath, "profile.json");
      // The hometown and location objects are reduced to their name, and age_range splits into
      // MinAge and MaxAge.
      File.WriteAllText(profile, "{'id':'42','first_name':'Ada','last_name':'King','timezone':5.5,'locale':'en_GB','gender':'female',"
        + "'hometown':{'id':'1','name':'London'},'location':{'id':'2','name':'Paris'},'age_range':{'min':21,'max':30}}");
      Environment.SetEnvironmentVariable("FACEBOOK_PROFILE", profile);
      facebook.Connect();
      // The comparison is by text, so the sent property order must follow FacebookUserInfo's field
      // order. A timezone of 5.5 is expected as 5.
      JObject expected = JObject.Parse("{FacebookID:'42',FirstName:'Ada',LastName:'King',Locale:'en_GB',Gender:'female',"
        + "Hometown:'London',Location:'Paris',Timezone:5,MinAge:21,MaxAge:30}");
      Assert.Equal(expected.ToString(), game.Sent("FacebookUserInfo").ToString());
      Assert.True(GameStateUpdater.Instance.User.Flags[UserFlag.FB_CONNECTED]);
    }
  }
}
