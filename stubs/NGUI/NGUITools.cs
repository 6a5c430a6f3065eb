// Stand-in for NGUI's helpers NGUITools (activation) and NGUIMath (widget bounds).
using UnityEngine;

public static class NGUITools
{
	public static void SetActive( GameObject _go, bool _bState )
	{
		_go.SetActive( _bState );
	}
}

public static class NGUIMath
{
	/// <summary>
	/// World-space box around the enabled widgets under the transform (itself included): each widget is a
	/// width x height rectangle centred on its transform, carried to world space by that transform. With no widget,
	/// an empty box at the transform's position.
	/// </summary>
	public static Bounds CalculateAbsoluteWidgetBounds( Transform _trsf )
	{
		UIWidget[] tWidgets = _trsf.GetComponentsInChildren<UIWidget>();
		bool bAny = false;
		Vector3 vMin = _trsf.position, vMax = _trsf.position;
		foreach( UIWidget widget in tWidgets )
		{
			if( !widget.enabled ) { continue; }
			for( int i = 0; i < 4; i++ )
			{
				Vector3 vCorner = widget.transform.TransformPoint( new Vector3( ( i % 2 - 0.5f ) * widget.width, ( i / 2 - 0.5f ) * widget.height, 0f ) );
				if( !bAny ) { vMin = vCorner; vMax = vCorner; bAny = true; }
				vMin = new Vector3( Mathf.Min( vMin.x, vCorner.x ), Mathf.Min( vMin.y, vCorner.y ), Mathf.Min( vMin.z, vCorner.z ) );
				vMax = new Vector3( Mathf.Max( vMax.x, vCorner.x ), Mathf.Max( vMax.y, vCorner.y ), Mathf.Max( vMax.z, vCorner.z ) );
			}
		}
		return new Bounds( ( vMin + vMax ) * 0.5f, vMax - vMin );
	}
}
