using UnityEngine;

/// <summary>
/// The player's gold and its counter on screen.
/// </summary>
public class CoinManager : MonoSingleton<CoinManager> {
  /// <summary>
  /// The icon of the gold counter; coins fly to it.
  /// </summary>
  public Transform goldCoinIcon;

  public tk2dTextMesh goldText;

  public BigNumber Gold { get; private set; }

  /// <summary>
  /// Adds amount to the player's gold and shows the new total.
  /// </summary>
  public void PoolGold(BigNumber amount) {
    Gold += amount;
    goldText.SetText(Gold.ToString());
  }
}
