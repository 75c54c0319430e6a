/*
 * Shows a tournament's leaderboard, the player's prize and a tournament mission summary, and pays
 * out the prize when the player claims it. Init builds a fixed pool of leaderboard rows and
 * subscribes to a one-second poll and to ranking updates; showing the pop-up forces a ranking
 * refresh. UpdateLeaderboard either starts a server refresh, uploading pending progress first, or,
 * when the ranking is recent, lays out the rows, while UpdateReward and the poll keep the prize
 * figures and claim button in step with TournamentManager's state. ClaimReward grants gems,
 * crystals and skill points, removes the tournament mission and resets the tournament.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TournamentClaimOldPopUp : PopUp
{
    public override bool Init()
    {
        if (base.Init())
        {
            claimRewardButton.OnClick += ClaimRewardButtonClickHandler;
            shareButton.OnClick += ShareButtonClickHandler;

            // Rows are created here and reused by every later leaderboard layout.
            CreateLeaderboardItems();

            if (TournamentManager.Instance.HasTournamentRoomId)
            {
                // With a room, each prize field first gets -1; UpdateReward overwrites them with
                // the player's rank and prize amounts once the ranking holds the player.
                rewardPrizeItem.UpdateRankText(-1, -1);
                rewardPrizeItem.UpdateTrophyText(-1);
                rewardPrizeItem.UpdateGemText(-1);
                rewardPrizeItem.UpdateCrystalText(-1);
                rewardPrizeItem.UpdateSkillPointText(-1);
            }

            // Both subscriptions are made here; each handler checks the active state or the room
            // id itself before doing any work.
            PollingHelper.Instance.OnOneSecondInterval += PollingHelperOneSecondIntervalHandler;
            TournamentManager.Instance.OnRankingUpdated += TournamentManagerRankingUpdatedHandler;
            return true;
        }

        return false;
    }

    private void ShareButtonClickHandler()
    {
        // Shares the rank and progress of the player's own entry in RankingsList, once it is there.
        if (!TournamentManager.Instance.RankingsList.HasIndex(TournamentManager.Instance.PlayerCurrentRankingIndex))
        {
            return;
        }
        TournamentManager.TournamentRankingData playerCurrentRankingData
            = TournamentManager.Instance.RankingsList[TournamentManager.Instance.PlayerCurrentRankingIndex];
        GameManager.Instance.ShareFacebookTournamentResult(playerCurrentRankingData.rank, playerCurrentRankingData.progress);
    }

    private void ClaimRewardButtonClickHandler()
    {
        ClaimReward();
    }

    private void PollingHelperOneSecondIntervalHandler()
    {
        // Work is skipped while the pop-up's object is inactive.
        if (gameObject.activeSelf)
        {
            //wait for result data before showing result.
            if
            (
                TournamentManager.Instance.HasTournamentRoomId
                && TimeManager.Instance.IsServerTimeSync
                && TournamentManager.Instance.HasValueForTournamentEndTime
                && TournamentManager.Instance.HasTournamentEnded
            )
            {
                // Results appear only once the end time is known against synced server time and
                // has passed; repeating the check ShowLeaderboard makes lets results show up even
                // if the tournament ends while the pop-up is open.
                resultContainer.SetActiveWithCheck(true);
                UpdateReward();
            }

            // While a retrieve or upload is running, or the ranking does not hold the player, the
            // claim button stays disabled, so claiming waits for the player's entry.
            if (TournamentManager.Instance.IsRetrieveInProgress || TournamentManager.Instance.IsUploadInProgress
                || !TournamentManager.Instance.RankingsList.HasIndex(TournamentManager.Instance.PlayerCurrentRankingIndex))
            {
                claimRewardButton.IsEnabled = false;
                claimRewardButtonText.SetText(Language.Get("ui_popup_tournament_buttontext_updating", "Game"));
            }
            else
            {
                claimRewardButton.IsEnabled = true;
                claimRewardButtonText.SetText(Language.Get("ui_popup_tournament_buttontext_claimreward", "Game"));
            }
        }
    }

    private void TournamentManagerRankingUpdatedHandler()
    {
        // Ranking updates draw the leaderboard without forcing, so UpdateLeaderboard takes its
        // layout branch when the ranking was refreshed within the last two minutes.
        if (TournamentManager.Instance.HasTournamentRoomId)
        {
            UpdateLeaderboard();
        }
    }

    protected override void PrepareBeforeShowPopUp()
    {
        base.PrepareBeforeShowPopUp();

        if (TournamentManager.Instance.HasTournamentRoomId)
        {
            // Without a room id nothing is refreshed or drawn, and the leaderboard container stays
            // as it was.
            ShowLeaderboard();
        }
    }
 
    private void ShowLeaderboard()
    {
        // Forcing always starts a server refresh and returns before any row is laid out; rows are
        // drawn later when a non-forced call finds the ranking fresh.
        UpdateLeaderboard(true);
        leaderboardContainer.SetActiveWithCheck(true);

        //display the latest data from tournament mission.
        MissionManager.Mission tournamentMission = MissionManager.Instance.TournamentMission;

        if 
        (
            TimeManager.Instance.IsServerTimeSync
            && TournamentManager.Instance.HasTournamentRoomId
            && TournamentManager.Instance.HasValueForTournamentEndTime
            && TournamentManager.Instance.HasTournamentEnded
        )
        {
            resultContainer.SetActiveWithCheck(true);
            UpdateReward();

            // The mission part is shown only after the tournament has ended; without a tournament
            // mission its container is hidden.
            if (tournamentMission != null)
            {
                TournamentMissionData tournamentMissionData = tournamentMission.Data as TournamentMissionData;

                if (tournamentMission.IsTargetComplete)
                {
                    string rewardAmount = "0";

                    // Only skill point rewards count; if several exist the last one wins, and with
                    // none the text stays "0".
                    for (int i = 0; i < tournamentMission.Rewards.Length; i++)
                    {
                        if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint)
                        {
                            rewardAmount = tournamentMission.Rewards[i].GetRewardAmount().ToString();
                        }
                    }

                    // Format order puts the highlight colour code, the amount, a white colour
                    // code, then the label, so 5 skill points read as a highlighted 5 followed by
                    // the localized skill point word.
                    missionRewardIconText.SetText(
                        string.Format(
                            "{2}{0}{3} {1}",
                            rewardAmount,
                            Language.Get("ui_text_skillpoint", "Game"),
                            ColorSettingManager.Instance.uiStatHighlightColor.ToTk2dTextColorCode(),
                            Color.white.ToTk2dTextColorCode()
                        ),
                        true,
                        false
                    );
                    missionCompleteText.SetText(Language.Get("ui_popup_achievements_completed", "Game"));
                    missionInProgressGroup.SetActiveWithCheck(false);
                    missionCompleteRewardGroup.SetActiveWithCheck(true);
                }
                else
                {
                    // An ended tournament with an incomplete mission is treated as failed:
                    // progress, description and reward are still shown, and the complete text
                    // reads as failed.
                    missionProgressBar.Value = tournamentMission.ProgressRatio;
                    // The description key's text takes one argument, here the progress pair such
                    // as "3 / 10".
                    missionProgressText.SetText(
                        string.Format(
                            tournamentMissionData.descriptionKey.GetText(),
                            string.Format("{0} / {1}", tournamentMission.CurrentProgress, tournamentMission.Target)
                        )
                    );
                    missionIconSprite.SetSprite(tournamentMissionData.icon);
                    missionProgressBarToggleSprite.IsEnabled = false;

                    for (int i = 0; i < tournamentMission.Rewards.Length; i++)
                    {
                        if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint)
                        {
                            missionRewardAmountText.SetText(tournamentMission.Rewards[i].GetRewardAmount().ToString());
                        }
                    }

                    missionCompleteText.SetText(Language.Get("ui_text_failed", "Game"));
                    missionInProgressGroup.SetActiveWithCheck(true);
                    missionCompleteRewardGroup.SetActiveWithCheck(false);
                }

                missionCompleteText.gameObject.SetActiveWithCheck(true);
                missionContainer.SetActiveWithCheck(true);
            }
            else
            {
                missionContainer.SetActiveWithCheck(false);
            }
        }
    }

    private void CreateLeaderboardItems()
    {
        leaderboardItemContainer.ClearChildren();

        // Eleven rows: enough for the top of the ranking plus, for lower-placed players, an
        // ellipsis slot and the adjacent entries.
        leaderboardItems = new TournamentLeaderboardItem[LEADERBOARD_MAX_ITEMS];

        for (int i = 0; i < leaderboardItems.Length; i++)
        {
            GameObject gameObjectLeaderboardItem = Instantiate(leaderboardItemPrefab);
            gameObjectLeaderboardItem.SetActiveWithCheck(true);
            gameObjectLeaderboardItem.transform.SetParent(leaderboardItemContainer);
            
            TournamentLeaderboardItem leaderboardItem = gameObjectLeaderboardItem.GetComponent<TournamentLeaderboardItem>();
            leaderboardItems[i] = leaderboardItem;
        }
    }

    private void ForceUpdateLeaderboard()
    {
        UpdateLeaderboard(true);
    }

    private void UpdateLeaderboard(bool isForceUpdate = false)
    {
        // Refresh when forced, when no ranking has been fetched, or when the last update plus two
        // minutes is earlier than server time; a ranking fetched at minute 0 is reused until just
        // after minute 2.
        if (isForceUpdate || TournamentManager.Instance.LastRankingUpdateTime == null
                          || TournamentManager.Instance.LastRankingUpdateTime.Value.AddMinutes(2).CompareTo(TimeManager.Instance.ServerUtcTime) < 0)
        {
            //Show updating text while the ranking is refreshed
            claimRewardButton.IsEnabled = false;
            claimRewardButtonText.SetText(Language.Get("ui_popup_tournament_buttontext_updating", "Game"));

            // Progress still waiting to upload goes up first, and the ranking is fetched only
            // after the upload succeeds, so the player's own entry is current.
            if (!TournamentManager.Instance.HasPlayerTournamentEnded && TournamentManager.Instance.HasPendingUploadProgress)
            {
                TournamentManager.Instance.RetryUpdateTournamentRoomPlayer(TournamentManager.Instance.TournamentRoomId, PlayerSystem.Instance.Name,
                    PlayerSystem.Instance.PrestigeCount, serverResult =>
                    {
                        if (serverResult == TournamentManager.ServerResult.SUCCESS)
                        {
                            TournamentManager.Instance.RetrieveTournamentRoomPlayersRanking(
                                TournamentManager.Instance.TournamentRoomId);
                        }
                        else if (serverResult == TournamentManager.ServerResult.UPLOAD_IN_PROGRESS)
                        {
                            // If another upload is running, the whole forced refresh restarts once
                            // it finishes.
                            TournamentManager.Instance.WaitForUploadInProgress(ForceUpdateLeaderboard);
                        }

                        else if (serverResult == TournamentManager.ServerResult.NO_INTERNET)
                        {
                            PopUpManager.Instance.ShowPopUp(PopUpManager.PopUpType.INTERNET_REQUIRED);
                        }
                    });
            }
            else
            {
                // On success only the prize figures refresh here; row layout is left to a later
                // non-forced call.
                TournamentManager.Instance.RetrieveTournamentRoomPlayersRanking(TournamentManager.Instance.TournamentRoomId,
                (result) =>
                {
                    if (result == TournamentManager.ServerResult.SUCCESS)
                    {
                        UpdateReward();
                    }
                });
            }

            // Returns without touching the rows, so the previous layout stays visible during the
            // refresh.
            return;
        }

        ellipsisObject.SetActiveWithCheck(false);

        // Players within the top nine indices see the first eleven entries directly; slots beyond
        // the list length are hidden.
        if (TournamentManager.Instance.PlayerCurrentRankingIndex < LEADERBOARD_MAX_ITEMS - 2)
        {
            for (int i = 0; i < LEADERBOARD_MAX_ITEMS; i++)
            {
                if (TournamentManager.Instance.RankingsList.HasIndex(i))
                {
                    // Rows are stacked 75 units apart downward from the container origin.
                    leaderboardItems[i].transform.localPosition = new Vector3(0, i * -75f, 0);
                    leaderboardItems[i].gameObject.SetActiveWithCheck(true);
                    leaderboardItems[i].UpdateItem(TournamentManager.Instance.RankingsList[i]);
                }
                else
                {
                    leaderboardItems[i].gameObject.SetActiveWithCheck(false);
                }
            }
        }
        else
        {
            // Otherwise the top rows come from RankingsList, one slot becomes the ellipsis and the
            // last rows show AdjacentRankingList: with 3 adjacent entries, rows 0 to 6 are the
            // top, row 7 is the ellipsis and rows 8 to 10 show adjacent entries 0 to 2.
            for (int i = 0; i < LEADERBOARD_MAX_ITEMS; i++)
            {
                if (LEADERBOARD_MAX_ITEMS - TournamentManager.Instance.AdjacentRankingList.Count - 1 > i)
                {
                    leaderboardItems[i].transform.localPosition = new Vector3(0, i * -75f, 0);
                    leaderboardItems[i].gameObject.SetActiveWithCheck(true);
                    leaderboardItems[i].UpdateItem(TournamentManager.Instance.RankingsList[i]);
                }
                else if (LEADERBOARD_MAX_ITEMS - TournamentManager.Instance.AdjacentRankingList.Count - 1 == i)
                {
                    leaderboardItems[i].gameObject.SetActiveWithCheck(false);
                    // The ellipsis is placed in world space at the container's height plus the row
                    // offset, since it is not one of the pooled rows.
                    ellipsisObject.transform.position = new Vector3(0, leaderboardItemContainer.position.y + (i * -75f), leaderboardItemContainer.position.z);
                    ellipsisObject.SetActiveWithCheck(true);
                }
                else
                {
                    leaderboardItems[i].transform.localPosition = new Vector3(0, i * -75f, 0);
                    leaderboardItems[i].gameObject.SetActiveWithCheck(true);
                    leaderboardItems[i].UpdateItem(TournamentManager.Instance.AdjacentRankingList[i - ((LEADERBOARD_MAX_ITEMS) - TournamentManager.Instance.AdjacentRankingList.Count)]);
                }
            }
        }
    }

    private void UpdateReward()
    {
        // Does nothing until the ranking contains the player's index; the prize comes from the
        // player's tier and rank.
        if (TournamentManager.Instance.RankingsList.HasIndex(TournamentManager.Instance.PlayerCurrentRankingIndex))
        {
            TournamentManager.TournamentRankingData playerCurrentRankingData =
            TournamentManager.Instance.RankingsList[TournamentManager.Instance.PlayerCurrentRankingIndex];

            TournamentPrizeSettings prizeSetting = TournamentManager.Instance.GetPrizeSetting(TournamentManager.Instance.PlayerTier,
                playerCurrentRankingData.rank);

            rewardPrizeItem.UpdateRankText(playerCurrentRankingData.rank, playerCurrentRankingData.rank);
            rewardPrizeItem.UpdateGemText(prizeSetting.gemRewardAmount);
            rewardPrizeItem.UpdateCrystalText(prizeSetting.crystalRewardAmount);
            rewardPrizeItem.UpdateSkillPointText(prizeSetting.skillPointRewardAmount);
            resultProgressText.SetText(string.Format("{0}m", playerCurrentRankingData.progress));
        }
    }

    private void ClaimReward()
    {
        // Reads the player's entry without a bounds check; the poll enables the claim button only
        // once that index exists in RankingsList.
        TournamentManager.TournamentRankingData playerCurrentRankingData =
        TournamentManager.Instance.RankingsList[TournamentManager.Instance.PlayerCurrentRankingIndex];
        TournamentPrizeSettings prizeSetting = TournamentManager.Instance.GetPrizeSetting(TournamentManager.Instance.PlayerTier, playerCurrentRankingData.rank);

        PlayerSystem.Instance.AddGems(prizeSetting.gemRewardAmount);
        List<CrystalData> rewardedCrystals = new List<CrystalData>();

        // One random new crystal per prize crystal count, each acquired right away and collected
        // for the reward effect.
        for (int i = 0; i < prizeSetting.crystalRewardAmount; i++)
        {
            //crystal
            CrystalData crystalData = CrystalManager.Instance.GetRandomNewCrystal();
            CrystalManager.Instance.AcquireCrystal(crystalData);
            rewardedCrystals.Add(crystalData);
        }

        int totalSkillPointReward = 0;

        //remove tournament mission
        MissionManager.Mission tournamentMission = MissionManager.Instance.TournamentMission;

        if (tournamentMission != null)
        {
            //claim tournament mission reward if available
            if (tournamentMission.IsTargetComplete)
            {
                // Unlike the display, every skill point reward is summed here.
                for (int i = 0; i < tournamentMission.Rewards.Length; i++)
                {
                    if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint)
                    {
                        totalSkillPointReward += tournamentMission.Rewards[i].GetRewardAmount();
                    }
                }
            }

            // The mission is removed whether or not it was completed.
            MissionManager.Instance.RemoveTournamentMission();
        }

        // Prize and mission skill points are granted and recorded as one total.
        SkillManager.Instance.AddSkillPoints(prizeSetting.skillPointRewardAmount + totalSkillPointReward);
        StatisticsManager.Instance.UpdateStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedSkillPointsCollected,
            prizeSetting.skillPointRewardAmount + totalSkillPointReward);
        // Rewards are granted from values read earlier, then the tournament is reset and the
        // pop-up hidden before the reward effect plays.
        TournamentManager.Instance.ResetTournament();
        HidePopUp();

        UIManager.Instance.ShowReceiveTournamentRewardEffect(prizeSetting.gemRewardAmount, 50,
            rewardedCrystals, prizeSetting.skillPointRewardAmount + totalSkillPointReward, 0);
    }

    [Header("Leaderboard")]
    public GameObject leaderboardContainer;
    public Transform leaderboardItemContainer;
    public GameObject leaderboardItemPrefab;
    public GameObject ellipsisObject;

    private TournamentLeaderboardItem[] leaderboardItems;
    /// <summary>
    /// Also sets the cut-off of the top layout: indices below 9 use it.
    /// </summary>
    private const int LEADERBOARD_MAX_ITEMS = 11;

    [Header("Result")]
    public GameObject resultContainer;
    public TournamentPrizeItem rewardPrizeItem;
    public tk2dTextMesh resultProgressText;
    public SpriteButton claimRewardButton;
    public tk2dTextMesh claimRewardButtonText;
    public SpriteButton shareButton;

    [Header("Mission")]
    public GameObject missionContainer;
    public tk2dBaseSprite missionIconSprite;
    public tk2dUIProgressBar missionProgressBar;
    public tk2dTextMesh missionProgressText;
    public tk2dTextMesh missionRewardAmountText;
    public ToggleSprite missionProgressBarToggleSprite;
    public tk2dTextMesh missionCompleteText;
    public IconText missionRewardIconText;
    public GameObject missionInProgressGroup;
    public GameObject missionCompleteRewardGroup;
}
