using UnityEngine;

/// <summary>
/// A monster the player fights.
/// </summary>
public class Monster : MonoBehaviour {
  /// <summary>
  /// Kills the monster: it leaves the screen.
  /// </summary>
  public void Kill() {
    gameObject.SetActive(false);
  }
}
