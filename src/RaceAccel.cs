/*
 * Gives the player's car one forward push of strength power each time its main collider enters.
 */
using UnityEngine;

public class RaceAccel : MonoBehaviour {
	public float power=1000;
	void OnTriggerEnter(Collider other){
		if (other.tag == "PlayerMainCollider") {
			GameObject car=other.GetComponent<GetCar>().car;
			car.rigidbody.AddForce(car.transform.forward*power);
		}
	}
}
