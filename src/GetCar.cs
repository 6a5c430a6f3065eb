/*
 * Sits on a collider object and passes boost and jump requests to the car it points to. Start must
 * run first so that the Jumping reference is cached.
 */
using UnityEngine;

public class GetCar : MonoBehaviour {
	public GameObject car;
	private CarController _carController;
	private Jumping _jumping;

	public float boostMaxSpeed=2f;
	// Use this for initialization
	void Start () {
		_carController=car.GetComponent<CarController>();
		_jumping=car.GetComponent<Jumping>();
	}

	public void applyBoost(Transform booster,float power){
		car.rigidbody.AddForce(booster.forward*power);
	}
	public void applyJump(Transform jump, float time){
		_jumping.Jump(time);
	}
}
