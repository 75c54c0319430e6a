/*
 * Builds the butterfly milestone event. It hangs reward pop-ups and texts on UIManager.Instance,
 * so it must run after BuildSystems, which adds the UIManager. The event pop-up is registered
 * under its class name. Its mission item templates sit under a hidden holder, and several children
 * are moved under the objects that hide them.
 */
using UnityEngine;

/// <summary>
/// The butterfly event's pop-up with its mission item prefabs and mini pop-up; the screen's reward
/// pop-ups, received text and event button; the effects the event's rewards play.
/// </summary>
public static partial class Scene {
  static void BuildButterfly() {
    // These two effects go only into the EffectsManager's list, not through AddEffect, so
    // Scene.Play cannot find them by name.
    EffectsManager effectsManager = new GameObject("EffectsManager").AddComponent<EffectsManager>();
    effectsManager.sceneEffects = new VisualEffect[] {
      Engine.Build<EasterEventRewardEffect>("EasterEventRewardEffect"), Engine.Build<CapBurstingChestEffect>("CapBurstingChestEffect") };
    UIManager ui = UIManager.Instance;
    ui.receivedRewardText = AddChild<tk2dTextMesh>(ui, "receivedRewardText");
    ui.receivedRewardText.gameObject.SetActive(false);
    ui.butterflyEventButton = AddChild<tk2dSprite>(ui, "butterflyEventButton").gameObject;
    // This pop-up gets one option button and dynamicRewardPopUp gets three. All of them are named
    // "optionButton", so Host.Click tells active ones apart as optionButton#1 to #3.
    ui.eventInstantChestPopUp = AddRewardPopUp(ui, "eventInstantChestPopUp", 1);
    ui.dynamicRewardPopUp = AddRewardPopUp(ui, "dynamicRewardPopUp", 3);

    ButterflyMilestoneEventPopUp popUp = AddPopUp<ButterflyMilestoneEventPopUp>();
    var prefabs = new GameObject("Prefabs");
    // Because the holder is inactive, the templates under it are skipped by Host.Print and
    // Host.Click.
    prefabs.SetActive(false);
    popUp.missionItemPrefab = Prefab(popUp.missionItemPrefab, Engine.Build<EventMissionItem>("EventMissionItem", prefabs.transform).gameObject);
    popUp.missionItemEndlessPrefab = Prefab(popUp.missionItemEndlessPrefab,
      Engine.Build<EventMissionEndlessItem>("EventMissionEndlessItem", prefabs.transform).gameObject);
    popUp.rewardsScrollableArea.VisibleAreaLength = 540f;
    popUp.endlessSideButton.popupTitle = "Endless rounds";
    popUp.endlessSideButton.popupDesc = "After the last reward the rounds go on.";
    popUp.endlessSideButton.miniPopup.gameObject.SetActive(false);
    // Listing the endless button's mini pop-up lets CloseAllPopup hide it.
    popUp.miniPopupController.miniPopups = new[] { popUp.endlessSideButton.miniPopup };
    // After these moves, deactivating lockedObject or explanationObject also hides the locked text
    // or the confirm button.
    popUp.lockedText.transform.SetParent(popUp.lockedObject.transform, false);
    popUp.eventButterflyPanel.confirmButton.transform.SetParent(popUp.eventButterflyPanel.explanationObject.transform, false);
    popUp.fakeBg.SetAlpha(0f);
    popUp.blockCollider.gameObject.SetActive(false);
    popUp.completeUIOverlay.gameObject.SetActive(false);
  }

  /// <summary>
  /// Builds an inactive reward pop-up under the UIManager with optionCount buttons, each with a
  /// "label" text child.
  /// </summary>
  static RewardConfirmPopUp AddRewardPopUp(UIManager ui, string name, int optionCount) {
    RewardConfirmPopUp popUp = Engine.Build<RewardConfirmPopUp>(name, ui.transform);
    popUp.optionButtons = new SpriteButton[optionCount];
    for (int i = 0; i < optionCount; i++) {
      popUp.optionButtons[i] = Engine.Build<SpriteButton>("optionButton", popUp.transform);
      AddChild<tk2dTextMesh>(popUp.optionButtons[i], "label");
    }
    popUp.gameObject.SetActive(false);
    return popUp;
  }
}
