/*
 * Activates displayPerdu whenever this object collides with a collider tagged Wall.
 */
using UnityEngine;

public class HitWalls : MonoBehaviour {

	public GameObject displayPerdu;

	void OnCollisionEnter(Collision col)
	{		if(col.collider.tag=="Wall"){
				Debug.Log("PERDU");
			displayPerdu.SetActive(true);
	
			}
	}

}
