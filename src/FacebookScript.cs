using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

namespace GalneZa.Pebble.Client
{
class FacebookScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		FB.Init(onInitComplete, onHideUnity);
	}

    private void onHideUnity(bool isUnityShown)
    {
        
    }

    private void onInitComplete()
    {
       

    }

    /// <summary>
    /// Does nothing when already logged in, so the profile is fetched only after a fresh login.
    /// </summary>
    public void Connect()
	{
		if(FB.IsLoggedIn)
		{
			return;
		}
		List<string> perms = new List<string>();
		perms.Add("public_profile");
		perms.Add("email");
        FB.LogInWithReadPermissions(perms, AuthCallback);
	}
	
	/// <summary>
	/// A cancelled login is ignored silently; only an error is logged.
	/// </summary>
	void AuthCallback(ILoginResult result)
	{
		if(!result.Cancelled)
		{
			if(result.Error != null)
			{
				UnityEngine.Debug.LogError("Facebook Auth Error: " + result.Error);
			}else{
				AccessToken token = result.AccessToken;
		        GetFacebookData(token);
			}
		}
	}
	
	void GetFacebookData (AccessToken token)
	{
        
        string query =
        string.Format("/{0}?fields=id,first_name,last_name,timezone,hometown,location,locale,gender,age_range",
                      token.UserId);

        FB.API(query, HttpMethod.GET, response => {
                IDictionary<string, object> dict = response.ResultDictionary;
                GameServerNotifications.Messages.FacebookUserInfo info = new GameServerNotifications.Messages.FacebookUserInfo();
			    info.FacebookID = token.UserId;
                info.FirstName = GetField<string>(dict, "first_name");
                info.LastName = GetField<string>(dict, "last_name");
                // Graph returns timezone as a number, which JSON gives as long or double.
                info.Timezone = (int)System.Convert.ToDouble(GetField<object>(dict, "timezone"));
                info.Locale = GetField<string>(dict, "locale");
                info.Gender = GetField<string>(dict, "gender");

                IDictionary<string, object> hometown = GetField<IDictionary<string, object>>(dict, "hometown");
                if (hometown != null)
                {
                    info.Hometown = GetField<string>(hometown, "name");
                }
                IDictionary<string, object> location = GetField<IDictionary<string, object>>(dict, "location");
                if (location != null)
                {
                    info.Location = GetField<string>(location, "name");
                }

                IDictionary<string, object> ageRange = GetField<IDictionary<string, object>>(dict, "age_range");
                if(ageRange != null){
                    // The age bounds are read as long; a missing bound reads as 0, and "max" is
                    // often absent for the top range.
                    info.MinAge = (int)GetField<long>(ageRange, "min");
                    info.MaxAge = (int)GetField<long>(ageRange, "max");
                }     

			    SaveFacebookData(info);
                // The connected flag is set even if the profile request failed, since the response
                // is not checked for an error.
                GameStateUpdater.Instance.User.Flags[GameServerNotifications.Messages.UserFlag.FB_CONNECTED] = true;
            }, null);
	} 
	
    public void SaveFacebookData(GameServerNotifications.Messages.FacebookUserInfo info){
        NetworkConnection.SendMessage(info);
    }

    private static V GetField<V>(IDictionary<string, object> dict, string key)
    {
        return GetField<V>(dict, key, default(V));
    }

    /// <summary>
    /// A missing or wrongly typed field yields defaultValue, or the empty string for string fields,
    /// otherwise default(V); strings therefore never come back null.
    /// </summary>
    private static V GetField<V>(IDictionary<string, object> dict, string key, V defaultValue)
    {
        if (dict.ContainsKey(key) && dict[key] is V)
        {
            return (V)dict[key];
        }
        else if (defaultValue != null)
        {
            return defaultValue;
        }
        else if (typeof(V) == typeof(string))
        {
            return (V)((object)(string.Empty));
        }
        else
        {
            return default(V);
        }
    }

}

}
