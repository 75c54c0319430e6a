/// <summary>
/// The prize of one band of ranks, starting at rankLowerBound.
/// </summary>
public class TournamentPrizeSettings {
  public int rankLowerBound;
  public int trophyRewardAmount;
  public int gemRewardAmount;
  public int crystalRewardAmount;
  public int skillPointRewardAmount;
}
