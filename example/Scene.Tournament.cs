/*
 * Builds the tournament pop-ups. They are registered under a PopUpType or under their class name.
 * The live pop-up and the claim-old pop-up share one leaderboard row as their template. Group
 * moves each pop-up's field objects under the container of their [Header] group. Each PopUpType in
 * the list gets a plain PopUp named after that type.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The tournament's pop-ups with the leaderboard row prefab, the plain pop-ups they open, and the
/// reward effect's text on the UIManager.
/// </summary>
public static partial class Scene {
  static void BuildTournament() {
    // This one row object becomes the template of both pop-ups.
    GameObject row = Engine.Build<TournamentLeaderboardItem>("TournamentLeaderboardItem").gameObject;
    TournamentPopUp tournament = AddPopUp<TournamentPopUp>(PopUpManager.PopUpType.TOURNAMENT);
    tournament.leaderboardItemPrefab = Prefab(tournament.leaderboardItemPrefab, row);
    Group(tournament);
    SetMissionArt(tournament.missionIconSprite, tournament.missionProgressBarToggleSprite, tournament.missionRewardIconText);
    // Three items named joinPrizeItem1 to joinPrizeItem3 and four named prizeItem1 to prizeItem4,
    // each under its container.
    tournament.joinPrizeItems = PrizeItems(tournament.joinContainer, "joinPrizeItem", 3);
    tournament.prizeItems = PrizeItems(tournament.prizeContainer, "prizeItem", 4);
    tournament.tierIcons = new tk2dBaseSprite[] { AddChild<tk2dSprite>(tournament, "tierIcon") };
    tournament.tierIcons[0].SetSprite(Sprite("tier_bronze"));
    // These calls only add the definitions to the shared collection, so lookups by these names
    // find them.
    Sprite("tier_silver");
    Sprite("tier_gold");
    tournament.tierNameTexts = new[] { AddChild<tk2dTextMesh>(tournament, "tierNameText") };
    tournament.trophiesTexts = new[] { AddChild<tk2dTextMesh>(tournament, "trophiesText") };
    tournament.tierInfoButtons = new[] { Engine.Build<SpriteButton>("tierInfoButton", tournament.transform) };

    // This pop-up has no PopUpType, so show it by its class name.
    TournamentClaimOldPopUp old = AddPopUp<TournamentClaimOldPopUp>();
    old.leaderboardItemPrefab = Prefab(old.leaderboardItemPrefab, row);
    Group(old);
    SetMissionArt(old.missionIconSprite, old.missionProgressBarToggleSprite, old.missionRewardIconText);
    old.resultContainer.SetActive(false);
    old.missionContainer.SetActive(false);

    AddPopUp<TournamentMissionPopUp>();
    AddPopUp<TournamentLeaveConfirmPopUp>(PopUpManager.PopUpType.TOURNAMENT_LEAVE_CONFIRM);
    foreach (PopUpManager.PopUpType type in new[] { PopUpManager.PopUpType.TOURNAMENT_PRESTIGE, PopUpManager.PopUpType.TOURNAMENT_TIER_INFO,
      PopUpManager.PopUpType.TOURNAMENT_TIER_UPDATE, PopUpManager.PopUpType.TOURNAMENT_TIER_PROMOTION,
      PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED, PopUpManager.PopUpType.INTERNET_REQUIRED }) {
      // With T equal to PopUp, each object is named after its type, for example
      // "INTERNET_REQUIRED".
      AddPopUp<PopUp>(type);
    }

  }

  /// <summary>
  /// The scene's prefab in place of the object the builder made for the field.
  /// </summary>
  static GameObject Prefab(GameObject built, GameObject prefab) {
    // Destroys the object made for the field and returns the shared template.
    Object.Destroy(built);
    return prefab;
  }

  /// <summary>
  /// Puts the objects of each [Header] group of the pop-up under the group's first ...Container
  /// object, as the scene's hierarchy has them.
  /// </summary>
  static void Group(PopUp popUp) {
    // Only fields declared on the pop-up's own class are read. A [Header] field clears the
    // container. After that, the first object field whose name ends in "Container" becomes the
    // container, and later object fields are moved under it.
    Transform container = null;
    foreach (FieldInfo f in popUp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
      if (f.IsDefined(typeof(HeaderAttribute), false)) container = null;
      object value = f.GetValue(popUp);
      // Fields that are neither a GameObject nor a Component are skipped, and so is a null
      // Component.
      Transform t = value is GameObject ? ((GameObject)value).transform : value is Component ? ((Component)value).transform : null;
      if (t == null) continue;
      // Object fields in a group that come before its container stay where they are, and so does
      // the container itself. A second ...Container field in the same group ends up under the
      // first one.
      if (container == null && f.Name.EndsWith("Container")) container = t;
      else if (container != null) t.SetParent(container, false);
    }
  }

  static void SetMissionArt(tk2dBaseSprite icon, ToggleSprite toggle, IconText rewardText) {
    icon.SetSprite(Sprite("mission_distance"));
    toggle.enabledSprite = Sprite("progress_bar_live");
    toggle.disabledSprite = Sprite("progress_bar_ended");
    rewardText.iconSprite.SetSprite(Sprite("skill_point"));
  }

  static TournamentPrizeItem[] PrizeItems(GameObject container, string name, int count) {
    var items = new TournamentPrizeItem[count];
    // With count 3 and name "prizeItem", the items are prizeItem1 to prizeItem3.
    for (int i = 0; i < count; i++) items[i] = Engine.Build<TournamentPrizeItem>(name + (i + 1), container.transform);
    return items;
  }
}
