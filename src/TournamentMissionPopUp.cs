using UnityEngine;

public class TournamentMissionPopUp : PopUp
{
    protected override void PrepareBeforeShowPopUp()
    {
        base.PrepareBeforeShowPopUp();
        // Requires an existing tournament mission. Only the progress bar is refreshed here.
        missionProgressBar.Value = MissionManager.Instance.TournamentMission.ProgressRatio;
    }

    public tk2dTextMesh missionDescriptionText;
    public tk2dUIProgressBar missionProgressBar;
    public tk2dTextMesh missionProgressText;
    public tk2dTextMesh missionRewardAmountText;
}
