///--------
/// File: Assets/Scripts/GUI/GUI_StartRace.cs
/// Summary: Start race page with availability to connect to facebook.
/// 
using UnityEngine;

public class GUI_StartRace : GUI_Base {

#region Handler
	/// <summary>
	/// Each event is raised by its button handler below, after the analytics event, and only when
	/// it has at least one subscriber; an unhandled click does nothing more.
	/// </summary>
	public event ButtonHandler evtBtnBackClicked;
	public event ButtonHandler evtBtnPlayClicked;	
	public event ButtonHandler evtBtnFacebookConnectClicked;
#endregion
	/// <summary>
	/// Track images, matched to the selected track by a texture name equal to its sTrackId.
	/// </summary>
	public Texture2D[] tTxtTracks;
	public UITexture textureTrack;
	public UILabel lblTrackName;

	public GameObject goFacebookBtn;
	
#region Inherited Methods
	protected override void GuiShown() {
		base.GuiShown();
		EventGA("GUIShown");
		SetupGui();
	}

	private void SetupGui()
	{
		// The connect button is refreshed on each show because the status event is only listened
		// to while this page is enabled, so it may have fired while the page was off.
		FacebookStatusChanged (LANROREX_StaticData.GetFacebookStatus());
		lblTrackName.text = "// " + Language.Get(LANROREX_StaticData.GetCurSelectectedTrack().sTrackId);
		UpdateTrackIcon ();
	}
#endregion	

	/// <summary>
	/// Takes the first texture whose name equals the track id; with no match the previous image
	/// stays.
	/// </summary>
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

	public void FacebookConnectClicked()
	{
		
		EventGA("ButtonFBConnect");
		if (evtBtnFacebookConnectClicked != null)
			evtBtnFacebookConnectClicked(this);
	}
	
	public void BtnPlayClicked()
	{
		EventGA("ButtonPlay");
		if (evtBtnPlayClicked != null)
			evtBtnPlayClicked(this);
	}
#endregion

#region Event Handling
	private void FacebookStatusChanged(bool _bStatus)
	{
		// The connect button is visible only while not connected; SetActive is called only when
		// the visible state differs.
		if (goFacebookBtn.activeInHierarchy != !_bStatus)
			goFacebookBtn.SetActive(!_bStatus);
	}
#endregion

#region Event Receiver
	private void OnEnable()
	{
		LANROREX_StaticData.evtFacebookStatusChanged += FacebookStatusChanged;
	}

	private void OnDisable()
	{
		LANROREX_StaticData.evtFacebookStatusChanged -= FacebookStatusChanged;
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
