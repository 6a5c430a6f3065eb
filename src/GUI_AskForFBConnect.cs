using UnityEngine;

/// <summary>
/// Gère l'interface du login.
/// </summary>
public class GUI_AskForFBConnect : GUI_Base 
{
	#region Public Methods

	/// <summary>
	/// Appeler quand le joueur appuie sur le boutton fermer.
	/// </summary>
	public void BtnBackClicked()
	{
        // Marks that the screen is closing through the back action, so the screen below gets its
        // buttons back once the hide tween ends.
        bCloseByBack = true;
		EventGA( "ButtonBack" );
		if( evtBtnBackClicked != null )
		{
			evtBtnBackClicked( this );
		}
	}
	
	/// <summary>
	/// Appeler quand le joueur clique sur le bouton de connection.
	/// </summary>
	public void BtnFBConnectClicked()
	{
		EventGA( "ButtonFacebookConnect" );
		if( evtBtnFbConnectClicked != null )
		{
			evtBtnFbConnectClicked( this );
		}
	}
	
    /// <summary>
    /// Unlike the base, this blocks the screen underneath while the prompt slides in, so both
    /// screens never take input at once.
    /// </summary>
    public override void ShowGUITween(GUI_Base _scrptPreviousGUI, int _iOffSet)
    {
        base.ShowGUITween(_scrptPreviousGUI, _iOffSet);
        // These buttons are turned back on only when the prompt is closed with back; the connect
        // path leaves restoring them to its listener.
        _scrptPreviousGUI.DisableButtons();
    }

    protected override void TweenHidenFinished()
    {
        base.TweenHidenFinished();
        // scrptPreviousGUI is the screen given to ShowGUITween; it must still exist here or this
        // throws.
        if( bCloseByBack )
            scrptPreviousGUI.EnableButtons();
    }
    #endregion

	#region Events

	/// <summary>
	/// Event apellé si l'utilisateur clique sur le boutton fermer.
	/// </summary>
	public event ButtonHandler evtBtnBackClicked;
	
	/// <summary>
	/// Event appelé si l'utilisateur clique sur le boutton de connection.
	/// </summary>
	public event ButtonHandler evtBtnFbConnectClicked;
	#endregion

    #region Private Method

    private bool bCloseByBack = false;
    #endregion

    #region Monobehaviour Methods

    private void Update()
    {
        // detect Android Back Key
        if (!bBlockedButton && Input.GetKeyDown(KeyCode.Escape))
        {
            BtnBackClicked();
        }
    }
	#endregion

	#region Inherited Methods
	
	/// <summary>
	/// Méthode appellé quand l'écran est affiché.
	/// Pour track les events si ont en a besoin.
	/// </summary>
	protected override void GuiShown()
	{
		base.GuiShown();
		EventGA( "GUIShown" );
        // Reset on every show so a back close from an earlier showing does not unblock the screen
        // below after a later connect.
        bCloseByBack = false;
	}

	#endregion
}
