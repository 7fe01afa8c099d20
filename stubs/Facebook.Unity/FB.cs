// Stand-in for the Facebook SDK, a sign-in service this machine lacks. The account logged in on the
// device is the JSON file that FACEBOOK_PROFILE names: unset cancels the login, unreadable answers an
// error, and FB.API answers the requested fields from it as JSON gives them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Facebook.Unity
{
  public delegate void InitDelegate();
  public delegate void HideUnityDelegate(bool isUnityShown);
  public delegate void FacebookDelegate<T>(T result);

  public enum HttpMethod { GET }

  public class AccessToken
  {
    public string UserId { get; internal set; }
  }

  public interface IResult
  {
    string Error { get; }
    bool Cancelled { get; }
    IDictionary<string, object> ResultDictionary { get; }
  }

  public interface ILoginResult : IResult
  {
    AccessToken AccessToken { get; }
  }

  public interface IGraphResult : IResult
  {
  }

  class Result : ILoginResult, IGraphResult
  {
    public string Error { get; set; }
    public bool Cancelled { get; set; }
    public IDictionary<string, object> ResultDictionary { get; set; }
    public AccessToken AccessToken { get; set; }
  }

  public static class FB
  {
    private static IDictionary<string, object> profile;

    public static bool IsLoggedIn { get { return profile != null; } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
      onInitComplete();
    }

    public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
    {
      string path = Environment.GetEnvironmentVariable("FACEBOOK_PROFILE");
      Result result = new Result { Cancelled = path == null };
      try
      {
        if (path != null)
        {
          profile = (IDictionary<string, object>)Plain(JObject.Parse(File.ReadAllText(path)));
          result.AccessToken = new AccessToken { UserId = Convert.ToString(profile["id"]) };
        }
      }
      catch (Exception e)
      {
        result.Error = e.Message;
      }
      callback(result);
    }

    // Answers the fields named in the query's "fields=" list that the profile has.
    public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
    {
      Result result = new Result { Error = IsLoggedIn ? null : "Not logged in" };
      if (IsLoggedIn)
      {
        string[] fields = query.Substring(query.IndexOf("fields=") + 7).Split(',');
        result.ResultDictionary = fields.Where(profile.ContainsKey).ToDictionary(f => f, f => profile[f]);
      }
      callback(result);
    }

    // Objects become dictionaries; whole numbers come as long, others as double.
    private static object Plain(JToken token)
    {
      JObject obj = token as JObject;
      return obj != null ? obj.Properties().ToDictionary(p => p.Name, p => Plain(p.Value)) : ((JValue)token).Value;
    }
  }
}
