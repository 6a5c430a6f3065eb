using UnityEngine;
using System.Collections;

/// <summary>
/// Base for menu screens: slides in and out horizontally by one screen width, blocks its colliders
/// while moving and keeps a link to the screen to go back to.
/// </summary>
public class GUI_Base : MonoBehaviour
{
	#region Public Members

	/// <summary>
	/// Référence du menu parent.
	/// </summary>
	[HideInInspector]
	public LANROREX_BaseMenu scrptMenuParent;

	/// <summary>
	/// Tween du GUI.
	/// </summary>
	public	UITweener[]		tTweens;

	/// <summary>
	/// Panel du GUI.
	/// </summary>
	public UIPanel		scrptPanel;

	/// <summary>
	/// Le GUI précédent. ( utilisé pour faire les effets de transition )
	/// </summary>
	[HideInInspector]
	public GUI_Base		scrptPreviousGUI;

	#endregion



	#region Private Members
	
	/// <summary>
	/// notifie si l'objet a déjà été awake
	/// </summary>
	protected bool bIsAwaken;

	protected TweenPosition	scrptTween;
	
	protected Vector3 vGUIOffSetFOrTween;
	protected UIRoot scrptRoot;

	protected GUI_Waiter scrptGUIWaiter;
	/// <summary>
	/// Référence de la camera.
	/// </summary>
	protected Camera 	curCam;

	/// <summary>
	/// Check si il y des bouttons bloqués.
	/// </summary>
	protected bool		bBlockedButton;

	/// <summary>
	/// Definit si les widgets respecte ou non l'état du panel.
	/// </summary>
	public bool			bWidgetAreStatics;

	/// <summary>
	/// Ref sur le script joueur sons.
	/// </summary>
	protected TWEAK_Sound scrptSoundPlayer;
	#endregion

    public AnimationCurve aniCurve;
    public AnimationCurve aniCurveHide;

	#region MonoBehaviour Methods

	/// <summary>
	/// On met siAwaken a true
	/// </summary>
	protected virtual void Awake()
	{
		bIsAwaken = true;
	}
	#endregion

	#region Public Methods

	/// <summary>
	/// Set la ref vers le GUIWaiter.
	/// </summary>
	/// <param name="_scrptGUIWaiter"></param>
	public virtual void SetGUIWaiter( GUI_Waiter _scrptGUIWaiter )
	{
		scrptGUIWaiter = _scrptGUIWaiter;
	}

	/// <summary>
	/// Envoie un event de tracking préfixé par le nom du GUI.
	/// </summary>
	/// <param name="_sText">_s text.</param>
	protected void EventGA( string _sText )
	{
		LANROREX_StaticData.MenuEventGA( transform.name + "_" + _sText );
	}

	/// <summary>
	/// Met à jour la position de départ des tweens.
	/// </summary>
	/// <param name="_tTweener">_t tweener.</param>
	/// <param name="_vStartPosition">_v start position.</param>
	protected void UpdateTweenerStartPosition( UITweener[] _tTweener, Vector3 _vStartPosition )
	{
		foreach( TweenPosition scrptTweenPos in _tTweener )
		{
			scrptTweenPos.from.x = _vStartPosition.x;
			scrptTweenPos.transform.localPosition = scrptTweenPos.from;
		}
	}

	/// <summary>
	/// Met à jour la position de départ du tween.
	/// </summary>
	/// <param name="_tTweener">_t tweener.</param>
	/// <param name="_vStartPosition">_v start position.</param>
	protected void UpdateTweenerStartPosition( TweenPosition _tTweener, Vector3 _vStartPosition )
	{
		_tTweener.from.x = _vStartPosition.x;
		_tTweener.transform.localPosition = _tTweener.from;
	}

	/// <summary>
	/// Lance l'affichage de l'attente.
	/// </summary>
	/// <param name="_bWait">If set to <c>true</c> _b wait.</param>
	protected void Wait( bool _bWait )
	{
		if( _bWait )
		{
			scrptGUIWaiter.ShowGUI( this );
		}
		else
		{
			scrptGUIWaiter.HideGUI();
		}
	}

	/// <summary>
	/// Lance l'affichage de l'attente.
	/// </summary>
	/// <param name="_bWait">If set to <c>true</c> _b wait.</param>
	/// <param name="_fTimeOut">_f time out.</param>
	protected void Wait( bool _bWait, float _fTimeOut )
	{
		if( _bWait )
		{
			scrptGUIWaiter.ShowGUI( this, _fTimeOut );
		}
		else
		{
			scrptGUIWaiter.HideGUI();
		}
	}

