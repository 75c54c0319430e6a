/*
 * Tests the butterfly milestone event pop-up against a fixed save, a fixed start time and one
 * server event with an unlock requirement of 500. The Start helper builds that save, starts the
 * game, wires the managers and pop-ups the pop-up calls on, shows it and runs half a second. Each
 * test then reads the rows under scrollableContentParent, clicks buttons and checks the texts, the
 * saved file, the design events and the sounds. Engine.Reset sits between two Starts in one test.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class ButterflyEventTests : SceneTest {
  const string Events = @", ""events"": [ { ""eventCode"": ""XMAS2018_BFLY"",
    ""endDate"": ""2018-12-21T14:30:15Z"", ""eventData"": { ""unlockProgressRequirement"": 500 } } ]";
  ButterflyMilestoneEventPopUp popUp;
  string savePath;

  /// <summary>
  /// claimed sets the first entries of the ten RewardsClaimed flags: claimed 1 gives true then nine
  /// false. A given save, such as a file written by an earlier run, replaces the built one.
  /// </summary>
  void Start(int prestiges, int playerProgress, int progress, int claimed, string save = null) {
    string claims = string.Join(",", Enumerable.Range(0, 10).Select(i => i < claimed ? "true" : "false"));
    save = save ?? "{ \"Player\": { \"PrestigeCount\": " + prestiges + ", \"Progress\": " + playerProgress + ", \"Gems\": 10 }, " +
      "\"MissionManager\": { \"FairyEventMission\": { \"CurrentProgress\": " + progress + ", \"RewardsClaimed\": [" + claims + "] } } }";
    // Design events pile up in a static list, so they are cleared before the game starts and a
    // test sees only its own.
    Analytics.DesignEvents.Clear();
    savePath = GameStartTests.StartGame(save, "2018-12-20T12:00:00Z", Events);
    new GameObject("AudioManager").AddComponent<AudioManager>();
    new GameObject("UIManager").AddComponent<UIManager>().receivedRewardText = new GameObject("received").AddComponent<tk2dTextMesh>();
    new GameObject("EffectsManager").AddComponent<EffectsManager>().sceneEffects = new VisualEffect[] {
      Engine.Build<EasterEventRewardEffect>("EasterEventReward"), Engine.Build<CapBurstingChestEffect>("GemBox") };
    PopUpManager manager = Engine.Build<PopUpManager>("PopUpManager");
    manager.popUps = new PopUp[Enum.GetValues(typeof(PopUpManager.PopUpType)).Length];
    manager.popUps[(int)PopUpManager.PopUpType.UNLOCKAT] = Engine.Build<UnlockAtPopup>("UNLOCKAT");
    popUp = Engine.Build<ButterflyMilestoneEventPopUp>("popUp");
    var prefabs = new GameObject("prefabs");
    // An inactive parent keeps both prefabs from being active in the hierarchy, so their scripts
    // get no OnEnable while they sit there.
    prefabs.SetActive(false);
    popUp.missionItemPrefab = Engine.Build<EventMissionItem>("item", prefabs.transform).gameObject;
    popUp.missionItemEndlessPrefab = Engine.Build<EventMissionEndlessItem>("endless", prefabs.transform).gameObject;
    popUp.miniPopupController.miniPopups = new[] { popUp.endlessSideButton.miniPopup };
    popUp.rewardsScrollableArea.VisibleAreaLength = 540f;
    popUp.ShowPopUpWithEffect();
    Run(0.5f);
  }

  /// <summary>
  /// GetComponent&lt;EventMissionItem&gt; matches any component that is an EventMissionItem, so the
  /// endless item is found here too; a child without one gives null.
  /// </summary>
  EventMissionItem[] Items() {
    return Enumerable.Range(0, popUp.scrollableContentParent.childCount)
      .Select(i => popUp.scrollableContentParent.GetChild(i).GetComponent<EventMissionItem>()).ToArray();
  }

  /// <summary>
  /// Builds a confirm pop-up with options buttons as children, each with a text mesh for the pop-up
  /// to label.
  /// </summary>
  static RewardConfirmPopUp RewardPopUp(int options) {
    var popUp = Engine.Build<RewardConfirmPopUp>("reward");
    popUp.optionButtons = Enumerable.Range(0, options).Select(i => Engine.Build<SpriteButton>("option", popUp.transform)).ToArray();
    Array.ForEach(popUp.optionButtons, button => button.gameObject.AddComponent<tk2dTextMesh>());
    return popUp;
  }

  [Fact]
  public void ShowShowsEachRowByProgressAndClaimsTheIndicatorAndTheTimeLeftAndSendsTheUniqueEventsOnceEver() {
    // With one prestige and progress 250, row 0 is already claimed, row 1 has been reached and can
    // be claimed, and the other eight are locked.
    Start(1, 0, 250, 1);
    Assert.Equal(new[] { "Claimed", "Claim" }.Concat(Enumerable.Repeat("Locked", 8)), Items().Select(item => item.claimText.text));
    Assert.Equal(new[] { "100", "50 Gems" }, new[] { Items()[0].targetText.text, Items()[0].rewardText.text });
    Assert.Equal(-645f - 135f, popUp.currentProgressIndicatorTransform.localPosition.y, 2);
    Assert.Equal(675f, popUp.highlightLine.dimensions.y, 2);
    Assert.Equal("250", popUp.currentProgressAmountText.text);
    // The 540 subtracted is the VisibleAreaLength set in Start, so this is 270 / 2430, about
    // 0.111.
    Assert.Equal(270f / (2970f - 540f), popUp.rewardsScrollableArea.Value, 4);
    Assert.False(popUp.lockedObject.activeSelf);
    Run(2);
    // The event ends 26:30:15 after the start time; after 0.5 s in Start and 2 s here, 26:30:12.5
    // remain, shown as 26:30:12.
    Assert.Equal("Time left ^C0000000026:30:12^CFFFFFFFF", popUp.timeLeftText.text);
    string[] unique = { "Events:XMAS2018_BFLY:Collected:00", "Events:XMAS2018_BFLY:BflyLevel:1" };
    Assert.Equal(unique, Analytics.DesignEvents);

    // Closing and showing again, and even restarting from the file the game saved, must not send
    // the two events again.
    Click(popUp.closeButton);
    popUp.ShowPopUpWithEffect();
    Assert.Equal(unique, Analytics.DesignEvents);
    Engine.Reset();
    Start(1, 0, 250, 1, File.ReadAllText(savePath));
    Assert.Empty(Analytics.DesignEvents);
  }

  [Fact]
  public void ClickingAReachedRowGivesItsRewardShowsItClaimedSavesAndReportsAndANotReachedRowDoesNothing() {
    Start(1, 0, 250, 0);
    // Row 2 is not reached at progress 250, so gems stay at the save's 10.
    Click(Items()[2].claimButton);
    Assert.Equal(10, SaveGameSystem.Instance.Data.Player.Gems);
    Click(Items()[0].claimButton);
    // A second click on the same row gives nothing: one reward of 50 takes gems from 10 to 60.
    Click(Items()[0].claimButton);
    Assert.Equal(60, SaveGameSystem.Instance.Data.Player.Gems);
    Assert.Equal("Claimed", Items()[0].claimText.text);
    Assert.Equal("Locked", Items()[2].claimText.text);
    JObject saved = JObject.Parse(File.ReadAllText(savePath));
    Assert.Equal(60, (int)saved["Player"]["Gems"]);
    Assert.True((bool)saved["MissionManager"]["FairyEventMission"]["RewardsClaimed"][0]);
    Assert.Equal("Events:XMAS2018_BFLY:Collected:01", Analytics.DesignEvents.Last());
    // Three events, the last being the claim, show that neither the locked row nor the repeat
    // click reported anything.
    Assert.Equal(3, Analytics.DesignEvents.Count);
    Assert.Equal("+50 gems", UIManager.Instance.receivedRewardText.text);
    // Only one reward sound follows the show sound, so the two clicks that gave nothing played
    // none.
    Assert.Equal(new[] { "POPUP_SHOW", "ARTIFACT_BOUGHT" }, AudioSource.Played);
  }

  [Fact]
  public void ClaimingTheLastRowSwitchesToTheEndlessItemAfterTheEffectAndTheTransition() {
    // Nine rows claimed and progress 1000 leave only the last row to claim.
    Start(1, 0, 1000, 9);
    Click(Items()[9].claimButton);
    Assert.False(popUp.closeButton.enabled);
    // The ten rows stay for the first 1.5 s; after 2.5 s more only the endless item is left, and
    // the close button is enabled again.
    Run(1.5f);
    Assert.Equal(10, Items().Length);
    Run(2.5f);
    EventMissionEndlessItem endless = Assert.IsType<EventMissionEndlessItem>(Assert.Single(Items()));
    Assert.Equal(new[] { "100", "20 Gems", "Locked", "Next: 200" },
      new[] { endless.targetText.text, endless.rewardText.text, endless.claimText.text, endless.nextTargetText.text });
    Assert.Equal(-645f, popUp.currentProgressIndicatorTransform.localPosition.y, 2);
    Assert.False(popUp.endlessSideButton.gameObject.activeSelf);
    Assert.True(popUp.closeButton.enabled);
  }

  [Fact]
  public void ThePopUpIsLockedBelowTheRequirementUntilAPrestigeAndWithoutTheServersEvents() {
    // No prestige and progress 499 is one below the event's requirement of 500; at exactly 500 the
    // pop-up opens.
    Start(0, 499, 0, 0);
    Assert.True(popUp.lockedObject.activeSelf);
    Assert.Equal("Unlocks at 500m", popUp.lockedText.text);
    Engine.Reset();
    Start(0, 500, 0, 0);
    Assert.False(popUp.lockedObject.activeSelf);
    Engine.Reset();
    Application.internetReachability = NetworkReachability.NotReachable;
    Start(1, 500, 0, 0);
    // Reachability is a static value, so it is set back at once and later Starts see a connection
    // again.
    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    Assert.True(popUp.lockedObject.activeSelf);
    Assert.Equal("Cannot connect to the server", popUp.lockedText.text);
    Assert.StartsWith("Time left ^C00000000--:--:--", popUp.timeLeftText.text);
  }

  [Fact]
  public void CrystalChestAndPopUpRewardsAreGivenAndShownByTheirKind() {
    // No prestige, but progress 600 meets the requirement, so the pop-up is open.
    Start(0, 600, 1000, 2);
    Click(Items()[2].claimButton);
    Assert.Equal("+2 crystals", UIManager.Instance.receivedRewardText.text);
    // Each 1.6 s run lets the previous reward's showing finish before the next click.
    Run(1.6f);
    Click(Items()[5].claimButton);
    Assert.Equal(2, SaveGameSystem.Instance.Data.CoopManager.EventChest);
    Run(1.6f);
    PopUp unlockAt = PopUpManager.Instance.GetPopUp(PopUpManager.PopUpType.UNLOCKAT);
    Assert.True(unlockAt.gameObject.activeSelf);
    Click(unlockAt.closeButton);
    Click(Items()[6].claimButton);
    var gemBox = (CapBurstingChestEffect)EffectsManager.Instance.GetSceneEffect(EffectsManager.Effects.GemBox);
    Run(0.9f);
    Assert.Equal("+3 crystals", gemBox.rewardText.text);
    Run(1);
    Assert.False(gemBox.gameObject.activeSelf);
    // Five crystals match the 2 from row 2 plus the 3 from row 6.
    Assert.Equal(5, SaveGameSystem.Instance.Data.Player.Crystals.Count);
    Assert.Empty(CrystalManager.Instance.GetNewAcquiredCrystals());

    RewardConfirmPopUp instantChest = UIManager.Instance.eventInstantChestPopUp = RewardPopUp(1);
    // The instant chest row stays unclaimed until its pop-up's option is clicked.
    Click(Items()[8].claimButton);
    Assert.False(MissionManager.Instance.FairyEventMission.RewardsClaimed[8]);
    Assert.Equal(new[] { "1 instant chests, opened at once", "Open" }, new[] { instantChest.messageText.text,
      instantChest.optionButtons[0].GetComponent<tk2dTextMesh>().text });
    Click(instantChest.optionButtons[0]);
    Assert.True(MissionManager.Instance.FairyEventMission.RewardsClaimed[8]);
    Assert.Equal("Events:XMAS2018_BFLY:Collected:09", Analytics.DesignEvents.Last());

    RewardConfirmPopUp dynamic = UIManager.Instance.dynamicRewardPopUp = RewardPopUp(2);
    // A pick-one row asks through the dynamic reward pop-up; the claim and the 10 skill points
    // come only from the chosen option.
    Click(Items()[4].claimButton);
    Assert.Equal("Pick a reward", Items()[4].rewardText.text);
    Assert.Equal("10 Skill points", dynamic.optionButtons[1].GetComponent<tk2dTextMesh>().text);
    Click(dynamic.optionButtons[1]);
    Assert.Equal(10, SaveGameSystem.Instance.Data.Player.SkillPoints);
    Assert.True(MissionManager.Instance.FairyEventMission.RewardsClaimed[4]);
  }
}
