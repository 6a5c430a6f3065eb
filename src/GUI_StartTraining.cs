/*
 * Training start page: on each show it sends an analytics event, writes the localized name of the
 * selected track after a "// " prefix and shows the first image in tTxtTracks whose texture name
 * equals that track's id. Back and Play clicks, and the Escape key as Back unless buttons are
 * blocked, send their own analytics event and then raise the matching event for any subscriber.
 */
using UnityEngine;

public class GUI_StartTraining : GUI_Base {
#region Handler
	public event ButtonHandler evtBtnBackClicked;
	public event ButtonHandler evtBtnPlayClicked;
#endregion

	public Texture2D[] tTxtTracks;
	public UITexture textureTrack;
	public UILabel lblTrackName;

#region Inherited Methods
	protected override void GuiShown() {
		base.GuiShown();
		EventGA("GUIShown");
		SetupGui();
	}

	private void SetupGui()
	{
		lblTrackName.text = "// " + Language.Get(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		UpdateTrackIcon ();
	}
#endregion	

	private void UpdateTrackIcon()
	{
		StaticDataCollection.Track trackData = LANROREX_StaticData.GetCurSelectectedTrack ();
		foreach (Texture2D txt in tTxtTracks) {
			if (txt.name == trackData.sTrackId) {
				textureTrack.mainTexture = txt;
				break;
			}
		}
	}

#region GUI Listener
	public void BtnBackClicked()
	{
		EventGA("ButtonBack");
		if (evtBtnBackClicked != null)
			evtBtnBackClicked(this);
	}
	
	public void BtnPlayClicked()
	{
		EventGA("ButtonPlay");
		if (evtBtnPlayClicked != null)
			evtBtnPlayClicked(this);
	}

#endregion

#region update
	// Update is called once per frame
	void Update () {
		if (!bBlockedButton && Input.GetKeyDown(KeyCode.Escape)) {
			BtnBackClicked();
		}
	}
#endregion
}
