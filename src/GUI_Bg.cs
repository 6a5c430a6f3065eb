/*
 * A screen with no members of its own that uses GUI_Base's show, hide, tween and button-blocking
 * behaviour unchanged.
 */
using UnityEngine;

public class GUI_Bg : GUI_Base 
{
	#region Public Methods
	
	#endregion

	#region Monobehaviour Methods

	#endregion

	#region Private Methods

	#endregion

	#region Inherited Methods
	
	#endregion

}