	/// <summary>
	/// Initializes the GUI by setting the camera parent ... And switch attribution.
	/// </summary>
	/// <param name="_camCamera">_cam camera.</param>
	/// <param name="_bIsNotActive">If set to <c>true</c> _b is not active.</param>
	/// <param name="_iOffSet">_i off set.</param>
	public virtual void InitGUI( Camera _camCamera, bool _bIsNotActive, int _iOffSet, UIRoot _scrptRoot, LANROREX_BaseMenu _scrptMenuParent )
	{
		scrptRoot = _scrptRoot;
		// NGUI sizes the UI by activeHeight, so the pixel width is scaled into UI units. Example:
		// activeHeight 720 on a 1920 x 1080 screen gives a scale of 0.667 and an offset of 1280.
		float fScale = scrptRoot.activeHeight / ( Screen.height * 1f );
		vGUIOffSetFOrTween = new Vector3( Screen.width * fScale, 0, 0 );
		transform.parent = _camCamera.transform;
		transform.localScale = new Vector3( 1f, 1f, 1f );
		// An offset of 1 puts the screen one width to the right, -1 to the left and 0 on screen.
		transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
		curCam = _camCamera;
		SetCameraForUI( _camCamera );

		if( _bIsNotActive )
		{
			// Deactivation is put off 0.2 s instead of done now, so the object stays live for the
			// first frames after setup.
			StartCoroutine( DelayedDesactive() );
		}

		scrptMenuParent = _scrptMenuParent;
	}

	/// <summary>
	/// Initializes the GUI by setting the camera parent ... And switch attribution.
	/// </summary>
	/// <param name="_camCamera">_cam camera.</param>
	/// <param name="_bIsNotActive">If set to <c>true</c> _b is not active.</param>
	/// <param name="_iOffSet">_i off set.</param>
	public virtual void InitGUI( Camera _camCamera, bool _bIsNotActive, int _iOffSet, UIRoot _scrptRoot, TWEAK_Sound _scrptSoundPlayer, LANROREX_BaseMenu _scrptMenuParent )
	{
		scrptSoundPlayer = _scrptSoundPlayer;
		InitGUI( _camCamera, _bIsNotActive, _iOffSet, _scrptRoot, _scrptMenuParent );
	}

	public void RecomputeOffSet()
	{
		// Computed again before each tween so a change of resolution or orientation since InitGUI
		// still moves the screen exactly off screen.
		float fScale = scrptRoot.activeHeight / ( Screen.height * 1f );
		vGUIOffSetFOrTween = new Vector3( Screen.width * fScale, 0, 0 );
	}
	
	/// <summary>
	/// Appellé lorsque l'objet est affiché.
	/// </summary>
	protected virtual void GuiShown()
	{
		// Every show starts with input blocked; the buttons come back in TweenShowFinished, or by
		// an explicit EnableButtons when shown without a tween.
		DisableButtons();
	}

	/// <summary>
	/// Appellé lorsque l'objet est caché.
	/// </summary>
	protected virtual  void  GuiHidden()
	{

	}

	private IEnumerator DelayedDesactive()
	{
		yield return new WaitForSeconds( 0.2f );
		NGUITools.SetActive( gameObject, false );
	}

	/// <summary>
	/// Creates the GUI by comparing _scrptInstantiated with NULL to know if we already have a gui that we can ouse or if
	/// we need to create a new one ... The gui returned will be the one passed in parameter not the prefab itself !!
	/// </summary>
	/// <returns>The GUI.</returns>
	/// <param name="_scrptInstantiated">Prefab instantiated check if null ...</param>
	public GUI_Base CreateGUI( GUI_Base _scrptInstantiated )
	{
		GUI_Base scrptGuiToReturn;
		if( _scrptInstantiated == null )
		{
			// Only a null argument creates a new copy of this prefab; otherwise the given instance
			// is reused and returned.
			scrptGuiToReturn = ( Instantiate( this.gameObject) as GameObject ).GetComponent< GUI_Base >();
		}
		else
		{
			scrptGuiToReturn = _scrptInstantiated;
		}
		
		// Setting the name drops the "(Clone)" suffix, which keeps the EventGA tracking names
		// stable.
		scrptGuiToReturn.gameObject.name = this.name;
		return scrptGuiToReturn;
	}

