/*
 * Respawns the car through ResPawn when its speed stays below minVelocity for longer than
 * stuckingTimer seconds. The checks pause while the car is respawning or stopped.
 */
using UnityEngine;

public class StuckDetection : MonoBehaviour {
	[Tooltip("Minimum velocity to determine if the car is stuck")]
	public float minVelocity=0.2f;
	[Tooltip("Delay to determine if the car is stuck")]
	public float stuckingTimer=2f;
	private float _lastStuckDetection;
	private Rigidbody _body;
	private CarController _carController;
	private bool _isStuck;
	private ResPawn _respawn;


	void Start () {
		_body=this.gameObject.GetComponent<Rigidbody>();
		_respawn=this.gameObject.GetComponent<ResPawn>();
		_carController=this.gameObject.GetComponent<CarController>();
	}

	void Update () {
		if(_respawn.IsRespawning || _carController.stopTheCar){
			return;
		}
		if(_isStuck==false){
		if(_body.velocity.magnitude<minVelocity){
			_lastStuckDetection=Time.time;
			_isStuck=true;
		}
		}
		if(_isStuck){
			if(_body.velocity.magnitude>=minVelocity){
				_isStuck=false;
			}
		}
		if(_isStuck){
			// With minVelocity 0.2 and stuckingTimer 2, a car slowed to 0.1 at t=10 respawns on
			// the first frame after t=12. Speeding up before then clears the flag instead.
			if(_body.velocity.magnitude<minVelocity && _lastStuckDetection+stuckingTimer<Time.time){
				_respawn.resPawn();
				_isStuck=false;
			}
		}
	}
}
