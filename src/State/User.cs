using GalneZa.Pebble.GameServerNotifications.Messages;
using System.Collections.Generic;

namespace GalneZa.Pebble.Client.State
{
  /// <summary>
  /// The player, kept in the two messages that are saved and sent: the flags in UserInfo, the
  /// tutorial step in UserExtra.
  /// </summary>
  public class User
  {
    public UserInfo Info { get; private set; }
    public UserExtra Extra { get; private set; }

    public User(UserInfo info, UserExtra extra)
    {
      Info = info;
      Extra = extra;
    }

    public IDictionary<UserFlag, bool> Flags { get { return Info.Flags; } }

    public MainTutorialStep MainTutorialStep
    {
      get { return Extra.MainTutorialStep; }
      set { Extra.MainTutorialStep = value; }
    }
  }
}
