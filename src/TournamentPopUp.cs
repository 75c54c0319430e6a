/*
 * Runs a tournament pop-up that switches between a join screen, a leaderboard showing the player's
 * current prize band, and an end-of-tournament result screen with a reward claim. Init wires the
 * buttons, builds a fixed pool of leaderboard rows, and subscribes to a one-second poll and to the
 * manager's ranking-updated event. PrepareBeforeShowPopUp then picks the join view or the
 * leaderboard view each time the pop-up opens. While the pop-up is active, the poll refreshes
 * countdowns, swaps between the current-ranking and result containers once the tournament has
 * ended, and asks for a new ranking when the last one is over two minutes old. All tournament
 * state is read from the TournamentManager singleton; this class keeps only the row pool and a
 * once-per-opening flag for the internet-required pop-up.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TournamentPopUp : PopUp {
	/// <summary>
	/// Number of leaderboard rows, built once in CreateLeaderboardItems. UpdateLeaderboard keeps
	/// the plain top list while the player's index is below this minus two, so with 9 rows indexes
	/// 0 to 6 get the top-nine layout.
	/// </summary>
	const int LEADERBOARD_MAX_ITEMS = 9;

	[Header("Join")]
	public GameObject joinContainer;
	public TournamentPrizeItem[] joinPrizeItems;
	public tk2dTextMesh timeLeftToJoinText;
	public GameObject joinEndTimeLabelObject;
	public GameObject joinStartTimeLabelObject;
	public SpriteButton joinButton;
	public SpriteButton showPrizeListButton;

	[Header("PrizeList")]
	public GameObject prizeContainer;
	public TournamentPrizeItem[] prizeItems;
	public SpriteButton prizeListBackButton;

	[Header("Leaderboard")]
	public GameObject leaderboardContainer;
	public Transform leaderboardItemContainer;
	public GameObject leaderboardItemPrefab;
	public GameObject ellipsisObject;

	[Header("CurrentRanking")]
	public GameObject currentRankingContainer;
	public SpriteButton showPrizeListButton2;
	public TournamentPrizeItem currentRankingPrizeItem;
	public TournamentPrizeItem nextRankingPrizeItem;
	public tk2dTextMesh timeUntilEndLabel;
	public tk2dTextMesh timeUntilEndText;
	public SpriteButton continueButton;
	public tk2dTextMesh lastUpdatedText;
	public SpriteButton leaveButton;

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


	[Header("League Info")]
	public tk2dBaseSprite[] tierIcons;
	public tk2dTextMesh[] tierNameTexts;
	public tk2dTextMesh[] trophiesTexts;
	public SpriteButton[] tierInfoButtons;

	/// <summary>
	/// Row pool of LEADERBOARD_MAX_ITEMS entries, filled in Init. Every redraw reuses these rows by
	/// moving, hiding and refilling them rather than instantiating new ones.
	/// </summary>
	TournamentLeaderboardItem[] leaderboardItems;
	/// <summary>
	/// Limits the internet-required pop-up to one showing per opening. PrepareBeforeShowPopUp
	/// resets it to false, and both the upload-retry callback and HandleRetrieveData set it after
	/// showing the pop-up.
	/// </summary>
	bool hasShownOnceThisTime;

	/// <summary>
	/// Button handlers, the row pool and both subscriptions are set up only when base.Init returns
	/// true; otherwise false is passed through and nothing is wired.
	/// </summary>
	public override bool Init ()
	{
		if (base.Init()) {
			// Fills both the prize-list rows and the join screen's prize rows from the current
			// tier before any view is shown.
			UpdatePrizeItems ();

			joinButton.OnClick += JoinButtonClickHandler;
			showPrizeListButton.OnClick += ShowPrizeListButtonClickHandler;
			prizeListBackButton.OnClick += PrizeListBackButtonClickHandler;
			showPrizeListButton2.OnClick += ShowPrizeListButtonClickHandler;
			continueButton.OnClick += ContinueButtonClickHandler;
			leaveButton.OnClick += LeaveButtonClickHandler;
			claimRewardButton.OnClick += ClaimRewardButtonClickHandler;
			shareButton.OnClick += ShareButtonClickHandler;
			// Every tier info button opens the same tier info pop-up.
			for (int i = 0; i < tierInfoButtons.Length; i++) {
				tierInfoButtons [i].OnClick += TierInfoButtonClickHandler;
			}

			CreateLeaderboardItems ();

			//init the stat of current ranking because it will be shown while connecting to the server
			if (MonoSingleton<TournamentManager>.Instance.HasTournamentRoomId) {
				// -1 goes into every field of the three prize items until UpdateLeaderboard and
				// UpdateReward write real prize values from a ranking.
				currentRankingPrizeItem.UpdateRankText (-1, -1);
				currentRankingPrizeItem.UpdateTrophyText (-1);
				currentRankingPrizeItem.UpdateGemText (-1);
				currentRankingPrizeItem.UpdateCrystalText (-1);
				currentRankingPrizeItem.UpdateSkillPointText (-1);

				nextRankingPrizeItem.UpdateRankText (-1, -1);
				nextRankingPrizeItem.UpdateTrophyText (-1);
				nextRankingPrizeItem.UpdateGemText (-1);
				nextRankingPrizeItem.UpdateCrystalText (-1);
				nextRankingPrizeItem.UpdateSkillPointText (-1);

				rewardPrizeItem.UpdateRankText (-1, -1);
				rewardPrizeItem.UpdateTrophyText (-1);
				rewardPrizeItem.UpdateGemText (-1);
				rewardPrizeItem.UpdateCrystalText (-1);
				rewardPrizeItem.UpdateSkillPointText (-1);
			}

			// The handler checks gameObject.activeSelf itself, so it keeps being called while the
			// pop-up is hidden but then does nothing.
			MonoSingleton<PollingHelper>.Instance.OnOneSecondInterval += PollingHelperOneSecondIntervalHandler;
			// Lets a newly received ranking redraw the rows without waiting for the next
			// poll-driven fetch.
			MonoSingleton<TournamentManager>.Instance.OnRankingUpdated += TournamentManagerRankingUpdatedHandler;
			return true;
		}
		return false;
	}


	void TierInfoButtonClickHandler() {
		MonoSingleton<PopUpManager>.Instance.ShowPopUp (PopUpManager.PopUpType.TOURNAMENT_TIER_INFO, false, false);
	}

	/// <summary>
	/// Opens the leave confirmation on top of this pop-up. PrepareBeforeShowPopUp disables this
	/// button once the player's status is Left.
	/// </summary>
	void LeaveButtonClickHandler() {
		MonoSingleton<PopUpManager> .Instance.ShowPopUp(PopUpManager.PopUpType.TOURNAMENT_LEAVE_CONFIRM, false, false);
	}

	void ShareButtonClickHandler() {
		// Needs a loaded ranking that contains the player; until then the click does nothing.
		if (!MonoSingleton<TournamentManager>.Instance.RankingsList.HasIndex(MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex)) {
			return;
		}
		TournamentManager.TournamentRankingData tournamentRankingData = MonoSingleton<TournamentManager>.Instance.RankingsList [MonoSingleton<TournamentManager> .Instance.PlayerCurrentRankingIndex];
		MonoSingleton<GameManager>.Instance.ShareFacebookTournamentResult (tournamentRankingData.rank, tournamentRankingData.progress);

	}

	/// <summary>
	/// ClaimReward indexes RankingsList without its own check. It relies on the poll, which enables
	/// this button only while the ranking holds the player and no retrieve or upload is running.
	/// </summary>
	void ClaimRewardButtonClickHandler() {
		ClaimReward ();


	}

	void ContinueButtonClickHandler() {

		HidePopUp (false);
	}

	/// <summary>
	/// Per-second refresh while the pop-up is active. In a room, it updates the end countdown and
	/// chooses the result container when server time is synced, an end time is known and the
	/// tournament has ended. Otherwise it shows the current-ranking container and asks for a new
	/// ranking when connected and synced. Outside a room, only the join countdown is updated.
	/// </summary>
	void PollingHelperOneSecondIntervalHandler ()
	{


		if (gameObject.activeSelf) {
			if (MonoSingleton<TournamentManager>.Instance.HasTournamentRoomId) {
				UpdateTournamentEndTime();
				// Same three conditions, plus the room check above, that ShowLeaderboard uses to
				// pick the result view, so the poll and the opening agree on which container is
				// visible.
				if (MonoSingleton<TimeManager>.Instance.IsServerTimeSync && MonoSingleton<TournamentManager>.Instance.HasValueForTournamentEndTime && MonoSingleton<TournamentManager>.Instance.HasTournamentEnded) {
					GameObjectExtensions.SetActiveWithCheck(resultContainer, true);
					GameObjectExtensions.SetActiveWithCheck(currentRankingContainer, false);
					UpdateReward();
				} else {
					GameObjectExtensions.SetActiveWithCheck(currentRankingContainer, true);
					GameObjectExtensions.SetActiveWithCheck(resultContainer, false);

					UpdateLastUpdatedTime();
					if (NetworkUtils.IsConnectionReachable() && MonoSingleton<TimeManager>.Instance.IsServerTimeSync) {
						// Two-minute staleness test, the same as in UpdateLeaderboard. With a last
						// update at T, AddMinutes(2) gives T+2, so fetching resumes from the first
						// tick after T+2 in server time, or at once when no update time exists.
						if (!MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.HasValue || MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.Value.AddMinutes(2).CompareTo(MonoSingleton<TimeManager>.Instance.ServerUtcTime) < 0) {
							// Called without force, but the staleness test inside
							// UpdateLeaderboard passes here as well, so this starts a server
							// request rather than a redraw.
							UpdateLeaderboard(); 
						}
					}
				}
			} else {
				// Outside a room, the join countdown is redrawn every tick while the active view
				// shows it.
				UpdateTournamentJoinEndTime();
			}
			// Runs every tick in every state, so the claim button reflects any retrieve or upload
			// that is in flight, including ones started elsewhere, and stays off while the ranking
			// does not hold the player.
			if (MonoSingleton<TournamentManager>.Instance.IsRetrieveInProgress || MonoSingleton<TournamentManager>.Instance.IsUploadInProgress
				|| !MonoSingleton<TournamentManager>.Instance.RankingsList.HasIndex(MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex)) {
				claimRewardButton.IsEnabled = false;
				claimRewardButtonText.SetText (Language.Get("ui_popup_tournament_buttontext_updating"), true);
			} else {
				claimRewardButton.IsEnabled = true;
				claimRewardButtonText.SetText (Language.Get ("ui_popup_tournament_buttontext_claimreward"), true);
			}
		}

	}

	/// <summary>
	/// Runs when the manager reports a new ranking. It calls UpdateLeaderboard without force, so a
	/// LastRankingUpdateTime within two minutes redraws the rows and prize bands, while an older
	/// one starts another request.
	/// </summary>
	void TournamentManagerRankingUpdatedHandler ()
	{
		if (MonoSingleton<TournamentManager>.Instance.HasTournamentRoomId) {
			UpdateLeaderboard ();
		}
	}


	void ShowPrizeListButtonClickHandler() {
		ShowPrizeList ();
	}

	void PrizeListBackButtonClickHandler() {
		HidePrizeList ();
	}

	/// <summary>
	/// Acts only while the join end time is still ahead of server time: it closes this pop-up and
	/// opens the prestige pop-up. After the join end the click is ignored.
	/// </summary>
	void JoinButtonClickHandler ()
	{
		if (MonoSingleton<TournamentManager>.Instance.TournamentJoinEndTime.CompareTo (MonoSingleton<TimeManager>.Instance.ServerUtcTime) > 0) {
			HidePopUp (false);
			MonoSingleton<PopUpManager>.Instance.ShowPopUp (PopUpManager.PopUpType.TOURNAMENT_PRESTIGE, false, false);
		}
	}
		


	/// <summary>
	/// Runs before each showing. It refreshes the tier name, icon and trophies, picks the
	/// leaderboard view for a player in a room and the join view otherwise, always closes the prize
	/// list, sets the leave button from the player status, and resets the once-per-opening flag.
	/// </summary>
	protected override void PrepareBeforeShowPopUp ()
	{
		base.PrepareBeforeShowPopUp ();

		UpdateTierInfo ();

		if (MonoSingleton<TournamentManager>.Instance.HasTournamentRoomId) {
			ShowLeaderboard ();
			HidePrizeList ();
		} else {
			ShowJoinTournament ();
			HidePrizeList ();


		}
		if (MonoSingleton<TournamentManager>.Instance.CurrentPlayerStatus == TournamentManager.PlayerStatus.Left) {
			leaveButton.IsEnabled = false;
		} else {
			leaveButton.IsEnabled = true;
		}
		// Allows the internet-required pop-up to appear once more during this opening, even if it
		// was shown during an earlier one.
		hasShownOnceThisTime = false;
	}



	public override void ShowPopUp (bool isSilent = false)
	{
		base.ShowPopUp (isSilent);



	}


	/// <summary>
	/// Join view. It hides the leaderboard, ranking, result and mission containers and draws the
	/// join countdown at once instead of waiting for the first poll tick.
	/// </summary>
	void ShowJoinTournament() {
		GameObjectExtensions.SetActiveWithCheck(joinContainer, true);
		GameObjectExtensions.SetActiveWithCheck(leaderboardContainer, false);
		GameObjectExtensions.SetActiveWithCheck(currentRankingContainer, false);
		GameObjectExtensions.SetActiveWithCheck(resultContainer, false);
		GameObjectExtensions.SetActiveWithCheck(missionContainer, false);
		UpdateTournamentJoinEndTime ();

		// Opens the tier update pop-up when the current tier's number is below the default tier's
		// number.
		if (MonoSingleton<TournamentManager>.Instance.GetCurrentTierSettings().tier < MonoSingleton<TournamentManager>.Instance.GetDefaultTierSettings().tier) {
			MonoSingleton<PopUpManager>.Instance.ShowPopUp (PopUpManager.PopUpType.TOURNAMENT_TIER_UPDATE, false, false);
		}
	}

	/// <summary>
	/// Starts a forced ranking request, shows the leaderboard container, then fills either the
	/// result view or the current-ranking view along with the tournament mission panel. In the
	/// result view an absent mission hides the panel. In the running view a missing mission is
	/// created from TournamentDate before the panel reads it.
	/// </summary>
	void ShowLeaderboard() {
		// A forced call always takes the request branch and returns before drawing rows. The rows
		// shown now are those from the last redraw until a later non-forced call draws new ones.
		UpdateLeaderboard (true);

		GameObjectExtensions.SetActiveWithCheck (leaderboardContainer, true);
		GameObjectExtensions.SetActiveWithCheck (joinContainer, false);


		MissionManager.Mission tournamentMission = MonoSingleton<MissionManager>.Instance.TournamentMission;
		

		if (MonoSingleton<TimeManager>.Instance.IsServerTimeSync && MonoSingleton<TournamentManager>.Instance.HasTournamentRoomId && MonoSingleton<TournamentManager>.Instance.HasValueForTournamentEndTime && MonoSingleton<TournamentManager>.Instance.HasTournamentEnded) {
			GameObjectExtensions.SetActiveWithCheck (resultContainer, true);
			GameObjectExtensions.SetActiveWithCheck (currentRankingContainer, false);
			UpdateReward ();

			if (tournamentMission != null) {


				TournamentMissionData tournamentMissionData = (TournamentMissionData)tournamentMission.Data;

				// Mission finished: its skill point reward is shown as coloured text, and the
				// completed caption replaces the progress group.
				if (tournamentMission.IsTargetComplete) {
					// Stays "0" when no reward is of type SkillPoint; with several SkillPoint
					// rewards, the loop keeps the amount of the last one.
					string reward = "0";
					for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
						if (tournamentMission.Rewards [i].type == RewardItemData.RewardType.SkillPoint) {
							reward = tournamentMission.Rewards [i].GetRewardAmount ().ToString ();
						}
					}

					// The format places the highlight colour code, the amount, the white code and
					// then the skill point label, so only the number is highlighted. For example,
					// amount 5 gives highlight + "5" + white + " " + label.
					missionRewardIconText.SetText (string.Format ("{2}{0}{3} {1}", reward, Language.Get ("ui_text_skillpoint"), MonoSingleton<ColorSettingManager>.Instance.uiStatHighlightColor.ToTk2dTextColorCode (), Color.white.ToTk2dTextColorCode ()), true, false);

					missionCompleteText.SetText (Language.Get ("ui_popup_achievements_completed"), true);

					GameObjectExtensions.SetActiveWithCheck (missionInProgressGroup, false);

					GameObjectExtensions.SetActiveWithCheck (missionCompleteRewardGroup, true);
				} else {
					// Mission not finished after the tournament ended: shows its progress, icon
					// and skill point reward under the failed caption.
					missionProgressBar.Value = tournamentMission.ProgressRatio;
					// The description text is a format string whose {0} receives "current /
					// target"; for example, 3 of 10 gives "3 / 10".
					missionProgressText.SetText (string.Format (tournamentMissionData.descriptionKey.GetText (), string.Format ("{0} / {1}", tournamentMission.CurrentProgress, tournamentMission.Target)), true);
					missionIconSprite.SetSprite (tournamentMissionData.icon);
					missionProgressBarToggleSprite.IsEnabled = false;

					for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
						if (tournamentMission.Rewards [i].type == RewardItemData.RewardType.SkillPoint) {
							missionRewardAmountText.SetText (tournamentMission.Rewards [i].GetRewardAmount ().ToString (), true);
						}
					}

					missionCompleteText.SetText (Language.Get ("ui_text_failed"), true);

					GameObjectExtensions.SetActiveWithCheck (missionInProgressGroup, true);

					GameObjectExtensions.SetActiveWithCheck (missionCompleteRewardGroup, false);
				}

				GameObjectExtensions.SetActiveWithCheck (missionCompleteText.gameObject, true);


				GameObjectExtensions.SetActiveWithCheck (missionContainer, true);
			} else {
				GameObjectExtensions.SetActiveWithCheck (missionContainer, false);
			}
		} else {
			GameObjectExtensions.SetActiveWithCheck (currentRankingContainer, true);
			GameObjectExtensions.SetActiveWithCheck (resultContainer, false);
			// Creates the mission the first time a running tournament is opened, so the panel
			// below has mission data to read.
			if (tournamentMission == null) {
				MonoSingleton<MissionManager>.Instance.CreateTournamentMission (MonoSingleton<TournamentManager>.Instance.TournamentDate);
				tournamentMission = MonoSingleton<MissionManager>.Instance.TournamentMission;
			}


			TournamentMissionData tournamentMissionData = (TournamentMissionData)tournamentMission.Data;


			missionProgressBar.Value = tournamentMission.ProgressRatio;

			// The player's own run is over while the tournament still runs. Shows the same
			// finished and failed panels as the result view.
			if (MonoSingleton<TournamentManager>.Instance.HasPlayerTournamentEnded) {
				if (tournamentMission.IsTargetComplete) {
					string reward = "0";
					for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
						if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint) {
							reward = tournamentMission.Rewards[i].GetRewardAmount ().ToString ();
						}
					}
					missionRewardIconText.SetText (string.Format ("{2}{0}{3} {1}", reward, Language.Get("ui_text_skillpoint"), MonoSingleton<ColorSettingManager>.Instance.uiStatHighlightColor.ToTk2dTextColorCode(), Color.white.ToTk2dTextColorCode()), true, false);

					missionCompleteText.SetText (Language.Get ("ui_popup_achievements_completed"), true);

					GameObjectExtensions.SetActiveWithCheck (missionInProgressGroup, false);

					GameObjectExtensions.SetActiveWithCheck (missionCompleteRewardGroup, true);
				} else {
					missionProgressBar.Value = tournamentMission.ProgressRatio;
					missionProgressText.SetText (string.Format (tournamentMissionData.descriptionKey.GetText (), string.Format ("{0} / {1}", tournamentMission.CurrentProgress, tournamentMission.Target)), true);
					missionIconSprite.SetSprite (tournamentMissionData.icon);
					missionProgressBarToggleSprite.IsEnabled = false;

					for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
						if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint) {
							missionRewardAmountText.SetText (tournamentMission.Rewards [i].GetRewardAmount ().ToString (), true);
						}
					}

					missionCompleteText.SetText (Language.Get ("ui_text_failed"), true);

					GameObjectExtensions.SetActiveWithCheck (missionInProgressGroup, true);

					GameObjectExtensions.SetActiveWithCheck (missionCompleteRewardGroup, false);
				}

				GameObjectExtensions.SetActiveWithCheck (missionCompleteText.gameObject, true);


				GameObjectExtensions.SetActiveWithCheck (missionContainer, true);

			} else {
				// Player still playing: the progress toggle sprite is turned on and the caption is
				// hidden. A completed target replaces the progress text with the completed string
				// instead of the counter.
				if (tournamentMission.IsTargetComplete) {
					missionProgressText.SetText (Language.Get ("ui_popup_achievements_completed"), true);
				} else {
					missionProgressText.SetText (string.Format (tournamentMissionData.descriptionKey.GetText (), string.Format ("{0} / {1}", tournamentMission.CurrentProgress, tournamentMission.Target)), true);
				}
				missionIconSprite.SetSprite (tournamentMissionData.icon);
				missionProgressBarToggleSprite.IsEnabled = true;

				for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
					if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint) {
						missionRewardAmountText.SetText (tournamentMission.Rewards [i].GetRewardAmount ().ToString (), true);
					}
				}

				GameObjectExtensions.SetActiveWithCheck (missionCompleteText.gameObject, false);

				GameObjectExtensions.SetActiveWithCheck (missionInProgressGroup, true);

				GameObjectExtensions.SetActiveWithCheck (missionCompleteRewardGroup, false);


				GameObjectExtensions.SetActiveWithCheck (missionContainer, true);
			}
		}
	}


	void ShowPrizeList() {
		GameObjectExtensions.SetActiveWithCheck(prizeContainer, true);

	}

	void HidePrizeList() {
		GameObjectExtensions.SetActiveWithCheck(prizeContainer, false);
	}


	/// <summary>
	/// Clears whatever sits under the container, then instantiates LEADERBOARD_MAX_ITEMS rows from
	/// the prefab, activating each and parenting it under leaderboardItemContainer. Positions are
	/// set later, in UpdateLeaderboard.
	/// </summary>
	void CreateLeaderboardItems () {
		leaderboardItemContainer.ClearChildren();
		leaderboardItems = new TournamentLeaderboardItem[LEADERBOARD_MAX_ITEMS];
		for (int i = 0; i < leaderboardItems.Length; i++) {
			GameObject itemObject = GameObject.Instantiate(leaderboardItemPrefab);
			GameObjectExtensions.SetActiveWithCheck(itemObject, true);
			itemObject.transform.SetParent(leaderboardItemContainer);
			TournamentLeaderboardItem tournamentLeaderboardItem = itemObject.GetComponent<TournamentLeaderboardItem>();
			leaderboardItems[i] = tournamentLeaderboardItem;
		}

	}

	/// <summary>
	/// Passed as the callback to WaitForUploadInProgress, so a forced request starts once a running
	/// upload finishes.
	/// </summary>
	void ForceUpdateLeaderboard() {
		UpdateLeaderboard (true);
	}



	/// <summary>
	/// Two paths. When forced, when no ranking time exists, or when the last ranking is more than
	/// two minutes old, it disables the claim button, starts a server request and returns without
	/// drawing. Otherwise it lays out the rows and fills the current and next prize bands from the
	/// cached ranking.
	/// </summary>
	void UpdateLeaderboard (bool isForceUpdate = false) {
		UpdateLastUpdatedTime ();

		if (isForceUpdate || (!MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.HasValue || MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.Value.AddMinutes(2).CompareTo(MonoSingleton<TimeManager>.Instance.ServerUtcTime) < 0)) {
			// The claim button stays disabled while the ranking is in flight, so a reward is never
			// claimed against a stale rank. The one-second poll turns it back on once neither
			// retrieve nor upload is in progress and the ranking holds the player.
			claimRewardButton.IsEnabled = false;
			claimRewardButtonText.SetText (Language.Get ("ui_popup_tournament_buttontext_updating"), true);
			// While the player's run is on and progress is waiting for upload, it uploads first
			// and fetches the ranking only after SUCCESS. UPLOAD_IN_PROGRESS waits and then forces
			// a new attempt; NO_INTERNET shows the internet-required pop-up at most once per
			// opening. Any other result leaves the UI as it is.
			if (!MonoSingleton<TournamentManager>.Instance.HasPlayerTournamentEnded && MonoSingleton<TournamentManager>.Instance.HasPendingUploadProgress) {
				//Retry update room player
				MonoSingleton<TournamentManager>.Instance.RetryUpdateTournamentRoomPlayer (MonoSingleton<TournamentManager>.Instance.TournamentRoomId, PlayerSystem.Instance.Name, PlayerSystem.Instance.PrestigeCount, (TournamentManager.ServerResult serverResult) => {
					if (serverResult == TournamentManager.ServerResult.SUCCESS) {
						MonoSingleton<TournamentManager>.Instance.RetrieveTournamentRoomPlayersRanking (MonoSingleton<TournamentManager>.Instance.TournamentRoomId, null);	
					} else if (serverResult == TournamentManager.ServerResult.UPLOAD_IN_PROGRESS) {
						MonoSingleton<TournamentManager>.Instance.WaitForUploadInProgress(ForceUpdateLeaderboard);
					} else if (serverResult == TournamentManager.ServerResult.NO_INTERNET && !hasShownOnceThisTime) {
						MonoSingleton<PopUpManager>.Instance.ShowPopUp(PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED, false, false);
						hasShownOnceThisTime = true;
					}
				});
			} else {
				// Plain request. On SUCCESS its callback refreshes only the result panel; the rows
				// are drawn by a later non-forced call.
				MonoSingleton<TournamentManager>.Instance.RetrieveTournamentRoomPlayersRanking (MonoSingleton<TournamentManager>.Instance.TournamentRoomId, result => {
					if (result == TournamentManager.ServerResult.SUCCESS) {
						UpdateReward ();
					}
				});	
			}
			return;
		}

		// Hidden first, and turned on again only in the split layout below.
		GameObjectExtensions.SetActiveWithCheck(ellipsisObject, false);

		//our ranking is from 1-7, show the top ones
		if (MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex < LEADERBOARD_MAX_ITEMS - 2) {
			for (int i = 0; i < LEADERBOARD_MAX_ITEMS; i++) {
				if (MonoSingleton<TournamentManager>.Instance.RankingsList.HasIndex (i)) {
					// Rows are 75 units apart going down, so slot 3 sits at local y = -225. Slots
					// past the ranking's length are hidden.
					leaderboardItems [i].transform.localPosition = new Vector3 (0, i * -75, 0);
					GameObjectExtensions.SetActiveWithCheck (leaderboardItems [i].gameObject, true);
					leaderboardItems [i].UpdateItem (MonoSingleton<TournamentManager>.Instance.RankingsList [i]);
				} else {
					GameObjectExtensions.SetActiveWithCheck (leaderboardItems [i].gameObject, false);
				}
			}
		} else {
			// Split layout for a player at index 7 or beyond. With A = AdjacentRankingList.Count,
			// slots below 8 - A show the top of RankingsList, slot 8 - A holds the ellipsis, and
			// slots from 9 - A show the adjacent list in order. For example, A = 3 gives top ranks
			// in slots 0 to 4, the ellipsis in slot 5, and adjacent entries 0 to 2 in slots 6 to
			// 8.
			for (int i = 0; i < LEADERBOARD_MAX_ITEMS; i++) {
				if (LEADERBOARD_MAX_ITEMS - MonoSingleton<TournamentManager>.Instance.AdjacentRankingList.Count - 1 > i) {
					leaderboardItems [i].transform.localPosition = new Vector3 (0, i * -75, 0);
					GameObjectExtensions.SetActiveWithCheck (leaderboardItems [i].gameObject, true);
					leaderboardItems [i].UpdateItem (MonoSingleton<TournamentManager>.Instance.RankingsList [i]);
				} else if (LEADERBOARD_MAX_ITEMS - MonoSingleton<TournamentManager>.Instance.AdjacentRankingList.Count - 1 == i) {
					//show ...
					GameObjectExtensions.SetActiveWithCheck (leaderboardItems [i].gameObject, false);
					// Placed in world space from the container's position with the same 75-unit
					// step; for example, slot 5 gives the container's y minus 375.
					ellipsisObject.transform.position = new Vector3(0, leaderboardItemContainer.position.y + (i * -75), leaderboardItemContainer.position.z); 
					GameObjectExtensions.SetActiveWithCheck(ellipsisObject, true);
				} else {
					leaderboardItems [i].transform.localPosition = new Vector3 (0, i * -75, 0);
					GameObjectExtensions.SetActiveWithCheck (leaderboardItems [i].gameObject, true);
					// The adjacent index is the slot minus (9 - A); with A = 3, slot 6 reads entry
					// 0 and slot 8 reads entry 2.
					leaderboardItems [i].UpdateItem (MonoSingleton<TournamentManager>.Instance.AdjacentRankingList[i - (LEADERBOARD_MAX_ITEMS - MonoSingleton<TournamentManager>.Instance.AdjacentRankingList.Count)]);
				}
			}
		}

		//current ranking, once the ranking holds the player
		if (!MonoSingleton<TournamentManager>.Instance.RankingsList.HasIndex(MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex)) {
			return;
		}
		TournamentManager.TournamentRankingData currentRankingData = MonoSingleton<TournamentManager>.Instance.RankingsList[MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex];
		FormulaSettings.TournamentVariables tournamentVars = FormulaSettings.Instance.tournamentVars;
		TournamentPrizeSettings[] prizeSettings = MonoSingleton<TournamentManager>.Instance.GetCurrentTierSettings().prizes;

		// Starts at the last band, so a rank not below any later band's bound falls into it. With
		// bounds {1, 2, 4, 11}, rank 15 never breaks and keeps index 3.
		int rankingPrizeSettingsIndex = prizeSettings.Length - 1;
		// Example: bounds {1, 2, 4, 11} and rank 3 break at i = 2 (3 < 4), giving index 1, the
		// band labelled "2..3". So a rank lands in band i - 1 at the first band i whose bound is
		// above it. Keep this in mind before changing the comparison.
		for (int i = 1; i < prizeSettings.Length; i++) {
			TournamentPrizeSettings ps = prizeSettings [i];
			if (currentRankingData.rank < ps.rankLowerBound) {
				rankingPrizeSettingsIndex = i - 1;
				break;
			}
		}

		GameObjectExtensions.SetActiveWithCheck (currentRankingPrizeItem.gameObject, true);

		// The band ends one below the next band's lower bound, or at the room's default maximum
		// for the last band. With bounds {1, 2, 4, 11}, index 1 shows 2 to 3 and index 3 shows 11
		// to defaultMaxPlayersPerRoom.
		if (prizeSettings.HasIndex (rankingPrizeSettingsIndex + 1)) {
			currentRankingPrizeItem.UpdateRankText (prizeSettings [rankingPrizeSettingsIndex].rankLowerBound, prizeSettings [rankingPrizeSettingsIndex + 1].rankLowerBound - 1);
		} else {
			currentRankingPrizeItem.UpdateRankText (prizeSettings [rankingPrizeSettingsIndex].rankLowerBound, tournamentVars.defaultMaxPlayersPerRoom);
		}

		currentRankingPrizeItem.UpdateTrophyText (prizeSettings [rankingPrizeSettingsIndex].trophyRewardAmount);
		currentRankingPrizeItem.UpdateGemText (prizeSettings [rankingPrizeSettingsIndex].gemRewardAmount);
		currentRankingPrizeItem.UpdateCrystalText (prizeSettings [rankingPrizeSettingsIndex].crystalRewardAmount);
		currentRankingPrizeItem.UpdateSkillPointText (prizeSettings [rankingPrizeSettingsIndex].skillPointRewardAmount);

		//next ranking
		if (rankingPrizeSettingsIndex > 0) {
			GameObjectExtensions.SetActiveWithCheck (nextRankingPrizeItem.gameObject, true);
			nextRankingPrizeItem.UpdateRankText (prizeSettings [rankingPrizeSettingsIndex - 1].rankLowerBound, prizeSettings [rankingPrizeSettingsIndex].rankLowerBound - 1);
			nextRankingPrizeItem.UpdateTrophyText (prizeSettings [rankingPrizeSettingsIndex - 1].trophyRewardAmount);
			nextRankingPrizeItem.UpdateGemText (prizeSettings [rankingPrizeSettingsIndex - 1].gemRewardAmount);
			nextRankingPrizeItem.UpdateCrystalText (prizeSettings [rankingPrizeSettingsIndex - 1].crystalRewardAmount);
			nextRankingPrizeItem.UpdateSkillPointText (prizeSettings [rankingPrizeSettingsIndex - 1].skillPointRewardAmount);
		} else {
			GameObjectExtensions.SetActiveWithCheck (nextRankingPrizeItem.gameObject, false);
		}
	}

	/// <summary>
	/// Fills the result panel for the player's exact rank (rank 3 shows 3 to 3), with prizes from
	/// GetPrizeSetting for the player's tier. Progress is written with an m suffix, so 1200 becomes
	/// "1200m". Nothing changes while the ranking lacks the player.
	/// </summary>
	void UpdateReward () {

		if (MonoSingleton<TournamentManager>.Instance.RankingsList.HasIndex(MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex)) {
			TournamentManager.TournamentRankingData currentRankingData = MonoSingleton<TournamentManager>.Instance.RankingsList [MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex];
			TournamentPrizeSettings prizeSetting = MonoSingleton<TournamentManager>.Instance.GetPrizeSetting (MonoSingleton<TournamentManager>.Instance.PlayerTier, currentRankingData.rank);

			rewardPrizeItem.UpdateRankText (currentRankingData.rank, currentRankingData.rank);
			rewardPrizeItem.UpdateTrophyText (prizeSetting.trophyRewardAmount);
			rewardPrizeItem.UpdateGemText (prizeSetting.gemRewardAmount);
			rewardPrizeItem.UpdateCrystalText (prizeSetting.crystalRewardAmount);
			rewardPrizeItem.UpdateSkillPointText (prizeSetting.skillPointRewardAmount);

			resultProgressText.SetText (string.Format("{0}m", currentRankingData.progress), true);
		}
	}

	/// <summary>
	/// Grants the prizes for the player's rank in this order: gems, crystals, skill points with the
	/// merged mission reward, then trophies. It then resets the tournament, closes the pop-up and
	/// plays the reward effect. The ranking index must be valid here.
	/// </summary>
	void ClaimReward () {
		// Gems
		TournamentManager.TournamentRankingData currentRankingData = MonoSingleton<TournamentManager>.Instance.RankingsList [MonoSingleton<TournamentManager>.Instance.PlayerCurrentRankingIndex];
		TournamentPrizeSettings prizeSetting = MonoSingleton<TournamentManager>.Instance.GetPrizeSetting (MonoSingleton<TournamentManager>.Instance.PlayerTier, currentRankingData.rank);
		PlayerSystem.Instance.AddGems (prizeSetting.gemRewardAmount);

		// Crystals
		List<CrystalData> rewardedCrystals = new List<CrystalData> ();
		// One random new crystal per unit of crystalRewardAmount, each acquired at once and kept
		// for the reward effect. A count of 0 leaves the list empty.
		for (int i = 0; i < prizeSetting.crystalRewardAmount; i++) {
			CrystalData crystal = MonoSingleton<CrystalManager>.Instance.GetRandomNewCrystal();
			MonoSingleton<CrystalManager>.Instance.AcquireCrystal(crystal);
			rewardedCrystals.Add(crystal);
		}



		//merge mission skillpoint if available
		int tournamentMissionSkillpointReward = 0;
		MissionManager.Mission tournamentMission = MonoSingleton<MissionManager>.Instance.TournamentMission;
		// Sums every SkillPoint reward of a completed mission into the total granted below. The
		// mission is removed even when it was not completed, so a later tournament starts without
		// it.
		if (tournamentMission != null) {
			if (tournamentMission.IsTargetComplete) {
				for (int i = 0; i < tournamentMission.Rewards.Length; i++) {
					if (tournamentMission.Rewards [i].type == RewardItemData.RewardType.SkillPoint) {
						tournamentMissionSkillpointReward += tournamentMission.Rewards [i].GetRewardAmount ();
					}
				}
			}

			MonoSingleton<MissionManager>.Instance.RemoveTournamentMission ();
		}

		// Skill points
		MonoSingleton<SkillManager>.Instance.AddSkillPoints (prizeSetting.skillPointRewardAmount + tournamentMissionSkillpointReward);
		MonoSingleton<StatisticsManager>.Instance.UpdateStatistic (StatisticsManager.AllTimeStatisticsType.AccumulatedSkillPointsCollected, prizeSetting.skillPointRewardAmount + tournamentMissionSkillpointReward);

		// Trophies
		bool isTierPromoted = MonoSingleton<TournamentManager> .Instance.AddTrophy (prizeSetting.trophyRewardAmount);

		// Join next
		MonoSingleton<TournamentManager>.Instance.ResetTournament ();
		HidePopUp (false);

		// Stays null without a promotion; the effect receives the callback either way.
		System.Action popUpOnComplete = null;
		if (isTierPromoted) {
			popUpOnComplete = () => {
				MonoSingleton<PopUpManager>.Instance.ShowPopUp(PopUpManager.PopUpType.TOURNAMENT_TIER_PROMOTION, false, false);
			};
		}
		// The skill point figure includes the mission's share, matching the amount added to
		// SkillManager and the statistic above.
		MonoSingleton<UIManager>.Instance.ShowReceiveTournamentRewardEffect (prizeSetting.gemRewardAmount, 50, rewardedCrystals, prizeSetting.skillPointRewardAmount + tournamentMissionSkillpointReward, prizeSetting.trophyRewardAmount, popUpOnComplete);
	}

	/// <summary>
	/// Join countdown. While joining is open, it counts down to the join end and enables the join
	/// button; otherwise it counts down to the join start with the button disabled. For example, an
	/// end 90 minutes ahead passes 5400 seconds to SecondsToHourMinutesString.
	/// </summary>
	void UpdateTournamentJoinEndTime () {
		double timeLeftToJoinTournament = 0;
		if (MonoSingleton<TournamentManager>.Instance.IsTournamentAvailableForJoin) {
			GameObjectExtensions.SetActiveWithCheck (joinEndTimeLabelObject, true);
			GameObjectExtensions.SetActiveWithCheck (joinStartTimeLabelObject, false);
			joinButton.IsEnabled = true;

			// DateTime.MaxValue means the time is unknown, so the server is queried and this tick
			// shows no countdown.
			if (MonoSingleton<TournamentManager>.Instance.TournamentJoinEndTime == DateTime.MaxValue) {
				// The time stays MaxValue until the manager fills it, so while the view is active
				// this request repeats on each tick for as long as it does.
				HandleRetrieveData ();
				return;
			}
			timeLeftToJoinTournament = (MonoSingleton<TournamentManager>.Instance.TournamentJoinEndTime - MonoSingleton<TimeManager>.Instance.ServerUtcTime).TotalSeconds;
		} else {
			GameObjectExtensions.SetActiveWithCheck (joinEndTimeLabelObject, false);
			GameObjectExtensions.SetActiveWithCheck (joinStartTimeLabelObject, true);
			joinButton.IsEnabled = false;

			if (MonoSingleton<TournamentManager>.Instance.TournamentJoinStartTime == DateTime.MaxValue) {
				HandleRetrieveData ();
				return;
			}
			timeLeftToJoinTournament = (MonoSingleton<TournamentManager>.Instance.TournamentJoinStartTime - MonoSingleton<TimeManager>.Instance.ServerUtcTime).TotalSeconds;
		}

		// Convert.ToSingle narrows the double seconds to float for the formatter.
		timeLeftToJoinText.SetText(DateTimeEx.SecondsToHourMinutesString(Convert.ToSingle(timeLeftToJoinTournament)), false);
	}

	/// <summary>
	/// Asks the manager for the join window times; the outcome arrives only through the callback
	/// below.
	/// </summary>
	void HandleRetrieveData() {
		MonoSingleton<TournamentManager>.Instance.CheckTimeLeftToJoinTournament( (result)=> {
			// On NO_INTERNET or FAILED this writes the connection error in place of the join
			// countdown. Only that path updates the UI; after a successful call the next tick counts down.
			if (result == TournamentManager.ServerResult.NO_INTERNET || result == TournamentManager.ServerResult.FAILED) {
				if (!hasShownOnceThisTime) {
					MonoSingleton<PopUpManager>.Instance.ShowPopUp (PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED, false, false);
					hasShownOnceThisTime = true;
				}
				timeLeftToJoinText.SetText(Language.Get("ui_popup_tournament_text_connectionerror"), true);
			}
		});
	}


	/// <summary>
	/// Three outcomes. With no connection, or without synced time and a player end time, it shows
	/// the connection error and "-". While the run is on and the player has not left, it counts
	/// down to the player's end. Otherwise it counts down to the tournament's end with the waiting
	/// caption, or shows the error when that end time is unknown.
	/// </summary>
	void UpdateTournamentEndTime() {
		if (!MonoSingleton<TournamentManager>.Instance.IsConnectionReachable) {
			timeUntilEndLabel.SetText(Language.Get("ui_popup_tournament_text_connectionerror"), true);
			timeUntilEndText.SetText("-", false);
		} else if (MonoSingleton<TimeManager>.Instance.IsServerTimeSync && MonoSingleton<TournamentManager>.Instance.HasValueForTournamentPlayerEndTime) {
			if (!MonoSingleton<TournamentManager>.Instance.HasPlayerTournamentEnded && MonoSingleton<TournamentManager>.Instance.CurrentPlayerStatus != TournamentManager.PlayerStatus.Left) {
				//its not end for player
				double timeUntilEnd = (MonoSingleton<TournamentManager> .Instance.TournamentPlayerEndTime - MonoSingleton<TimeManager>.Instance.ServerUtcTime).TotalSeconds;
				timeUntilEndLabel.SetText(Language.Get("ui_popup_tournament_text_endsin"), true);
				timeUntilEndText.SetText(DateTimeEx.SecondsToHourMinutesString(Convert.ToSingle(timeUntilEnd)), false);
			} else {
				//its already end for player
				if (MonoSingleton<TournamentManager>.Instance.HasValueForTournamentEndTime) {
					double timeUntilEnd = (MonoSingleton<TournamentManager> .Instance.TournamentEndTime - MonoSingleton<TimeManager>.Instance.ServerUtcTime).TotalSeconds;
					timeUntilEndLabel.SetText(Language.Get("ui_popup_tournament_text_waitingplayers"), true);
					timeUntilEndText.SetText(DateTimeEx.SecondsToHourMinutesString(Convert.ToSingle(timeUntilEnd)), false);
				} else {
					timeUntilEndLabel.SetText(Language.Get("ui_popup_tournament_text_connectionerror"), true);
					timeUntilEndText.SetText("-", false);
				}
			}
		} else {
			timeUntilEndLabel.SetText(Language.Get("ui_popup_tournament_text_connectionerror"), true);
			timeUntilEndText.SetText("-", false);
		}
	}

	/// <summary>
	/// Shows the updating caption when no ranking time exists or a retrieve is running. Otherwise
	/// it shows the age of the last ranking, measured in server time.
	/// </summary>
	void UpdateLastUpdatedTime () {
		if (MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.HasValue) {
			
			if (MonoSingleton<TournamentManager>.Instance.IsRetrieveInProgress) {
				lastUpdatedText.SetText(Language.Get("ui_popup_tournament_leaderboard_updating"), true);
				return;
			}
			
			double minuteSinceLastUpdate = (MonoSingleton<TimeManager>.Instance.ServerUtcTime - MonoSingleton<TournamentManager>.Instance.LastRankingUpdateTime.Value).TotalMinutes;

			string displayText;

			// Under 30 seconds shows the just-now text; under a minute shows "<" plus the
			// one-minute text. From one minute on, the minutes are floored, so 2.7 minutes shows
			// 2.
			if (minuteSinceLastUpdate < 0.5) {
				displayText = Language.Get("ui_popup_tournament_leaderboard_justnow");
			} else if (minuteSinceLastUpdate < 1) {
				displayText = string.Format("<{0}", string.Format(Language.Get("ui_textformat_minutesago"), 1));
			} else {
				displayText = string.Format(Language.Get("ui_textformat_minutesago"), Convert.ToInt32(Math.Floor(minuteSinceLastUpdate)));
			}

			lastUpdatedText.SetText(string.Format(Language.Get("ui_popup_tournament_textformat_lastupdated"), displayText), true);
		} else {
			lastUpdatedText.SetText(Language.Get("ui_popup_tournament_leaderboard_updating"), true);
		}

	}

	/// <summary>
	/// Each band runs from its rankLowerBound to one below the next band's bound, and the last band
	/// runs to the manager's defaultMaxPlayersPerRoom. For example, bounds {1, 2, 4, 11} give 1–1,
	/// 2–3, 4–10 and 11–max. Bands past the length of either row array are skipped for that array.
	/// </summary>
	void UpdatePrizeItems() {
		TournamentPrizeSettings[] prizeSettings = MonoSingleton<TournamentManager>.Instance.GetCurrentTierSettings().prizes;
		for (int i = 0; i < prizeSettings.Length; i++) {
			TournamentPrizeSettings ps = prizeSettings [i];
			int lowerBoundRank = ps.rankLowerBound;
			int higherBoundRank;
			if (prizeSettings.HasIndex (i + 1)) {
				higherBoundRank = prizeSettings [i + 1].rankLowerBound - 1;
			} else {
				higherBoundRank = MonoSingleton<TournamentManager>.Instance.defaultMaxPlayersPerRoom;
			}
			if (prizeItems.HasIndex (i)) {
				prizeItems [i].UpdateRankText (lowerBoundRank, higherBoundRank);
				prizeItems [i].UpdateTrophyText (ps.trophyRewardAmount);
				prizeItems [i].UpdateGemText (ps.gemRewardAmount);
				prizeItems [i].UpdateCrystalText (ps.crystalRewardAmount);
				prizeItems [i].UpdateSkillPointText (ps.skillPointRewardAmount);
			}
			if (joinPrizeItems.HasIndex (i)) {
				joinPrizeItems [i].UpdateRankText (lowerBoundRank, higherBoundRank);
				joinPrizeItems [i].UpdateTrophyText (ps.trophyRewardAmount);
				joinPrizeItems [i].UpdateGemText (ps.gemRewardAmount);
				joinPrizeItems [i].UpdateCrystalText (ps.crystalRewardAmount);
				joinPrizeItems [i].UpdateSkillPointText (ps.skillPointRewardAmount);
			}
		}
	}

	/// <summary>
	/// Writes the current tier's icon and name and the player's trophy count to every element of
	/// each array, so the arrays may differ in length.
	/// </summary>
	void UpdateTierInfo() {
		TournamentTierSettings tournamentTierSettings = MonoSingleton<TournamentManager>.Instance.GetCurrentTierSettings();
		int playerTrophies = MonoSingleton<TournamentManager>.Instance.PlayerTrophies;
		for (int i = 0; i < tierIcons.Length; i++) {
			tierIcons [i].SetSprite (tournamentTierSettings.tierIcon);
		}
		for (int i = 0; i < tierNameTexts.Length; i++) {
			tierNameTexts [i].SetText (tournamentTierSettings.TierName, true);
		}

		for (int i = 0; i < trophiesTexts.Length; i++) {
			trophiesTexts [i].SetText (playerTrophies.ToString (), true);
		}
	}

	/// <summary>
	/// Only records the state; base.SendToBack is not called here.
	/// </summary>
	public override void SendToBack ()
	{
		currentState = State.SentToBack;
	}

	/// <summary>
	/// Returning from SentToBack reopens the state and refreshes tier info and prize rows from the
	/// current tier settings. From any other state the call does nothing.
	/// </summary>
	public override void BringToFront ()
	{
		if (currentState == State.SentToBack) {
			currentState = State.Opened;
			UpdateTierInfo ();
			UpdatePrizeItems ();
		}
	}


}
