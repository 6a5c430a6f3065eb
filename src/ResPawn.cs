/*
 * Runs the respawn after a fall. It waits timeToRespawn seconds, stops the wheel trails, moves the
 * car to the route point given by WaypointProgressTrackerRace, shows it and restarts the
 * controller. It then blinks the car on the "Blink" layer for about blinkTime before returning it
 * to "Cars". FallInWater and FallInSpace call resPawn; water detection is off during the wait, and
 * both fall checks are enabled again once the car is placed. IsRespawning stays true until the
 * blink ends.
 */
using UnityEngine;
using System.Collections;

public class ResPawn : MonoBehaviour 
{
    public Renderer carRenderer;
    public Collider[] colliders;

    private CarController _carController;
    private FallInWater _fiw;
    private FallInSpace _fis;
    private WaypointProgressTrackerRace _wptr;
    private GetWheels _wheels;

    private bool _isRespawning = false;
    public bool IsRespawning { get { return _isRespawning; } }

    public float timeToRespawn = 3;

    private float _blinkCount = 0;
    private float blinkTime = 1f;
    public float blinkSpeed = 0.1f;
	
    /// <summary>
    /// A second call during a respawn stops both coroutines, resets the blink count and starts the
    /// wait again; the coroutines are started by name so StopCoroutine can stop them by the same
    /// name.
    /// </summary>
    public void resPawn()
    {
        if (_isRespawning)
        {
            StopCoroutine("waitAndRespawn");
            StopCoroutine("blink");
            _blinkCount = 0;
        }
        _isRespawning = true;
        StartCoroutine("waitAndRespawn");
    }

    IEnumerator waitAndRespawn()
    {
        // Water detection is off during the wait so water hits cannot restart the respawn.
        _fiw.canFallInWater = false;

        yield return new WaitForSeconds(timeToRespawn);

        for (int i = 0; i < _wheels.wheels.Length; i++)
        {
            _wheels.wheels[i].wheel.StopTrail();
        }

        WaypointCircuit.RoutePoint respawnPoint = _wptr.getRespawnPoint();
        transform.position = respawnPoint.position;
        // The car faces along the route direction at the respawn point.
        transform.forward = respawnPoint.direction;

        carRenderer.enabled = true;
        _carController.stopTheCar = false;
        StartCoroutine("blink");
        _fiw.canFallInWater = true;
        _fis.canFallInSpace = true;

    }

    /// <summary>
    /// Each step sets the Blink layer, waits blinkSpeed and toggles visibility. With blinkSpeed 0.1
    /// and blinkTime 1, the car toggles 10 times over about one second and then ends visible on the
    /// Cars layer.
    /// </summary>
    IEnumerator blink()
    {
        changeLayer(LayerMask.NameToLayer("Blink"));
        yield return new WaitForSeconds(blinkSpeed);
        _blinkCount++;
        carRenderer.enabled = !carRenderer.enabled;
        if (_blinkCount * blinkSpeed < blinkTime)
        {
            StartCoroutine("blink");
        }
        else
        {
        	carRenderer.enabled = true;
            _blinkCount = 0;
            changeLayer(LayerMask.NameToLayer("Cars"));
            _isRespawning = false;
        }
    }

    /// <summary>
    /// The layer is also set on each listed collider's object, so the whole car changes physics
    /// layer together.
    /// </summary>
    void changeLayer(int layerId)
    {
        gameObject.layer = layerId;
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].gameObject.layer = layerId;
        }
    }

    void Start()
    {
        _carController = gameObject.GetComponent<CarController>();
        _wptr = gameObject.GetComponent<WaypointProgressTrackerRace>();
        _fiw = gameObject.GetComponent<FallInWater>();
        _fis = gameObject.GetComponent<FallInSpace>();
        // FallInWater fills its wheel list in Awake, so the list is available here in Start.
        _wheels = _fiw._wheels;
    }
    void Update()
    {

    }

    /// <summary>
    /// Resetting the count while a car's main collider overlaps this one keeps the blink going, so
    /// the car stays on the Blink layer until the overlap ends.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "PlayerMainCollider" || other.tag == "IAMainCollider")
        {
            _blinkCount = 0;
        }
    }
}
