using UnityEngine;


/// <summary>
/// Assigne les valeurs de la ligne.
/// </summary>
public class GUI_CellFacebook : MonoBehaviour {

	#region Public methods
	/// <summary>
	/// Cell setup.
	/// </summary>
	/// <param name="_playerTrackInfo">_player track info.</param>
	public void SetupCell( StaticDataCollection.PlayerTrackInfo _playerTrackInfo )
	{
        // Timings come from the race's best time, even though the label field is named for the
        // best lap.
        lblBestLap.text = Language.Get( "BEST_RACE" ) + " " + LANROREX_StaticFunctions.SecondsToFormatedString( _playerTrackInfo.fTrackBestRace );
		// The rank is stored from 0, so it is shown plus 1.
		lblRank.text = (_playerTrackInfo.iRank+1).ToString();
		// Names longer than 19 characters are cut to 19 and end with "...". Example: 25 characters
		// show as 19 plus "...".
		if( _playerTrackInfo.sPlayerName.Length > 19 )
		{
			lblName.text = _playerTrackInfo.sPlayerName.Substring( 0, 19 )+"...";
		}
		else
		{
			lblName.text = _playerTrackInfo.sPlayerName;
		}
		scrptPictureDownloader.SetPictureUrl ( _playerTrackInfo.sProfilImgUrl );
	}

	/// <summary>
	/// Offsets the content.
	/// </summary>
	/// <param name="_vOffSet">_v off set.</param>
	public void OffSetContent( Vector3 _vOffSet )
	{
		if( trsfContent != null )
			trsfContent.localPosition += _vOffSet;
	}
	#endregion

	#region Public Members

	/// <summary>
	/// Ref sur le label du Best lap.
	/// </summary>
	public UILabel lblBestLap;

	/// <summary>
	/// Ref sur le label du nom.
	/// </summary>
	public UILabel lblName;

	/// <summary>
	/// Label du rank.
	/// </summary>
	public UILabel lblRank;

	/// <summary>
	/// Ref sur la downloader.
	/// </summary>
	public TWEAK_PictureDownloader scrptPictureDownloader;

	// content contenant la cellule facebook
	public Transform trsfContent;

	#endregion
}
