using UnityEngine;
using System.Collections;

public class FlaqueGenerator : MonoBehaviour {

	public GameObject flaques;
	public int flaquesInZone=15;
	void Awake(){
		foreach(Transform t in flaques.transform){
			foreach(Transform t2 in t){
				Debug.Log("masquer");
				t2.gameObject.SetActive(false);
			}
		}
	}


	/// <summary>
	/// Laps 4 and above show two puddles per zone; earlier laps show one.
	/// </summary>
	public void generateFlaque(int lap){
		if(lap>=4){
			lap=2;
		}
		else{
			lap=1;
		}


		StartCoroutine(PopFlaque(lap));
	}
	private IEnumerator PopFlaque(int lap){
		foreach(Transform t in flaques.transform){
			// Indexes are drawn independently, so two can coincide and a zone may show fewer
			// puddles.
			int[] indexes=new int[lap];

			for(int i=0;i<lap;i++){
				// Range upper bound is exclusive: 0..flaquesInZone-1, so a zone needs
				// flaquesInZone children for every index to be reachable.
				indexes[i]=Random.Range( 0, flaquesInZone);
			}
			int j=0;
			foreach(Transform t2 in t){

				for(int i=0;i<indexes.Length;i++){
					Debug.Log("rand:"+indexes[i]);
					Debug.Log("j:"+j);

					if(indexes[i]==j){
						Debug.Log("found:"+t2);
						t2.gameObject.SetActive(true);

						break;
					}
					t2.gameObject.SetActive(false);
					// Spreads the work across frames.
					yield return null;


				}


				j++;
			}


		}
	}
}
