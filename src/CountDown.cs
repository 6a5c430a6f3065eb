using UnityEngine;
using System.Collections;

public class CountDown : MonoBehaviour {

	/// <summary>
	/// The lights to light up.
	/// </summary>
	public SpriteRenderer[] lgts;
	/// <summary>
	/// The red and green light sprites.
	/// </summary>
	public Sprite redLgt,greenLgt;
	public bool finished=false;
	private AudioSource source;
	public float vanishSpeed=10f;
	public float endY=16f;
	// Use this for initialization
	void Start () {
		source=this.gameObject.AddComponent<AudioSource>();
		source.clip=SoundManager.Instance.countdownClip;
		source.playOnAwake=false; 
		source.volume=0.7f;
		source.loop=false;
		source.time=0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(finished){
			// Slides upward until y reaches endY.
			if(this.transform.localPosition.y<endY){
				Vector3 temp=this.transform.localPosition;
				temp.y+=vanishSpeed*Time.deltaTime;
				this.transform.localPosition=temp;
			}
		}
	}
	public void StartCount(){
		Debug.Log("startcount");
		StartCoroutine(Count());
	}


	/// <summary>
	/// One second of delay, then one red light per second; with four lights green shows five
	/// seconds after StartCount.
	/// </summary>
	private IEnumerator Count(){


		yield return new WaitForSeconds(1f); 	
		source.Play();

		for(int i=0;i<lgts.Length;i++){
			lgts[i].sprite=redLgt;
			yield return new WaitForSeconds(1f); 	
		}

		// All lights turn green together, and finished starts the slide-away in Update.
		for(int i=0;i<lgts.Length;i++){
			lgts[i].sprite=greenLgt;

		}
		finished=true;

	
	}
}
