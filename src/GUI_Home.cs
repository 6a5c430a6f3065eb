using UnityEngine;

/// <summary>
/// Home ui manager
/// </summary>
public class GUI_Home : GUI_Base 
{
	#region Events

	/// <summary>
	/// Event called when player click the difficulty button.
	/// </summary>
	public event ButtonHandler evtBtnDifficultyClicked;

	/// <summary>
	/// Event call when the player click on the training button.
	/// </summary>
	public event ButtonHandler evtBtnTrainingClicked;

	/// <summary>
	/// Event call when the player click on the play button.
	/// </summary>
	public event ButtonHandler evtBtnRaceClicked;

	/// <summary>
	/// Event call when the player click on the ranking button.
	/// </summary>
	public event ButtonHandler evtBtnRankingClicked;

	/// <summary>
	/// Event call when the player click on the facebook button.
	/// </summary>
	public event ButtonHandler evtBtnFacebookConnectClicked;
	#endregion

	#region Public Members

	/// <summary>
	/// Liste de toutes les textures des dispos.
	/// </summary>
	public Texture2D[] tTxtTracks;

	/// <summary>
	/// Ref du sprite Icon.
	/// </summary>
	public UITexture textureTrack;

	/// <summary>
	/// ref du label du track name.
	/// </summary>
	public UILabel lblTrackName;

	/// <summary>
	/// Ref du label du best lap.
	/// </summary>
	public UILabel lblBestLap;

	/// <summary>
	/// Ref du label du best race.
	/// </summary>
	public UILabel lblBestRace;

	/// <summary>
	/// Ref du label du ranking.
	/// </summary>
	public UILabel lblRank;

	/// <summary>
	/// Ref du label de l'exposant du ranking.
	/// </summary>
	public UILabel lblSt;

	/// <summary>
	/// Ref du sprite de fond du rank.
	/// </summary>
	public UISprite sprtRank;

	/// <summary>
	/// Ref du boutton facebook, désactivé si le joueur est déjà connecté.
	/// </summary>
	public GameObject goBtnFacebook;

	/// <summary>
	/// Ref du boutton qui affiche la difficulté selectionner.
	/// </summary>
	public UILabel lblDifficultyButton;
	#endregion

	#region Privates Members

	/// <summary>
	/// Ref sur le joueur courrant.
	/// </summary>
	private StaticDataCollection.PlayerTrackInfo curPlayer;

	/// <summary>
	/// Index de la piste actuelle.
	/// </summary>
	private int iCurTrack;

	/// <summary>
	/// Track curante.
	/// </summary>
	private StaticDataCollection.Track curTrack;

	/// <summary>
	/// Cache qui contient tous les tracks dispo dans l'ordre timeTrial.
	/// </summary>
	private StaticDataCollection.Track[] tAllTracksSorted;

	/// <summary>
	/// L'interface utilisée pour afficher les résultats des joueurs amis.
	/// </summary>
	private GUI_FacebookRanking scrptCurFacebookRanking;

	#endregion

	#region Monobehaviour overrides

	/// <summary>
	/// Méthode appellé quand l'écran est affiché.
	/// Pour track les events si ont en a besoin.
	/// </summary>
	protected override void GuiShown()
	{
		base.GuiShown();
		EventGA( "GUIShown" );
		tAllTracksSorted = LANROREX_StaticData.GetAllTracksSortedByIndice();
		UpdateGUI();
	}
	#endregion

	#region Public methods

	/// <summary>
	/// Update the curSelectedTrack and ui
	/// </summary>
	private void UpdateGUI()
	{
		goBtnFacebook.SetActive( !LANROREX_StaticData.GetFacebookStatus() );

		curTrack = LANROREX_StaticData.GetCurSelectectedTrack();
		// The guard checks iCurTrack, but the index actually used is curTrack.iIndice; the two
		// match only after UpdateGUIWithCurrentPlayerAndTrack has run.
		if( tAllTracksSorted.Length > iCurTrack ) { curPlayer = LANROREX_StaticData.GetPlayer( tAllTracksSorted[ curTrack.iIndice ].sTrackId, "player" ); }
		// Run even if the difficulty has not changed, since it also redraws the track and the
		// player results.
		DifficultyChanged( LANROREX_StaticData.GetCurSelectedDifficulty() );
	}

	/// <summary>
	/// Update the interface with the current track being viewed and the current player properties.
	/// </summary>
	private void UpdateGUIWithCurrentPlayerAndTrack()
	{
		if( curPlayer != null )
		{
			lblTrackName.text = "// " + Language.Get( curPlayer.sTrackId );
			lblBestLap.text = LANROREX_StaticFunctions.SecondsToFormatedString( curPlayer.fTrackBestLap );
			lblBestRace.text = LANROREX_StaticFunctions.SecondsToFormatedString( curPlayer.fTrackBestRace );

			// -1 means no podium; 0, 1 and 2 are the podium places.
			int iRank = LANROREX_StaticData.GetPodiumByDifficultyForPlayer( curPlayer );

			sprtRank.spriteName = LANROREX_StaticFunctions.GetImageNameForRank( iRank );

			// From 3 onwards the text turns white and below that black, to stay readable on the
			// rank background for that place.
			if( iRank >= 3 ) { lblSt.color = Color.white; lblRank.color = Color.white; }
			else { lblSt.color = Color.black; lblRank.color = Color.black; }

			if( iRank != -1 ) 
			{ 
				lblRank.text = ( iRank + 1 ).ToString();
				sprtRank.gameObject.SetActive( true );
				lblRank.gameObject.SetActive( true );
				lblSt.text = LANROREX_StaticFunctions.GetExposantForRank( iRank );
				lblSt.gameObject.SetActive( true );
			}
			else 
			{
				sprtRank.gameObject.SetActive( false );
				lblRank.gameObject.SetActive( false );
				lblSt.gameObject.SetActive( false );
			}
		}
		else
		{
			ClearInterface();
		}

		if( curTrack != null )
		{
			// Keeps iCurTrack in step with the shared selection so Next and Prev move from the
			// track on show.
			iCurTrack = curTrack.iIndice;

			UpdateTrackIcon();
		}
	}

