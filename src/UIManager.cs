using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

/// <summary>
/// The game's screen: the back button and the effects shown over the screen.
/// </summary>
public class UIManager : MonoSingleton<UIManager> {
  /// <summary>
  /// False while an effect blocks the back button.
  /// </summary>
  public bool IsBackButtonEnabled { get; set; } = true;

  // Tournament reward effect
  const float TOURNAMENT_REWARD_EFFECT_DURATION = 2f;

  public tk2dTextMesh tournamentRewardText;

  /// <summary>
  /// Shows the gems, crystals (by kind), skill points and trophies of a tournament prize for a
  /// moment, then calls onComplete. gemEffectAmount is handed along with the gems by the callers;
  /// this text effect has no gem particles to use it on.
  /// </summary>
  public void ShowReceiveTournamentRewardEffect(int gemAmount, int gemEffectAmount, List<CrystalData> crystalDataList, int skillPointAmount, int trophyAmount, Action onComplete = null) {
    tournamentRewardText.SetText(string.Format(Language.Get("ui_textformat_tournament_reward"), gemAmount, crystalDataList.Count,
      string.Join(" ", crystalDataList.Select(crystal => crystal.kind)), skillPointAmount, trophyAmount));
    tournamentRewardText.gameObject.SetActive(true);
    DOVirtual.DelayedCall(TOURNAMENT_REWARD_EFFECT_DURATION, () => {
      tournamentRewardText.gameObject.SetActive(false);
      if (onComplete != null) {
        onComplete();
      }
    });
  }
}
