using UnityEngine;

/// <summary>
/// One row of the tournament's leaderboard: a player's rank, name and progress.
/// </summary>
public class TournamentLeaderboardItem : MonoBehaviour {
  public tk2dTextMesh rankText;
  public tk2dTextMesh nameText;
  public tk2dTextMesh progressText;

  public void UpdateItem(TournamentManager.TournamentRankingData data) {
    rankText.SetText("#" + data.rank);
    nameText.SetText(data.name);
    progressText.SetText(data.progress + "m");
  }
}
