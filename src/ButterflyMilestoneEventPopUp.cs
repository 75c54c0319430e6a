/*
 * Runs a timed event popup that shows a vertical ladder of reward rows for a primary mission and,
 * once that mission is complete, a single endless row for a follow-on mission. Init builds the
 * rows through CreateUIItems, and PrepareBeforeShowPopUp refreshes the lock state, row states,
 * scroll position and countdown each time the popup opens. Claim clicks go to
 * MissionItemClaimButtonClickedHandler, which grants the reward, plays an effect, marks the index
 * through CompleteMission and redraws through UpdateMission. When the last primary reward is
 * claimed, a coroutine waits for the effects and the unlock popup, then a tween sequence swaps the
 * ladder for the endless row. The two item lists and isPlayingEffect are the state these paths
 * share.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using UnityEngine;
using DG.Tweening;

public class ButterflyMilestoneEventPopUp : PopUp
{
    /// <summary>
    /// Vertical spacing between rows. Row i sits at y = (i + 1) * -ITEM_GAP + OFFSET_Y, so row 0 is
    /// at -375 and row 1 at -645. The same gap also sizes the scroll content and the highlight
    /// line.
    /// </summary>
    const float ITEM_GAP = 270f;
    const float OFFSET_Y = -105f;

    public Transform contentTransform;
    public tk2dTextMesh timeLeftText;
    public tk2dUIScrollableArea rewardsScrollableArea;
    public tk2dSlicedSprite backgroundLine;
    public tk2dSlicedSprite highlightLine;
    public Transform scrollableContentParent;
    public tk2dUIItem scrollableItem;
    public GameObject missionItemPrefab;
    public Transform currentProgressIndicatorTransform;
    public tk2dTextMesh currentProgressAmountText;

    public GameObject lockedObject;
    public tk2dTextMesh lockedText;

    public IconText pearlIconText;

    public tk2dUIItem completeUIOverlay;
    public EventButterflyPanel eventButterflyPanel;
    public BasicMiniPopupController miniPopupController;

    public GameObject missionItemEndlessPrefab;

    public MinipopupBasicButton endlessSideButton;

    public GameObject startObject;
    public tk2dBaseSprite fakeBg;

    public tk2dUIItem blockCollider;

    /// <summary>
    /// Seconds until the event ends. It is set from server UTC when the popup is prepared and is
    /// decremented each frame in Update.
    /// </summary>
    double timeRemaining;
    /// <summary>
    /// Gates the per-frame countdown. It turns off once time runs out and is turned on again in
    /// PrepareBeforeShowPopUp.
    /// </summary>
    bool isUpdating = true;

    /// <summary>
    /// One row per primary-mission target, where the list position equals the reward index.
    /// TransitionSequence destroys these rows and clears the list.
    /// </summary>
    private List<EventMissionItem> eventMissionItemList = new List<EventMissionItem>();
    /// <summary>
    /// Holds the endless row. UpdateMission reads only element 0, and a count of zero keeps
    /// UpdateMission on the ladder path.
    /// </summary>
    private List<EventMissionItem> eventMissionItemEndlessList = new List<EventMissionItem>();

    /// <summary>
    /// Set to true while a reward effect plays and cleared by that effect's completion callback.
    /// WaitUntilMissionComplete blocks on it.
    /// </summary>
    private bool isPlayingEffect = true;

    /// <summary>
    /// The lock overlay is shown when the event data has not been loaded from the server, or when
    /// the player has never prestiged and their progress is below the event's unlock requirement.
    /// </summary>
    protected override void PrepareBeforeShowPopUp()
    {
        base.PrepareBeforeShowPopUp();

        EventsManager.Event ev = GetEvent();

        if (ev != null)
        {
            // This is a negative value if the event end date has already passed. UpdateTimeLeft
            // then shows zero and Update stops on its first frame.
            timeRemaining = ev.endDate.Subtract(MonoSingleton<TimeManager>.Instance.ServerUtcTime).TotalSeconds;
            AnalyticsManager.SendUniqueDesignEvent(ev.eventCode, string.Format("Events:{0}:Collected:00", ev.eventCode));
            AnalyticsManager.SendUniqueDesignEvent(ev.eventCode + "_LVL", string.Format("Events:{0}:BflyLevel:1", ev.eventCode));
        }

        if (MonoSingleton<EventsManager>.Instance.IsEventLoadedFromServer)
        {
            if (lockedObject != null)
            {
                EventsManager.Event butterflyEvent = MonoSingleton<EventsManager>.Instance.GetEventByEventCode("XMAS2018_BFLY");
                if (PlayerSystem.Instance.PrestigeCount < 1 &&
                    PlayerSystem.Instance.Progress < butterflyEvent.eventData.unlockProgressRequirement)
                {
                    lockedObject.SetActiveWithCheck(true);
                    lockedText.SetLanguageFormatText("ui_textformat_unlockbyprogress", "Game", butterflyEvent.eventData.unlockProgressRequirement);
                }
                else
                {
                    lockedObject.SetActiveWithCheck(false);
                }
            }
        }
        else
        {
            if (lockedObject != null)
            {
                lockedObject.SetActiveWithCheck(true);
                lockedText.SetLanguageText("ui_text_error_serverconnection", "Game");
            }
        }

        // The row states are refreshed before scrolling and before the countdown text is drawn, so
        // the popup opens already up to date.
        UpdateMission();
        ScrollToLatest();
        UpdateTimeLeft();

        eventButterflyPanel.OnPrepareBeforeShow();

        // Re-arms the countdown, which Update switched off when it last reached zero.
        isUpdating = true;
    }

    public override void ShowPopUp(bool isSilent = false)
    {
        base.ShowPopUp(isSilent);
        eventButterflyPanel.OnShowPopUp();
    }

    /// <summary>
    /// Scales the content from 0 to 1 over 0.3 seconds. The scroll content stays inactive until
    /// OnPopUpEffectDone runs at the end of the tween.
    /// </summary>
    public override void ShowPopUpWithEffect(bool isSilent = false)
    {
        if (!isInit)
        {
            Init();
        }

        PrepareBeforeShowPopUp();
        thisGameObject.SetActive(true);
        scrollableContentParent.gameObject.SetActive(false);
        contentTransform.localScale = Vector3.zero;
        contentTransform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InSine).OnComplete(OnPopUpEffectDone);
        if (!isSilent && MonoSingleton<AudioManager>.isInstanceReady)
        {
            MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.POPUP_SHOW);
        }
        eventButterflyPanel.OnShowPopUp();
    }

    /// <summary>
    /// Finishes the animated open: it reactivates the scroll content, marks the popup Opened and,
    /// if configured, enables the buttons after delayDuration.
    /// </summary>
    private void OnPopUpEffectDone()
    {
        scrollableContentParent.gameObject.SetActive(true);
        currentState = State.Opened;
        if (delayButtonsEnabling)
        {
            Invoke("EnableButtons", delayDuration);
        }
        ExternalOnPopUpShown();
    }

    public override void HidePopUp(bool isSilent = false)
    {
        base.HidePopUp(isSilent);
        eventButterflyPanel.OnHidePopUp();
    }

    /// <summary>
    /// The time is checked before it is decremented. The frame that reaches zero therefore still
    /// draws "0:00:00" before updating stops.
    /// </summary>
    void Update()
    {
        if (isUpdating)
        {
            UpdateTimeLeft();
            if (timeRemaining <= 0)
            {
                isUpdating = false;
            }

            timeRemaining -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns the endless mission once the primary mission reports complete, and the primary
    /// mission otherwise.
    /// </summary>
    private MissionManager.Mission GetMission()
    {
        if (!MonoSingleton<MissionManager>.Instance.FairyEventMission.IsMissionComplete)
        {
            return Get1stMission();
        }
        else
        {
            return Get2ndMission();
        }
    }

    private MissionManager.Mission Get1stMission()
    {
        return MonoSingleton<MissionManager>.Instance.FairyEventMission;
    }

    private MissionManager.Mission Get2ndMission()
    {
        return MonoSingleton<MissionManager>.Instance.FairyEventEndlessMission;
    }

    private EventsManager.Event GetEvent()
    {
        return MonoSingleton<EventsManager>.Instance.GetEventByEventCode("XMAS2018_BFLY");
    }

    /// <summary>
    /// Always reads the primary mission, whichever mission GetMission currently returns.
    /// </summary>
    bool IsPrimaryMissionComplete { get { return Get1stMission().IsMissionComplete; } }

    /// <summary>
    /// Runs its setup only when base.Init succeeds. With a mini-popup controller present, the
    /// close, yes and confirm buttons also close every open mini popup. Clicking the complete
    /// overlay hides the overlay, the event button and this popup.
    /// </summary>
    public override bool Init()
    {
        if (base.Init())
        {
            CreateUIItems();
            if(miniPopupController != null)
            {
                closeButton.OnClick += miniPopupController.CloseAllPopup;
                eventButterflyPanel.yesButton.OnClick += miniPopupController.CloseAllPopup;
                eventButterflyPanel.confirmButton.OnClick += miniPopupController.CloseAllPopup;
                endlessSideButton.Init();
                endlessSideButton.miniPopup.SetTitle(endlessSideButton.popupTitle);
                endlessSideButton.miniPopup.SetDesc(endlessSideButton.popupDesc);
            }
            UpdateMission();
            eventButterflyPanel.Init();
            completeUIOverlay.OnClick += () =>
            {
                completeUIOverlay.gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.HideButterflyEventButton(false);
                HidePopUp(false);
            };
            return true;
        }

        return false;
    }

    /// <summary>
    /// With the primary mission unfinished, this builds one row per target. If there are more
    /// targets than rewards, the reward index is clamped to the last reward: 5 targets and 3
    /// rewards give rows 3 and 4 reward 2. Otherwise it builds one endless row at the row-1
    /// position, using CompletedRounds to pick its target and reward. The content length is (rows +
    /// 1) * 270, so 5 rows give 1620.
    /// </summary>
    private void CreateUIItems()
    {
        MissionManager.Mission mission = GetMission();
        GameObject missionItem = missionItemPrefab;
        List<EventMissionItem> missionItemList = new List<EventMissionItem>();
        if (!IsPrimaryMissionComplete)
        {
            missionItemList = eventMissionItemList;
            for (int i = 0; i < mission.Data.targets.Length; ++i)
            {
                GameObject itemObject = GameObject.Instantiate(missionItem);
                itemObject.transform.SetParent(scrollableContentParent);
                itemObject.transform.localPosition = new Vector3(480f, (i + 1) * -ITEM_GAP + OFFSET_Y, 0);
                EventMissionItem item = itemObject.GetComponent<EventMissionItem>();
                int index = i;
                if (index > mission.Data.rewards.Length - 1)
                {
                    index = mission.Data.rewards.Length - 1;
                }
                item.Init(mission.Data.rewards[index], (int)mission.Data.targets[i], i);
                item.OnClaimButtonClicked += MissionItemClaimButtonClickedHandler;
                item.SetMinipopup(miniPopupController);
                missionItemList.Add(item);
            }
            // The background line spans every row, for example 5 * 270 = 1350.
            backgroundLine.SetDimensionY(missionItemList.Count * ITEM_GAP);
            backgroundLine.gameObject.SetActiveWithCheck(true);
            highlightLine.gameObject.SetActiveWithCheck(true);
            startObject.gameObject.SetActiveWithCheck(true);
            endlessSideButton.gameObject.SetActiveWithCheck(true);
        }
        else
        {
            // The game objects of any primary rows are removed before the endless row is placed.
            for (int i = 0; i < eventMissionItemList.Count; ++i)
            {
                GameObject.Destroy(eventMissionItemList[i].gameObject);
            }
            missionItem = missionItemEndlessPrefab;
            missionItemList = eventMissionItemEndlessList;
            int clearedRound = mission.CompletedRounds;
            GameObject itemObject = GameObject.Instantiate(missionItem);
            itemObject.transform.SetParent(scrollableContentParent);
            itemObject.transform.localPosition = new Vector3(480f, 2 * -ITEM_GAP + OFFSET_Y, 0);
            EventMissionEndlessItem item = itemObject.GetComponent<EventMissionEndlessItem>();
            item.Init(mission.Data.rewards[clearedRound], (int)mission.Data.targets[clearedRound], clearedRound);
            // The endless part shows the next round's target, clamped to the last one. With 4
            // targets and CompletedRounds 3, 3 + 1 is not below 4, so index 3 is used.
            int indexForEndlessTarget = 0;
            if(mission.CompletedRounds + 1 < mission.Data.targets.Length)
            {
                indexForEndlessTarget = mission.CompletedRounds + 1;
            }
            else
            {
                indexForEndlessTarget = mission.Data.targets.Length - 1;
            }
            item.InitEndlessPart((int)mission.Data.targets[indexForEndlessTarget]);
            item.UpdateAlertText(mission.RewardsLeftCount);
            item.OnClaimButtonClicked += MissionItemClaimButtonClickedHandler;
            item.SetMinipopup(miniPopupController);
            missionItemList.Add(item);
            backgroundLine.gameObject.SetActiveWithCheck(false);
            highlightLine.gameObject.SetActiveWithCheck(false);
            startObject.gameObject.SetActiveWithCheck(false);
            endlessSideButton.gameObject.SetActiveWithCheck(false);
        }
        rewardsScrollableArea.ContentLength = ((missionItemList.Count + 1) * ITEM_GAP);
    }

    /// <summary>
    /// Reached through ShowEndlessUI after all primary rewards are claimed. If the primary mission
    /// is complete, blockCollider stays active for the whole transition and is turned off when the
    /// sequence ends. Otherwise rows are rebuilt only when fewer exist than there are targets, and
    /// the ladder decorations are shown again.
    /// </summary>
    private void CheckIfCreate()
    {
        MissionManager.Mission mission = GetMission();
        GameObject missionItem = missionItemPrefab;
        List<EventMissionItem> missionItemList = eventMissionItemList;

        if (IsPrimaryMissionComplete)
        {
            blockCollider.gameObject.SetActive(true);
            TransitionSequence().Play()
            .OnComplete(()=>{
                blockCollider.gameObject.SetActive(false);
            });
        }
        else
        {
            if (missionItemList.Count < mission.Data.targets.Length)
            {
                for (int i = 0; i < mission.Data.targets.Length; ++i)
                {
                    GameObject itemObject = GameObject.Instantiate(missionItem);
                    itemObject.transform.SetParent(scrollableContentParent);
                    itemObject.transform.localPosition = new Vector3(480f, (i + 1) * -ITEM_GAP + OFFSET_Y, 0);
                    EventMissionItem item = itemObject.GetComponent<EventMissionItem>();
                    item.Init(mission.Data.rewards[i], (int)mission.Data.targets[i], i);
                    item.OnClaimButtonClicked += MissionItemClaimButtonClickedHandler;
                    item.SetMinipopup(miniPopupController);
                    missionItemList.Add(item);
                }
            }
            backgroundLine.gameObject.SetActiveWithCheck(true);
            highlightLine.gameObject.SetActiveWithCheck(true);
            startObject.gameObject.SetActiveWithCheck(true);
            endlessSideButton.gameObject.SetActiveWithCheck(true);
            rewardsScrollableArea.ContentLength = ((missionItemList.Count + 1) * ITEM_GAP);
        }
    }

    /// <summary>
    /// Order of the tweens: close mini popups and pull the side button and indicator to z -1.01,
    /// then fade fakeBg in. Next, shrink the content to 540 (two gaps) and move the button and
    /// indicator, the indicator going to -645, the row-1 position. Then destroy the ladder, build
    /// the endless row, fade fakeBg out, wait 0.3 seconds and hide the button.
    /// </summary>
    private Sequence TransitionSequence()
    {
        Sequence seq = DOTween.Sequence();
        
        seq.AppendCallback(()=>{
            miniPopupController.CloseAllPopup();
            endlessSideButton.IsEnabled = false;
            endlessSideButton.transform.SetLocalPositionZ(-1.01f);
            currentProgressIndicatorTransform.SetLocalPositionZ(-1.01f);
        });
        seq.Append(fakeBg.DOToAlpha(1f, 0.3f));

        seq.AppendCallback(()=>{
            rewardsScrollableArea.ContentLength = 540f;
        });
        seq.Append(endlessSideButton.transform.DOLocalMove(new Vector3(-8f,-28f,-1.01f), 0.5f).SetEase(Ease.InSine));
        // Joined, so the 0.8-second scale runs alongside the 0.5-second move and outlasts it.
        seq.Join(endlessSideButton.GetComponentInChildren<tk2dBaseSprite>().DOToScale(new Vector3(1.2f,1.2f,1f), 0.8f)
        .SetEase(Ease.InSine));
        seq.Join(currentProgressIndicatorTransform.DOLocalMoveY(-645f,0.5f).SetEase(Ease.InOutSine));
        seq.AppendCallback(()=>{
            for (int i = 0; i < eventMissionItemList.Count; ++i)
            {
                GameObject.Destroy(eventMissionItemList[i].gameObject);
            }
            eventMissionItemList.Clear();

            backgroundLine.gameObject.SetActiveWithCheck(false);
            highlightLine.gameObject.SetActiveWithCheck(false);
            startObject.gameObject.SetActiveWithCheck(false);
        });

        seq.AppendCallback(()=>{
            MissionManager.Mission mission = GetMission();
            GameObject missionItem = missionItemEndlessPrefab;
            List<EventMissionItem> missionItemList = eventMissionItemEndlessList;
            // Builds at most one endless row. If one already exists, only the content length and
            // the mission state are refreshed.
            if (missionItemList.Count < 1)
            {
                for (int j = 0; j < 1; ++j)
                {
                    GameObject itemObject = GameObject.Instantiate(missionItem);
                    itemObject.transform.SetParent(scrollableContentParent);
                    itemObject.transform.localPosition = new Vector3(480f, 2 * -ITEM_GAP + OFFSET_Y, 0);
                    EventMissionEndlessItem item = itemObject.GetComponent<EventMissionEndlessItem>();
                    // The row starts with round 0 data. The UpdateMission call at the end of this
                    // callback then calls UpdateData with the round actually reached.
                    item.Init(mission.Data.rewards[j], (int)mission.Data.targets[j], j);
                    item.OnClaimButtonClicked += MissionItemClaimButtonClickedHandler;
                    item.SetMinipopup(miniPopupController);

                    int indexForEndlessTarget = 0;
                    if (mission.CompletedRounds + 1 < mission.Data.targets.Length)
                    {
                        indexForEndlessTarget = mission.CompletedRounds + 1;
                    }
                    else
                    {
                        indexForEndlessTarget = mission.Data.targets.Length - 1;
                    }
                    item.InitEndlessPart((int)mission.Data.targets[indexForEndlessTarget]);
                    missionItemList.Add(item);
                }
            }
            // (1 + 1) * 270 = 540, matching the length set earlier in the sequence.
            rewardsScrollableArea.ContentLength = ((missionItemList.Count + 1) * ITEM_GAP);
            UpdateMission();
        });

        seq.Append(fakeBg.DOToAlpha(0f, 0.3f));
        seq.AppendInterval(0.3f);
        seq.AppendCallback(()=>{
            endlessSideButton.gameObject.SetActiveWithCheck(false);
        });
        seq.AppendCallback(()=>{
            endlessSideButton.gameObject.SetActive(false);
            currentProgressIndicatorTransform.SetLocalPositionZ(-0.01f);
        });

        return seq;
    }

    /// <summary>
    /// Acts only when the mission's progress has reached the clicked row's target, and only if
    /// GiveReward returns a reward. Instant-chest and dynamic rewards hand CompleteMission and the
    /// index to their own popup, so this method does not complete them and skips the all-claimed
    /// check. Every other type plays its effect, completes the index immediately without waiting
    /// for the effect, and checks whether every reward is now claimed.
    /// </summary>
    private void MissionItemClaimButtonClickedHandler(EventMissionItem missionItem)
    {
        MissionManager.Mission mission = GetMission();
        int rewardIndex = missionItem.RewardIndex;
        if (mission.CurrentProgress >= mission.Data.targets[rewardIndex])
        {
            RewardData reward = MonoSingleton<RewardManager>.Instance.GiveReward(mission.Rewards[rewardIndex]);
            if(reward != null)
            {
                if (reward.type == RewardItemData.RewardType.EventInstantChest)
                {
                    // Completion for this reward type happens through the callback passed to the
                    // chest popup.
                    MonoSingleton<UIManager>.Instance.ShowEventInstantChestPopup(reward.amount, CompleteMission, rewardIndex);
                }
                else if (reward.type == RewardItemData.RewardType.Dynamic)
                {
                    MonoSingleton<UIManager>.Instance.ShowDynamicRewardPopup(mission.Rewards[rewardIndex] as SelectableRewardItemData, CompleteMission, rewardIndex);
                }
                else
                {   
                    isPlayingEffect = true;
                    switch (reward.type)
                    {
                        case RewardItemData.RewardType.Gem:
                            MonoSingleton<UIManager>.Instance.ShowReceiveRewardGravityEffect(reward.amount, 50, null, 0, 0, 0, ()=>{isPlayingEffect = false;}, default(Vector3));
                            break;
                        case RewardItemData.RewardType.SkillPoint:
                            MonoSingleton<UIManager>.Instance.ShowReceiveRewardGravityEffect(0, 0, null, reward.amount, 0, 0, ()=>{isPlayingEffect = false;}, default(Vector3));
                            break;
                        case RewardItemData.RewardType.Chest:
                            MonoSingleton<UIManager>.Instance.ShowReceiveRewardGravityEffect(0, 0, null, 0, 0, reward.amount, ()=>{
                                isPlayingEffect = false;
                                // After a chest reward, the co-op unlock popup appears for players
                                // who have never prestiged and whose progress is below the co-op
                                // unlock requirement.
                                if (PlayerSystem.Instance.PrestigeCount < 1 &&
                                PlayerSystem.Instance.Progress < FormulaSettings.Instance.gameVars.coopUnlockProgressRequirement)
                                {
                                    UnlockAtPopup unlockAtPopup = MonoSingleton<PopUpManager>.Instance.ShowPopUp(PopUpManager.PopUpType.UNLOCKAT, false, false) as UnlockAtPopup;
                                    unlockAtPopup.SetMessageTextId("ui_popup_unlocktext_coop", "Game");
                                }
                            }, default(Vector3));
                            break;
                        case RewardItemData.RewardType.EventChest:
                            MonoSingleton<UIManager>.Instance.ShowReceiveRewardGravityEffect(0, 0, null, 0, 0, 0, ()=>{
                                isPlayingEffect = false;
                                if (PlayerSystem.Instance.PrestigeCount < 1 &&
                                PlayerSystem.Instance.Progress < FormulaSettings.Instance.gameVars.coopUnlockProgressRequirement)
                                {
                                    UnlockAtPopup unlockAtPopup = MonoSingleton<PopUpManager>.Instance.ShowPopUp(PopUpManager.PopUpType.UNLOCKAT, false, false) as UnlockAtPopup;
                                    unlockAtPopup.SetMessageTextId("ui_popup_unlocktext_coop", "Game");
                                }
                            }, default(Vector3), reward.amount);
                            break;
                        case RewardItemData.RewardType.Crystal:
                        case RewardItemData.RewardType.AmethystCrystalSet:
                        case RewardItemData.RewardType.EmeraldCrystalSet:
                        case RewardItemData.RewardType.GarnetCrystalSet:
                            // Shows the crystals gathered since the last reset, then resets that
                            // set so they are not shown again.
                            List<CrystalData> crystalDataList = MonoSingleton<CrystalManager>.Instance.GetNewAcquiredCrystals();
                            MonoSingleton<CrystalManager>.Instance.ResetNewAcquiredCrystals();

                            MonoSingleton<UIManager>.Instance.ShowReceiveRewardGravityEffect(0, 0, crystalDataList, 0, 0, 0, ()=>{isPlayingEffect = false;}, default(Vector3));
                            break;
                        case RewardItemData.RewardType.SeasonSkin:
                        {
                            isPlayingEffect = true;
                            EasterEventRewardEffect effect = MonoSingleton<EffectsManager>.Instance.GetSceneEffect(EffectsManager.Effects.EasterEventReward) as EasterEventRewardEffect;
                            effect.gemAmount = 0;
                            effect.crystalAmount = 0;
                            effect.skillPointAmount = 0;
                            effect.crystalDataList = new CrystalData[0];

                            // The effect is moved to z -400 while it plays, and its previous z is
                            // restored in the completion callback.
                            float lastZ = effect.transform.localPosition.z;
                            effect.transform.SetLocalPositionZ(-400);
                            MonoSingleton<EffectsManager>.Instance.PlayEffect(EffectsManager.Effects.EasterEventReward, null, null, null, null, false, () =>{
                            effect.transform.SetLocalPositionZ(lastZ);
                                isPlayingEffect = false;
                            }, null);
                            break;
                        }
                        case RewardItemData.RewardType.FortuneGem:
                        {
                            isPlayingEffect = true;
                            crystalDataList = MonoSingleton<CrystalManager>.Instance.GetNewAcquiredCrystals();
                            MonoSingleton<CrystalManager>.Instance.ResetNewAcquiredCrystals();
                            var effect = MonoSingleton<EffectsManager>.Instance.GetSceneEffect(EffectsManager.Effects.GemBox) as CapBurstingChestEffect;
                            effect.SetCrystalDataList(crystalDataList);
                            MonoSingleton<EffectsManager>.Instance.PlayEffect(EffectsManager.Effects.GemBox, null, null, null, null, false, () =>
                            {
                                isPlayingEffect = false;
                            }, null);
                            break;
                        }
                    }
                    // Runs before any effect finishes, so the row redraws as claimed while the
                    // effect is still playing.
                    CompleteMission(rewardIndex);
                    if(AreAllClaimed(mission.RewardsClaimed))
                    {
                        // The close button stays disabled until WaitUntilMissionComplete has
                        // switched the view to the endless row.
                        closeButton.enabled = false;
                        MonoSingleton<UIManager>.Instance.StartCoroutine(WaitUntilMissionComplete());
                    }
                    MonoSingleton<AudioManager>.Instance.PlaySoundEffect(Audio.ARTIFACT_BOUGHT);
                }
                
            }
        }
    }
    /// <summary>
    /// Returns true for an empty array, because the loop never finds an unclaimed entry.
    /// </summary>
    private bool AreAllClaimed(bool[] rewardsClaimed)
    {
        for (int i = 0; i < rewardsClaimed.Length; i++)
        {
            if (!rewardsClaimed[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Waits first for the reward effect to clear isPlayingEffect, then for the unlock popup to
    /// reach its closed state, and only then starts the endless transition and re-enables closing.
    /// </summary>
    private IEnumerator WaitUntilMissionComplete()
    {
        var mission = GetMission();
        yield return new WaitUntil(() => !isPlayingEffect);

        PopUp popup = MonoSingleton<PopUpManager>.Instance.GetPopUp(PopUpManager.PopUpType.UNLOCKAT);
        yield return popup.WaitUntilStateClosed();

        ShowEndlessUI();
        closeButton.enabled = true;
    }

    /// <summary>
    /// The overlay appears with its UI item disabled, and it becomes clickable only after a
    /// one-second delayed call.
    /// </summary>
    private void ShowCompleteUI()
    {
        if (completeUIOverlay != null)
        {
            completeUIOverlay.enabled = false;
            completeUIOverlay.gameObject.SetActive(true);
            DOVirtual.DelayedCall(1.0f, () => completeUIOverlay.enabled = true);
        }
    }

    private void ShowEndlessUI()
    {
        CheckIfCreate();
    }

    /// <summary>
    /// There are three outcomes: placeholders while server time is unsynced, the formatted
    /// remaining time, or "0:00:00" once time is up. In the format, {2} and {3} wrap the time ({1})
    /// in the highlight colour and then switch back to white, after the localized label ({0}).
    /// </summary>
    protected virtual void UpdateTimeLeft()
    {
        string timeLeftText = string.Empty;
        if (!MonoSingleton<TimeManager>.Instance.IsServerTimeSync)
        {
            timeLeftText = "--:--:--";
        }
        else if (timeRemaining > 0)
        {
            timeLeftText = DateTimeEx.SecondsToHourMinutesString(timeRemaining);
        }
        else
        {
            timeLeftText = "0:00:00";
        }
        this.timeLeftText.SetText(string.Format("{0} {2}{1}{3}", Language.Get("ui_text_timeleft", "Game"), timeLeftText,
            MonoSingleton<ColorSettingManager>.Instance.uiStatHighlightColor.ToTk2dTextColorCode(), Color.white.ToTk2dTextColorCode()));
    }

    /// <summary>
    /// The ladder path runs until an endless row exists, even after the primary mission completes,
    /// as happens mid-transition. It then rereads the primary mission, because GetMission would
    /// return the endless one.
    /// </summary>
    private void UpdateMission()
    {
        MissionManager.Mission mission = GetMission();
        List<EventMissionItem> missionItemList = eventMissionItemList;
        int shiningWhichIndex = -1;
        float indicatorYpos = 0;
        if (!IsPrimaryMissionComplete || eventMissionItemEndlessList.Count < 1)
        {
            mission = Get1stMission();
            // Any row whose target has been reached updates shiningWhichIndex, so the value ends
            // at the last reached row, or -1 if none are reached.
            for (int i = 0; i < missionItemList.Count; ++i)
            {
                if (mission.CurrentProgress < mission.Data.targets[i])
                {
                    missionItemList[i].SetStateNotAvailable();
                    continue;
                }
                else
                {
                    if (!mission.RewardsClaimed[i])
                    {
                        missionItemList[i].SetStateAvailable();
                    }
                    else
                    {
                        missionItemList[i].SetStateClaimed();
                    }

                    shiningWhichIndex = i;
                }
            }
            // The indicator starts at the last reached row and is interpolated toward the next
            // row. With targets [10,30,60] and progress 20: shiningWhichIndex is 0, the base is
            // -375, and (20-10)/(30-10) * 270 = 135, giving -510. With progress 5 the base is -105
            // and the result is -105 - 135 = -240.
            indicatorYpos = (shiningWhichIndex + 1) * -ITEM_GAP + OFFSET_Y;
            // When every row is reached, there is no next target, so no interpolation is done.
            if (shiningWhichIndex < missionItemList.Count - 1)
            {
                float previousTarget = 0f;
                if (shiningWhichIndex >= 0)
                {
                    previousTarget = (int)mission.Data.targets[shiningWhichIndex];
                }
                indicatorYpos -= (mission.CurrentProgress - previousTarget) /
                ((int)mission.Data.targets[shiningWhichIndex + 1] - previousTarget) * ITEM_GAP;
            }
            // The highlight length follows the indicator: -(-510) + (-105) = 405 for the example
            // above.
            highlightLine.SetDimensionY(-indicatorYpos + OFFSET_Y);
        }
        else
        {
            // Picks the first target that is reached but unclaimed, and otherwise keeps
            // CompletedRounds. With targets [100,200,300], progress 250 and claims
            // [true,false,false], the result is round 1, and that round is shown as available.
            var endlessItem = eventMissionItemEndlessList[0] as EventMissionEndlessItem;
            int clearedRound = mission.CompletedRounds;
            for (int i = 0; i < mission.Data.targets.Length; ++i)
            {
                if (mission.CurrentProgress < mission.Data.targets[i])
                {
                    continue;
                }
                if (!mission.RewardsClaimed[i])
                {
                    clearedRound = i;
                    break;
                }
            }
            if (mission.CurrentProgress < mission.Data.targets[clearedRound])
            {
                endlessItem.UpdateData(mission.Data.rewards[clearedRound], (int)mission.Data.targets[clearedRound], clearedRound);
                endlessItem.SetStateNotAvailable();
            }
            else if (!mission.RewardsClaimed[clearedRound])
            {
                endlessItem.UpdateData(mission.Data.rewards[clearedRound], (int)mission.Data.targets[clearedRound], clearedRound);
                endlessItem.SetStateAvailable();
            }
            else
            {
                // next level
                endlessItem.UpdateData(mission.Data.rewards[clearedRound], (int)mission.Data.targets[clearedRound], clearedRound);
                endlessItem.SetStateNotAvailable();
            }
            endlessItem.UpdateAlertText(mission.RewardsLeftCount);
            int indexForEndlessTarget = 0;
            if(mission.CompletedRounds + 1 < mission.Data.targets .Length)
            {
                indexForEndlessTarget = mission.CompletedRounds + 1;
            }
            else
            {
                indexForEndlessTarget = mission.Data.targets.Length - 1;
            }
            endlessItem.InitEndlessPart((int)mission.Data.targets[indexForEndlessTarget]);
            // The endless item sits at row 1 (-645), where it was placed when created, so the
            // indicator lines up with it and the highlight is collapsed.
            shiningWhichIndex = 1;
            indicatorYpos = (shiningWhichIndex + 1) * -ITEM_GAP + OFFSET_Y;
            
            highlightLine.SetDimensionY(0);
        }
        // Both branches move the indicator and show the raw progress number.
        currentProgressIndicatorTransform.SetLocalPositionY(indicatorYpos);
        currentProgressAmountText.SetText(mission.CurrentProgress.ToString());
    }

    /// <summary>
    /// Marks one reward index and reports it as a two-digit, one-based number, so index 0 is sent
    /// as "01". It then saves the game and redraws the rows.
    /// </summary>
    private void CompleteMission(int rewardIndex)
    {
        MissionManager.Mission mission = GetMission();
        mission.Complete(rewardIndex);
        EventsManager.Event ev = GetEvent();
        if (ev != null)
        {
            AnalyticsManager.SendDesignEvent(string.Format("Events:{0}:Collected:{1}", ev.eventCode, (rewardIndex + 1).ToString("D2")));
        }
        MonoSingleton<GameManager>.Instance.SaveGame();
        UpdateMission();
    }

    /// <summary>
    /// Takes no index. It calls the mission's parameterless Complete and always reports "01".
    /// </summary>
    private void CompleteMission()
    {
        MissionManager.Mission mission = GetMission();
        mission.Complete();
        EventsManager.Event ev = GetEvent();
        if (ev != null)
        {
            AnalyticsManager.SendDesignEvent(string.Format("Events:{0}:Collected:{1}", ev.eventCode, 1.ToString("D2")));
        }
        MonoSingleton<GameManager>.Instance.SaveGame();
        UpdateMission();
    }

    /// <summary>
    /// Scrolls to the first unclaimed primary row (0 if all are claimed), or to index 2 for the
    /// endless view. The value is index * 270 / (content - visible). For example, content 1620 and
    /// visible 810 give 540 / 810 for index 2.
    /// </summary>
    private void ScrollToLatest()
    {
        MissionManager.Mission mission = GetMission();
        int latestRewardIndex = 0;
        if (!IsPrimaryMissionComplete)
        {
            for (int i = 0; i < mission.RewardsClaimed.Length; ++i)
            {
                if (!mission.RewardsClaimed[i])
                {
                    latestRewardIndex = i;
                    break;
                }
            }
        }
        else
        {
            latestRewardIndex = 2;
        }
        float maxValue = rewardsScrollableArea.ContentLength - rewardsScrollableArea.VisibleAreaLength;
        float targetRewardValue = latestRewardIndex * ITEM_GAP;
        rewardsScrollableArea.Value = targetRewardValue / maxValue;
    }
}
