using UnityEngine;

public class GUI_DisablableButton : MonoBehaviour 
{
	#region public methods

	/// <summary>
	/// Peut switcher la disponibilité du boutton.
	/// </summary>
	/// <param name="_bState">If set to <c>true</c> _b state.</param>
	public void ChangeEnableState( bool _bState )
	{
		// The collider and the button state change together, so a disabled button cannot be
		// clicked and also looks disabled.
		collider.enabled	= _bState;
		scrptButton.isEnabled	= _bState;
		if( sprtToEnableOnDisabled != null )
		{
			// The overlay sprite is shown only while the button is disabled.
			sprtToEnableOnDisabled.gameObject.SetActive( !_bState );
		}
	}
	#endregion
	#region Public members

	/// <summary>
	/// Sprite à activer sur disable.
	/// </summary>
	public UISprite sprtToEnableOnDisabled;

	/// <summary>
	/// ref sur le GUI Button.
	/// </summary>
	public UIButton scrptButton;
	#endregion
}
