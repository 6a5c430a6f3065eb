/*
 * Sets the car's MaxSpeed to speeds[lap] and shows it. A lap at or past the end of the array
 * changes nothing.
 */
using UnityEngine;

public class LapAccelerator : MonoBehaviour {
	public float[] speeds;
	public GUIText displayMaxSpeed;
	// Use this for initialization
	void Start () {
	
	}

	void Update () {
	
	}

	public void applyNewSpeed(CarController car, int lap){
		if(lap<speeds.Length){
		car.MaxSpeed=speeds[lap];
			displayMaxSpeed.text=car.MaxSpeed.ToString();
		}

	}
}
