/*
 * Checks what pop-ups show and when. The statistics pop-up is filled from the shared full save and
 * must read the statistics again each time it opens. The base pop-up must scale in, raise its
 * shown event once and hold its buttons until the set delay.
 */
using System.Linq;
using Services;
using UnityEngine;
using Xunit;

public class PopUpTests : SceneTest {
  /// <summary>
  /// Texts of the public tk2dTextMesh fields, in the order reflection returns them.
  /// </summary>
  static string[] Texts(PopUp popUp) {
    return popUp.GetType().GetFields().Where(f => f.FieldType == typeof(tk2dTextMesh))
      .Select(f => ((tk2dTextMesh)f.GetValue(popUp)).text).ToArray();
  }

  [Fact]
  public void StatisticsPopUpShowsTheSaveSharesItAndReadsItAgainAtEachShow() {
    GameStartTests.StartGame(GameStartTests.Save);
    Run(10.5f);
    var popUp = Engine.Build<StatisticsPopUp>("StatisticsPopUp");
    popUp.ShowPopUpWithEffect();
    Run(0.4f);
    // 18 is the creature levels 10 + 5 + 3; 2:30:10 is two and a half hours from the last prestige
    // to the server time plus the 10.5 s run, and 1:00:10 is the saved 3600 s plus that run.
    Assert.Equal(new[] { "18", "25%", "10%", "15%", "20%", "2:30:10", "50%", "1.23M", "98.77K", "4.32K", "210", "1.5K",
      "1,234m", "3", "2/4", "1/2", "0/3", "12", "1:00:10", "45", "67" }, Texts(popUp));
    Click(popUp.facebookShareButton);
    Assert.Equal(new[] { "I reached 1,234m, collected 1.23M gold and went through 3 ecdyses!" }, Facebook.Shares);

    Click(popUp.closeButton);
    Assert.False(popUp.gameObject.activeSelf);
    StatisticsManager.Instance.UpdateStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedGold, 1000000);
    SaveGameSystem.Instance.Data.Player.PrestigeCount = 0;
    popUp.ShowPopUpWithEffect();
    Run(0.4f);
    Assert.Equal("2.23M", popUp.totalGoldText.text);
    Assert.Equal("-", popUp.timeSinceLastEcdysisText.text);
  }

  [Fact]
  public void ShowWithEffectScalesInThenOpensAndEnablesTheButtonsAfterTheDelay() {
    var popUp = Engine.Build<PopUp>("popUp");
    SetField(popUp, "delayButtonsEnabling", true);
    SetField(popUp, "delayDuration", 1f);
    int shown = 0;
    popUp.OnPopUpShown += () => shown++;
    new GameObject("AudioManager").AddComponent<AudioManager>();
    popUp.ShowPopUpWithEffect();
    Assert.Equal(new[] { "POPUP_SHOW" }, AudioSource.Played);
    Run(0.15f);
    Assert.InRange(popUp.transform.localScale.x, 0.01f, 0.99f);
    Assert.Equal(0, shown);
    Run(0.2f);
    Assert.Equal(Vector3.one, popUp.transform.localScale);
    Assert.Equal(1, shown);
    Click(popUp.closeButton);
    // The click lands about 0.35 s in, before the one second delay ends, so it is ignored.
    Assert.True(popUp.gameObject.activeSelf);
    Run(1);
    Click(popUp.closeButton);
    Assert.False(popUp.gameObject.activeSelf);
  }
}
