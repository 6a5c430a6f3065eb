using UnityEngine;

public class IALapCount : MonoBehaviour {

	public int lapCount=0;
	private float _bestTimeLap=0;
	private float _linePassTime=0;
	private WaypointProgressTrackerRace wptr;
	// Use this for initialization
	void Start () {
		wptr=GetComponent<WaypointProgressTrackerRace>();
	}
	public void PassLine(float lapLength, float time){
		// Counts a lap only once ProgressDistance passes lapCount+1 laps, which stops repeated
		// triggers while crossing the line.
		if(wptr.ProgressDistance>(lapCount+1)*lapLength){

			lapCount++;

			// The first lap time is measured from zero, which is the race start for times passed
			// by LineLap.
			float diff=time-_linePassTime;
			// Zero means no lap yet, so the first completed lap always becomes the best.
			if(diff<_bestTimeLap || _bestTimeLap==0f){
				_bestTimeLap=diff;
			}
			
			_linePassTime=time;
		}
	}

	public float BestTimeLap{
		get{ return _bestTimeLap; }
	}
}
