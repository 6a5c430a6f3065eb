/*
 * When a player or AI main collider enters the trigger, this finds its car through GetCar and sets
 * the car's height straight to targetY.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {

	public float targetY=0f;

	void OnTriggerEnter(Collider other){
		if (other.tag == "PlayerMainCollider" || other.tag == "IAMainCollider") {
			Debug.Log("elevator");
			GameObject car=other.gameObject.GetComponent<GetCar>().car;
			Vector3 tempPos=car.transform.position;
		tempPos.y=targetY;
		car.transform.position=tempPos;
		
		}

	}
}
