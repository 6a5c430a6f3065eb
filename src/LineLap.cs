using UnityEngine;

public class LineLap : MonoBehaviour {

	/// <summary>
	/// The lap length. Corresponding ProgressDistance Value.
	/// </summary>
	public float lapLength;
	/// <summary>
	/// The number lap.
	/// </summary>
	private int nbLap=0;
	/// <summary>
	/// The progression of the player.
	/// </summary>
	private WaypointProgressTrackerRace playerProgression;
	/// <summary>
	/// The race manager.
	/// </summary>
	private RaceManager raceManager;

	private AudioSource source;
	// Use this for initialization
	void Start () {
		raceManager=GameObject.Find("RaceManager").GetComponent<RaceManager>();
		source=this.gameObject.AddComponent<AudioSource>();
		source.clip=SoundManager.Instance.linePassedClip;
		source.volume=1f;
		source.loop=false;
	}

	/// <summary>
	/// The player's first crossing only caches the progress tracker and counts no lap, so the
	/// start-line pass is ignored.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.tag == "PlayerMainCollider") {
				if(!playerProgression){
				playerProgression=other.GetComponent<GetCar>().car.GetComponent<WaypointProgressTrackerRace>();
			}
		else if(playerProgression.ProgressDistance>((nbLap+1)*lapLength)){
									
					nbLap++;
					raceManager.PlayerPassLine(nbLap);
					source.Play();
				}
		}
		else if(other.tag=="IAMainCollider"){
			GameObject go=other.GetComponent<GetCar>().car;
			IALapCount iaLap= go.GetComponent<IALapCount>();
			// Time is race-relative, measured from the race manager's start time.
			iaLap.PassLine(lapLength,Time.time-raceManager.StartTime);

			// Checked on every AI crossing, so IAPassEndLine is reached when the count equals
			// totalLaps.
			if(iaLap.lapCount==raceManager.totalLaps){
				raceManager.IAPassEndLine(go);
			}
		}
		
	}
}
