using UnityEngine;

/// <summary>
/// A flying coin: the share of gold it banks when it arrives.
/// </summary>
public class CoinParticle : MonoBehaviour {
  public BigNumber amount;
}