	/// <summary>
	/// Assign the camera to all uianchor inside the gui.
	/// </summary>
	/// <param name="_camCamera">_cam camera.</param>
	public void SetCameraForUI( Camera _camCamera )
	{
		UIAnchor[] tAnchors = gameObject.GetComponentsInChildren< UIAnchor >( true );
		
		foreach( UIAnchor ancAnchor in tAnchors )
		{
			ancAnchor.uiCamera = _camCamera;
		}
	}
	
	/// <summary>
	/// Active ou désactive tous les boutons enfants de GameObject
	/// </summary>
	protected void DeActivateAllButtons( bool _b)
	{
		// Hidden buttons are included, so a later call with true shows them again.
		UIButton[] tBoutons = gameObject.GetComponentsInChildren< UIButton >( true );
		
		foreach( UIButton scrptButton in tBoutons )
		{
			NGUITools.SetActive( scrptButton.gameObject, _b);
		}
	}
	
	/// <summary>
	/// Désactive tous les boutons dans le GUI
	/// </summary>
	public virtual void DisableButtons()
	{
		// bBlockedButton is also read by the back key checks in subclasses, so blocking colliders
		// blocks Escape as well.
		bBlockedButton = true;
		// Inactive children are skipped, so a collider turned on later is not blocked by this
		// call.
		Collider[] tColliders = gameObject.GetComponentsInChildren< Collider >();
		foreach( Collider scrptCol in tColliders )
		{
			scrptCol.enabled = false;
		}
	}
	
	/// <summary>
	/// Réactive tous les boutons dans le GUI.
	/// </summary>
	public virtual void EnableButtons()
	{
		bBlockedButton = false;
		Collider[] tColliders = gameObject.GetComponentsInChildren< Collider >();
		foreach( Collider scrptCol in tColliders )
		{
			scrptCol.enabled = true;
		}
	}
	
	/// <summary>
	/// Affiche le GUI précédent et cache le GUI actuel.
	/// </summary>
	protected void ShowPreviousGUI()
	{
		scrptPreviousGUI.ShowGUI( this );
		HideGUI();
	}

	/// <summary>
	/// Offsets the GUI for tween in.
	/// </summary>
	public void OffSetGUIForTweenIn()
	{
		RecomputeOffSet();
		transform.localPosition = vGUIOffSetFOrTween;
	}

	/// <summary>
	/// Uniformiser le sens du tween quand on arrive sur le jeu
	/// 
	/// </summary>
	public void OffSetGUIForTweenInLeft()
	{
		RecomputeOffSet();
		transform.localPosition = - vGUIOffSetFOrTween;
	}
	
	/// <summary>
	/// Cache le GUI actuel avec un Tween.
	/// </summary>
	public virtual void HideGUITweenToRight()
	{
		RecomputeOffSet();
		DisableButtons();
		// Widgets are set static during the slide-out so NGUI does not rebuild them on every
		// frame.
		scrptPanel.widgetsAreStatic = true;
		GuiHidden();
		// Starts at the current position, so a hide that begins mid slide-in carries on smoothly
		// from where the screen is.
		SetupTween( scrptTween, transform.localPosition, vGUIOffSetFOrTween, TweenHideFinished, 0f, true );
	}
	
	/// <summary>
	/// Hides the GUI with a tween to the right.
	/// </summary>
	/// <param name="_fDelay">How many second to wait before the gui disapear.</param>
	public void HideGUITweenToRight( float _fDelay )
	{
		RecomputeOffSet();

		DisableButtons();
		scrptPanel.widgetsAreStatic = true;
		GuiHidden();
		
		SetupTween( scrptTween, transform.localPosition, vGUIOffSetFOrTween, TweenHideFinished, _fDelay, true );
	}

	/// <summary>
	/// Cache le GUI actuel avec un tween.
	/// </summary>
	public void HideGUITweenToLeft()
	{
		RecomputeOffSet();
		DisableButtons();
		scrptPanel.widgetsAreStatic = true;
		GuiHidden();

		SetupTween( scrptTween, transform.localPosition, -vGUIOffSetFOrTween, TweenHideFinished, 0f, true );
	}

	/// <summary>
	/// Cache le GUI actuel avec un tween et un delay.
	/// </summary>
	public void HideGUITweenToLeft( float _fDelay )
	{
		RecomputeOffSet();
		DisableButtons();
		scrptPanel.widgetsAreStatic = true;
		GuiHidden();
		
		SetupTween( scrptTween, transform.localPosition, -vGUIOffSetFOrTween, TweenHideFinished, _fDelay, true );
	}

