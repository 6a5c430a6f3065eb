/*
 * Awake hides every child of each zone under flaques. On request, one or two randomly chosen
 * children per zone are then turned on, with the work spread over frames.
 */
using UnityEngine;
using System.Collections;

public class FlaqueGenerator : MonoBehaviour {

	public GameObject flaques;
	public int flaquesInZone=15;
	void Awake(){
		foreach(Transform zone in flaques.transform){
			foreach(Transform flaque in zone){
				Debug.Log("masquer");
				flaque.gameObject.SetActive(false);
			}
		}
	}


	public void generateFlaque(int lap){
		// Laps 4 and above pick two children per zone, and earlier laps pick one.
		if(lap>=4){
			lap=2;
		}
		else{
			lap=1;
		}


		StartCoroutine(PopFlaque(lap));
	}
	private IEnumerator PopFlaque(int lap){
		foreach(Transform zone in flaques.transform){
			int[] indexes=new int[lap];

			for(int i=0;i<lap;i++){
				// Indexes run from 0 to flaquesInZone-1 and may repeat, so a zone can end up with
				// fewer active children than lap.
				indexes[i]=Random.Range( 0, flaquesInZone);
			}
			int j=0;
			foreach(Transform flaque in zone){

				for(int i=0;i<indexes.Length;i++){
					Debug.Log("rand:"+indexes[i]);
					Debug.Log("j:"+j);

					// A child ends up active when any drawn index equals its position j.
					if(indexes[i]==j){
						Debug.Log("found:"+flaque);
						flaque.gameObject.SetActive(true);

						break;
					}
					flaque.gameObject.SetActive(false);
					yield return null;


				}


				j++;
			}


		}
	}
}
