using UnityEngine;

namespace GalneZa.Pebble.Client.Tutorial
{
  /// <summary>
  /// The tutorial's component on the scene's GameObject; GameStateUpdater keeps a reference to it.
  /// </summary>
  public class TutorialHelper : MonoBehaviour
  {
  }
}
