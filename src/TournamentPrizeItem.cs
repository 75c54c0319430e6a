using UnityEngine;

/// <summary>
/// One prize band of the tournament: its ranks and what it gives. -1 means not known yet and
/// shows a placeholder.
/// </summary>
public class TournamentPrizeItem : MonoBehaviour {
  const string PLACEHOLDER = "-";

  public tk2dTextMesh rankText;
  public tk2dTextMesh trophyText;
  public tk2dTextMesh gemText;
  public tk2dTextMesh crystalText;
  public tk2dTextMesh skillPointText;

  /// <summary>
  /// "#3" for a single rank, "#4-10" for a band.
  /// </summary>
  public void UpdateRankText(int lowerRank, int upperRank) {
    if (lowerRank == -1) {
      rankText.SetText(PLACEHOLDER);
    } else if (lowerRank == upperRank) {
      rankText.SetText("#" + lowerRank);
    } else {
      rankText.SetText(string.Format("#{0}-{1}", lowerRank, upperRank));
    }
  }

  public void UpdateTrophyText(int amount) {
    trophyText.SetText(AmountText(amount));
  }

  public void UpdateGemText(int amount) {
    gemText.SetText(AmountText(amount));
  }

  public void UpdateCrystalText(int amount) {
    crystalText.SetText(AmountText(amount));
  }

  public void UpdateSkillPointText(int amount) {
    skillPointText.SetText(AmountText(amount));
  }

  static string AmountText(int amount) {
    return amount == -1 ? PLACEHOLDER : amount.ToString();
  }
}
