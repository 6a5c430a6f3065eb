///--------
/// File: Assets/Scripts/GUI/GUI_TrainingEnd.cs
/// Summary: Training end menu with all the player in game info and possibility to share !
using UnityEngine;

public class GUI_TrainingEnd : GUI_Base {

#region Handler
	/// <summary>
	/// Each event is raised by its button handler below, after the analytics event, and only when
	/// it has a subscriber.
	/// </summary>
	public event ButtonHandler evtBtnRaceClicked;	
	public event ButtonHandler evtBtnShareClicked;
	public event ButtonHandler evtBtnTryAgainClicked;
	public event ButtonHandler evtBtnEndClicked;
#endregion

	public UILabel lblCurTime;
	public UILabel lblBestLap;
	public UILabel[] tLblLaps;

#region Inherited Methods
	/// <summary>
	/// Fills the results from the current in-game info: the total time, one label per lap, and the
	/// fastest of those laps.
	/// </summary>
	protected override void GuiShown() {
		base.GuiShown();
		EventGA("GUIShown");
		StaticDataCollection.PlayerInGameInfo playerInfo = LANROREX_StaticData.GetCurPlayerInGameInfo();
		lblCurTime.text = LANROREX_StaticFunctions.SecondsToFormatedString(playerInfo.fCurTime);
		// lTimeLaps must hold at least as many entries as tLblLaps has labels, since the seed and
		// the loop both index it directly.
		float fBestLap = playerInfo.lTimeLaps[0];
		// set tous les LabelLaps correspondant à leur laps en cours
		for (int i = 0; i < tLblLaps.Length; i++) {
			tLblLaps[i].text = LANROREX_StaticFunctions.SecondsToFormatedString(playerInfo.lTimeLaps[i]);
			// Only laps that have a label count toward the best lap; with laps 15.1, 14.9999 and
			// 16.0 and three labels, the best lap shown is 14.9999.
			if (playerInfo.lTimeLaps[i] < fBestLap)
				fBestLap = playerInfo.lTimeLaps[i];
		}
		lblBestLap.text = LANROREX_StaticFunctions.SecondsToFormatedString(fBestLap);
	}
#endregion	

#region GUI Listener
	public void BtnShareClicked()
	{
		EventGA("ButtonShare");
		if (evtBtnShareClicked != null)
			evtBtnShareClicked(this);
	}
	
	public void BtnTryAgainClicked()
	{
		EventGA("ButtonTryAgain");
		if (evtBtnTryAgainClicked != null)
			evtBtnTryAgainClicked(this);
	}
	
	public void BtnRaceClicked()
	{
		EventGA("ButtonRace");
		if (evtBtnRaceClicked != null)
			evtBtnRaceClicked(this);
	}
		
	public void BtnEndClicked()
	{
		EventGA("ButtonEnd");
		if (evtBtnEndClicked != null)
			evtBtnEndClicked(this);
	}
#endregion
}
