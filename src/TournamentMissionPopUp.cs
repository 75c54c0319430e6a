/*
 * Fills a tournament mission pop-up, before it shows, with the mission's progress bar, its
 * description containing the target, a current-over-target line and its skill point reward.
 */
using UnityEngine;

public class TournamentMissionPopUp : PopUp
{
    protected override void PrepareBeforeShowPopUp()
    {
        base.PrepareBeforeShowPopUp();
        // Requires an existing tournament mission: its description with the target, its progress
        // and its skill point reward.
        MissionManager.Mission tournamentMission = MissionManager.Instance.TournamentMission;
        TournamentMissionData tournamentMissionData = (TournamentMissionData)tournamentMission.Data;
        missionProgressBar.Value = MissionManager.Instance.TournamentMission.ProgressRatio;
        // Here the description takes the target alone, such as 10, while the progress line shows
        // "3 / 10".
        missionDescriptionText.SetText(string.Format(tournamentMissionData.descriptionKey.GetText(), tournamentMission.Target));
        missionProgressText.SetText(string.Format("{0} / {1}", tournamentMission.CurrentProgress, tournamentMission.Target));
        // If several skill point rewards exist, the last one's amount is shown; with none the text
        // is left unchanged.
        for (int i = 0; i < tournamentMission.Rewards.Length; i++)
        {
            if (tournamentMission.Rewards[i].type == RewardItemData.RewardType.SkillPoint)
            {
                missionRewardAmountText.SetText(tournamentMission.Rewards[i].GetRewardAmount().ToString());
            }
        }
    }

    public tk2dTextMesh missionDescriptionText;
    public tk2dUIProgressBar missionProgressBar;
    public tk2dTextMesh missionProgressText;
    public tk2dTextMesh missionRewardAmountText;
}
