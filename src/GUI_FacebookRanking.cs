using UnityEngine;


/// <summary>
/// Ecran du classement des amis facebook pour la piste sélectionnée.
/// </summary>
public class GUI_FacebookRanking : GUI_Base {

	#region public methods

	/// <summary>
	/// Liste les scores du classement facebook pour la piste donnée.
	/// </summary>
	protected override void GuiShown()
	{
		base.GuiShown( );
		ReloadWithCurPlayers();
	}

	/// <summary>
	/// Raises the CURS elected track changed event.
	/// </summary>
	/// <param name="_newTrack">_new track.</param>
	public void OnCurSelectedTrackChanged( StaticDataCollection.Track _newTrack )
	{
		curSelectedTrack = _newTrack;
		ReloadWithCurPlayers( );
	}

	/// <summary>
	/// Raises the facebook connect status changed event.
	/// </summary>
	/// <param name="_bNewStatus">If set to <c>true</c> _b new status.</param>
	public void OnFacebookConnectStatusChanged( bool _bNewStatus )
	{
		if( !_bNewStatus )
		{
			// When the player logs out of Facebook this screen destroys itself instead of hiding,
			// so it has to be created again to show once more.
			Destroy( gameObject );
		}
	}

	/// <summary>
	/// Relance la requete pour la sélection dans le tableau des scores.
	/// </summary>
	private void ReloadWithCurPlayers()
	{
		ClearGrid();

		// The track set by OnCurSelectedTrackChanged is replaced here by the one in the shared
		// data.
		curSelectedTrack = LANROREX_StaticData.GetCurSelectectedTrack();
		tPlayersSortedByRank = LANROREX_StaticData.GetAllPlayersSortedByRank( curSelectedTrack.sTrackId );

		if( tPlayersSortedByRank != null && tPlayersSortedByRank.Length > 0 )
		{
			lblNoResults.gameObject.SetActive( false );
			// The array is sized for every entry, but skipped players leave null slots at the end;
			// ClearGrid allows for that.
			tscrptCells = new GUI_CellFacebook[ tPlayersSortedByRank.Length ];

			int i = 0;
			foreach( StaticDataCollection.PlayerTrackInfo curPlayer in tPlayersSortedByRank )
			{
				// AI entries, whose ids start with "IA", and the local "player" are left out. An
				// id shorter than 2 characters would make Substring throw.
				if( curPlayer.sPlayerId.Substring( 0,2 ) == "IA" || curPlayer.sPlayerId == "player" ) { continue; }

				GUI_CellFacebook scrptCell = ( ( GameObject )Instantiate( scrptCellFacebookPrefab.gameObject ) ).GetComponent< GUI_CellFacebook >();
				scrptCell.transform.parent = scrptGrid.transform;
				scrptCell.transform.localScale = Vector3.one;
				scrptCell.SetupCell( curPlayer );

				tscrptCells[ i ] = scrptCell;
				i++;
			}

			scrptGrid.repositionNow = true;
			// Destroyed cells were unparented first so that they are gone from the grid before
			// this reposition.
			scrptGrid.Reposition();
		}
		else
		{
			lblNoResults.gameObject.SetActive( true );
		}
	}
	#endregion

	#region Public members

	/// <summary>
	/// Ref sur le prefab de la cellule facebook.
	/// </summary>
	public GUI_CellFacebook scrptCellFacebookPrefab;

	/// <summary>
	/// Le grid contenant toutes nos cells.
	/// </summary>
	public UIGrid scrptGrid;

	/// <summary>
	/// Label si aucun résultats.
	/// </summary>
	public UILabel lblNoResults;

	#endregion

	#region Private members

	/// <summary>
	/// La piste courrante sélectionnée.
	/// </summary>
	private StaticDataCollection.Track curSelectedTrack;

	/// <summary>
	/// Les joueurs triés par rank.
	/// </summary>
	private StaticDataCollection.PlayerTrackInfo[] tPlayersSortedByRank;


	/// <summary>
	/// Les cells que l'on a d'instancé.
	/// </summary>
	private GUI_CellFacebook[] tscrptCells;
	#endregion

	#region private methods

	/// <summary>
	/// Efface la grid.
	/// </summary>
	private void ClearGrid()
	{
		if( tscrptCells != null )
		{
			foreach( GUI_CellFacebook _scrptCell in tscrptCells )
			{
				if( _scrptCell != null )
				{
					// Unparented at once because Destroy only takes effect at the end of the
					// frame, and the grid would still lay them out otherwise.
					_scrptCell.transform.parent = null;
					Destroy( _scrptCell.gameObject );
				}
			}
			tscrptCells = null;
		}
		scrptGrid.Reposition();
	}
	#endregion

	#region Monobehavior methods

	private void OnEnable()
	{
		// Handlers are kept only while enabled, so a hidden ranking screen does not rebuild its
		// list.
		LANROREX_StaticData.evtCurSelectedTrackChanged += OnCurSelectedTrackChanged;

		LANROREX_StaticData.evtFacebookStatusChanged += OnFacebookConnectStatusChanged;
	}
	private void OnDisable()
	{
		LANROREX_StaticData.evtCurSelectedTrackChanged -= OnCurSelectedTrackChanged;

		LANROREX_StaticData.evtFacebookStatusChanged -= OnFacebookConnectStatusChanged;
	}
	#endregion
}
