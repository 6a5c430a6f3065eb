// Stand-in for NGUI's UIGrid: lays its active children out in one line, one cell apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Asks for a Reposition on the next frame.</summary>
	public bool repositionNow;

	private void Update()
	{
		if( repositionNow ) { Reposition(); }
	}

	/// <summary>
	/// Places the active children, in order, right from the grid's origin (Horizontal) or down from it (Vertical).
	/// </summary>
	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach( Transform trsfChild in transform )
		{
			if( !trsfChild.gameObject.activeSelf ) { continue; }
			float fZ = trsfChild.localPosition.z;
			trsfChild.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3( i * cellWidth, 0f, fZ )
				: new Vector3( 0f, -i * cellHeight, fZ );
			i++;
		}
	}
}