	/// <summary>
	/// Attend le timer avant de tween.
	/// </summary>
	/// <returns>The hide GU.</returns>
	/// <param name="_vDst">What to give to the tween for it's distination.</param>
	private IEnumerator DelayedHideGUITween( Vector3 _vDst )
	{
		yield return new WaitForSeconds( 0.1f );
		
		GuiHidden();
		SetupTween( scrptTween, transform.localPosition, _vDst, TweenHideFinished, 0f, true );
	}

	/// <summary>
	/// Affiche le GUI actuel avec un tween.
	/// </summary>
	/// <param name="scrptPreviousGUI">The previous GUI to be able to go back.</param>
	/// <param name="_iOffSet">_i off set to decide from wish side we gone adpear from.</param>
	public virtual void ShowGUITween( GUI_Base _scrptPreviousGUI, int _iOffSet)
	{
		RecomputeOffSet();
		// Sets the start position before activating, so the screen never shows for a frame at its
		// old place.
		transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
		NGUITools.SetActive( gameObject, true );
		GuiShown();
		// Set to false and then at once to bWidgetAreStatics; only the second value remains.
		scrptPanel.widgetsAreStatic = false;
		scrptPreviousGUI = _scrptPreviousGUI;
		
		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		
		SetupTween( scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0f, false );

		if( scrptSoundPlayer != null ) { scrptSoundPlayer.PlaySoundMenu("WindowTween",0.1f); }
	}
	
	/// <summary>
	/// Affiche le GUI actuel avec un tween.
	/// </summary>
	/// <param name="_iOffSet">_i off set to decide from wish side we gone adpear from.</param>
	public virtual void ShowGUITween( int _iOffSet)
	{
		RecomputeOffSet();
		transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
		NGUITools.SetActive( gameObject, true );
		GuiShown();
		scrptPanel.widgetsAreStatic = false;
		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		SetupTween( scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0f, false );
		
		if( scrptSoundPlayer != null ) { scrptSoundPlayer.PlaySoundMenu("WindowTween",0.1f); }
	}

	/// <summary>
	/// Affiche le GUI actuel avec un tween.
	/// </summary>
	/// <param name="scrptPreviousGUI">The previous GUI to be able to go back.</param>
	/// <param name="_iOffSet">_i off set to decide from wish side we gone adpear from.</param>
	/// <param name="_fDelay">_f delay to show the tween and the object.</param>
	public virtual void ShowGUITween( GUI_Base _scrptPreviousGUI, int _iOffSet, float _fDelay )
	{
		RecomputeOffSet();
		transform.localPosition = vGUIOffSetFOrTween * _iOffSet;
		NGUITools.SetActive( gameObject, true );
		GuiShown();
		scrptPanel.widgetsAreStatic = false;
		scrptPreviousGUI = _scrptPreviousGUI;

		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		
		SetupTween( scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, _fDelay, false );
		
		if( scrptSoundPlayer != null ) { scrptSoundPlayer.PlaySoundMenu("WindowTween",0.1f); }
	}
	
	/// <summary>
	/// Affiche le GUI actuel avec un tween.
	/// </summary>
	public virtual void ShowGUITween(  GUI_Base _scrptPreviousGUI )
	{
		// This overload keeps the current position and does not apply an offset; place the screen
		// first, for example with OffSetGUIForTweenIn.
		RecomputeOffSet();
		NGUITools.SetActive( gameObject, true );
		GuiShown();
		scrptPanel.widgetsAreStatic = false;
		scrptPreviousGUI = _scrptPreviousGUI;
		
		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		
		SetupTween( scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0f, false );
		
		if( scrptSoundPlayer != null ) { scrptSoundPlayer.PlaySoundMenu("WindowTween",0.1f); }
	}

	public virtual void SetWidgetStatic( bool _bStatic )
	{
		scrptPanel.widgetsAreStatic = _bStatic;
	}


	/// <summary>
	/// Attend le timer avant de tween.
	/// </summary>
	/// <returns>The show GU.</returns>
	private IEnumerator DelayedShowGUITween()
	{
		yield return new WaitForSeconds( 0.1f );
		
		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		
		SetupTween( scrptTween, transform.localPosition, Vector3.zero, TweenShowFinished, 0f, false );
	}
	
