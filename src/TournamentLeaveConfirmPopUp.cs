/// <summary>
/// On confirmation, leaves the tournament and hides both the tournament pop-up and this one.
/// </summary>
public class TournamentLeaveConfirmPopUp : OptionPopUp 
{
	protected override void YesButtonClickHandler()
	{
		base.YesButtonClickHandler();

		TournamentManager.Instance.LeaveTournament();
		PopUpManager.Instance.HidePopUp(PopUpManager.PopUpType.TOURNAMENT);
		HidePopUp();
	}
}