	/// <summary>
	/// Efface toutes les informations affichées à l'utilisateur.
	/// </summary>
	private void ClearInterface()
	{
		lblBestLap.text = string.Empty;
		lblBestRace.text = string.Empty;
		sprtRank.gameObject.SetActive( false );
		lblRank.gameObject.SetActive( false );
		lblSt.gameObject.SetActive( false );

		// curTrack must not be null here; ClearInterface assumes a selected track.
		lblTrackName.text = "// " + Language.Get( curTrack.sTrackId );
	}

	/// <summary>
	/// Update the track selected icon
	/// </summary>
	private void UpdateTrackIcon()
	{
		foreach( Texture2D txtTrack in tTxtTracks )
		{
			if( txtTrack.name == curTrack.sTrackId ) { textureTrack.mainTexture = txtTrack; break; }
		}
	}

	/// <summary>
	/// Référence curSelectedTrack to next track in BDD.
	/// </summary>
	public void NextTrack()
	{
		iCurTrack ++;
		// Wraps around: after the last track comes index 0, and PrevTrack goes from 0 to the last
		// one.
		if( iCurTrack > tAllTracksSorted.Length - 1 ) { iCurTrack = 0; }
		LANROREX_StaticData.SetCurSelectectedTrack( tAllTracksSorted[ iCurTrack ] );
		UpdateGUI();
	}

	/// <summary>
	/// Référence curSelectedTrack to prev track in BDD.
	/// </summary>
	public void PrevTrack()
	{
		iCurTrack --;
		if( iCurTrack < 0 ) { iCurTrack = tAllTracksSorted.Length - 1; }
		LANROREX_StaticData.SetCurSelectectedTrack( tAllTracksSorted[ iCurTrack ] );
		UpdateGUI();
	}

	/// <summary>
	/// Appelé quand l'utilisateur clique sur le boutton du changement de la difficulté.
	/// </summary>
	public void DifficultyClicked()
	{
		EventGA( "ButtonDifficulty" );
		if( evtBtnDifficultyClicked != null ) { evtBtnDifficultyClicked( this ); }
	}

	/// <summary>
	/// Appelé quand l'utilisateur clique sur le boutton du training.
	/// </summary>
	public void TrainingClicked() 
	{
		EventGA( "ButtonTraining" );
		if( evtBtnTrainingClicked != null ) { evtBtnTrainingClicked( this ); }
	}

	/// <summary>
	/// Appelé quand l'utilisateur clique sur le boutton du race.
	/// </summary>
	public void RaceClicked() 
	{ 
		EventGA( "ButtonRace" );
		if( evtBtnRaceClicked != null ) { evtBtnRaceClicked( this ); }
	}

	/// <summary>
	/// Appelé quand l'utilisateur clique sur le boutton du ranking
	/// </summary>
	public void RankingClicked()
	{
		EventGA( "ButtonRanking" );
		if( evtBtnRankingClicked != null ) { evtBtnRankingClicked( this ); }
	}

	/// <summary>
	/// Appelé quand l'utilisateur clique sur le boutton du facebook.
	/// </summary>
	public void FacebookConnectClicked()
	{
		EventGA( "ButtonFBConnect" );
		if( evtBtnFacebookConnectClicked != null ) { evtBtnFacebookConnectClicked( this ); }
	}

	/// <summary>
	/// Facebooks the connect status changed.
	/// </summary>
	/// <param name="_bStatus">If set to <c>true</c> _b status.</param>
	private void FacebookStatusChanged( bool _bStatus )
	{
		// The button shows when logged out, so it is active while the status is true only when the
		// status has just changed; a status that was already shown does nothing.
		if( goBtnFacebook.activeInHierarchy == _bStatus )
		{
			UpdateGUI();
		}
	}

	/// <summary>
	/// Appellé quand la difficulté à changé.
	/// </summary>
	/// <param name="_curSelectedDifficulty">_cur selected difficulty.</param>
	private void DifficultyChanged( StaticDataCollection.Difficulty _curSelectedDifficulty )
	{
		if( _curSelectedDifficulty != null )
		{
			lblDifficultyButton.text = Language.Get( _curSelectedDifficulty.sDifficulty.ToUpper() );
		}
		UpdateGUIWithCurrentPlayerAndTrack();
	}
	#endregion

	#region Monobehaviour Event
	
	private void OnEnable()
	{
		// Both handlers are unsubscribed in OnDisable, so the static events keep no reference to
		// an inactive screen.
		LANROREX_StaticData.evtFacebookStatusChanged += FacebookStatusChanged;
		LANROREX_StaticData.evtCurSelectedDifficultyChanged += DifficultyChanged;
	}
	
	private void OnDisable()
	{
		LANROREX_StaticData.evtFacebookStatusChanged -= FacebookStatusChanged;
		LANROREX_StaticData.evtCurSelectedDifficultyChanged -= DifficultyChanged;
	}
	#endregion
}