	/// <summary>
	/// Configure le tween pour le tween position.
	/// </summary>
	/// <param name="_Tween">_ tween.</param>
	/// <param name="_vFrom">_v from.</param>
	/// <param name="_vTo">_v to.</param>
	/// <param name="_onFinished">_on finished.</param>
	/// <param name="_fDelay">_f delay.</param>
	/// <param name="_bHide">_b hide.</param>
	private void SetupTween( TweenPosition _Tween, Vector3 _vFrom, Vector3 _vTo, EventDelegate.Callback _onFinished, float _fDelay, bool _bHide )
	{
		if( _Tween == null )
		{
			// A TweenPosition is added the first time and kept in scrptTween, so every later slide
			// reuses the same component.
			_Tween = gameObject.AddComponent< TweenPosition >();

			scrptTween = _Tween;
		}
		
		_Tween.delay = _fDelay;
		
		_Tween.from = _vFrom;
		_Tween.to = _vTo;
		
		// Every slide lasts 0.75 s after the delay, ignoring time scale, so menus still move while
		// the game is paused at time scale 0.
		_Tween.duration = 0.75f;
		
		_Tween.ignoreTimeScale = true;

        if (!_bHide)
        {
            _Tween.animationCurve = aniCurve;
        }
        else
        {
            _Tween.animationCurve = aniCurveHide;
        }

        // Set replaces the old callback rather than adding to it, so a show started during a hide
        // does not also run the hide callback at its end.
        EventDelegate.Set(_Tween.onFinished, _onFinished);

		// Rewinds the tween so a second use plays from the new from value instead of staying
		// finished.
		_Tween.ResetToBeginning();
		
		_Tween.enabled = true;
	}
	
	/// <summary>
	/// Appellé quand le tween est fini.
	/// </summary>
	protected virtual void TweenShownFinished() {  }

	/// <summary>
	/// Appellé quand le tween est fini. ( hide ).
	/// </summary>
	protected virtual void TweenHidenFinished() {  }
	
	/// <summary>
	/// Tween la position finishied.
	/// </summary>
	private void TweenShowFinished()
	{
		EnableButtons();
		// The screen's own child tweens are replayed only once the screen has arrived.
		for( int i = 0; i < tTweens.Length; i++ )
		{
			tTweens[i].enabled = true;
			tTweens[i].ResetToBeginning();
		}

        TweenShownFinished();
	}
	
	/// <summary>
	/// Appellé quand le tween de la position est fini.
	/// </summary>
	private void TweenHideFinished()
	{
        // HideGUI runs before the subclass hook, so at TweenHidenFinished the object is already
        // inactive.
        HideGUI();
        TweenHidenFinished();
	}
	
	/// <summary>
	/// Affiche le GUI actuel.
	/// </summary>
	/// <param name="scrptPreviousGUI">The previous GUI to be able to go back.</param>
	public virtual void ShowGUI(  GUI_Base _scrptPreviousGUI )
	{
		GuiShown();
		scrptPanel.widgetsAreStatic = bWidgetAreStatics;
		transform.localPosition = Vector3.zero;
		scrptPreviousGUI = _scrptPreviousGUI;
		// Shows at once with no tween, so the buttons stay blocked by GuiShown until someone calls
		// EnableButtons.
		NGUITools.SetActive( gameObject, true );
	}

	/// <summary>
	/// Affiche le GUI actuel.
	/// </summary>
	/// <param name="scrptPreviousGUI">The previous GUI to be able to go back.</param>
	public virtual void ShowGUI(  GUI_Base _scrptPreviousGUI, bool _bPanelStatic )
	{
		GuiShown();
		scrptPanel.widgetsAreStatic = _bPanelStatic;
		transform.localPosition = Vector3.zero;
		scrptPreviousGUI = _scrptPreviousGUI;
		NGUITools.SetActive( gameObject, true );
	}

	
	/// <summary>
	/// Cache le GUI actuel.
	/// </summary>
	public virtual void HideGUI()
	{
		NGUITools.SetActive( gameObject, false );
		GuiHidden();
	}
	
	/// <summary>
	/// Detruit le gui actuel.
	/// </summary>
	public void DestroyGui()
	{
		Destroy( gameObject );
	}
	
	/// <summary>
	/// Définit le GUI précédent.
	/// </summary>
	/// <param name="PreviousGUI"></param>
	public void SetPreviousGUI(GUI_Base _scrptPreviousGUI )
	{
		scrptPreviousGUI = _scrptPreviousGUI;
	}
	#endregion
}
