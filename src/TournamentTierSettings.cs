/// <summary>
/// A tournament tier (league): the trophies it takes and its prize bands, best band first.
/// </summary>
public class TournamentTierSettings {
  /// <summary>
  /// The tier number; the default tier has the highest, each better tier one less.
  /// </summary>
  public int tier;
  public string tierNameKey;
  public string tierIcon;

  /// <summary>
  /// The trophies a player needs to reach this tier.
  /// </summary>
  public int requiredTrophies;

  /// <summary>
  /// Sorted by rankLowerBound ascending; a band runs up to one rank before the next band's bound.
  /// </summary>
  public TournamentPrizeSettings[] prizes;

  public string TierName {
    get { return Language.Get(tierNameKey); }
  }
}
