/*
 * Detects when the car body sits on a SPACE ground pixel and plays a short shrink animation that
 * pins the car in place before handing off to ResPawn. canFallInSpace works as a one-shot latch:
 * it is cleared when the fall starts and set back by ResPawn after the car is placed again, so
 * calls during a fall do nothing. The car controller is halted through stopTheCar for the whole
 * fall.
 */
using UnityEngine;
using System.Collections;

public class FallInSpace : MonoBehaviour 
{
    public bool canFallInSpace = true;

    private Renderer carRenderer;
    private CarController _carController;
    private ResPawn _respawn;
    private GroundManager _groundManager;

    private bool isFalling = false;

	private Vector3 positionRef = Vector3.zero;
	private Vector3 scaleRef = Vector3.zero;
	private Vector3 sizeRef;

    [HideInInspector]
    public GetWheels _wheels;

    private float inc;
	public Vector3 smallScale = new Vector3(0.2f, 0.2f, 0.2f);
	private float animLength = 0.5f;

    void Awake()
    {
        _wheels = gameObject.GetComponent<GetWheels>();
        carRenderer = transform.Find("gamecar").GetComponent<SpriteRenderer>();
    }

	void Start () 
    {
        _carController = gameObject.GetComponent<CarController>();
        _respawn = gameObject.GetComponent<ResPawn>();
        _groundManager = GameObject.Find("GroundManager").GetComponent<GroundManager>();
	}

    /// <summary>
    /// Only the ground under transform.position is sampled, so the fall starts when the car's
    /// centre, not any single wheel, is over space.
    /// </summary>
    public void newWheelInSpace()
    {
        int count = 0;
        for (int i = 0; i < _wheels.wheels.Length; i++ )
        {
            if (_wheels.wheels[i].groundType == GroundManager.groundIds.SPACE)
            {
                count++;
            }
        }

            if (canFallInSpace && _groundManager.getGroundAtPoint(transform.position) == GroundManager.groundIds.SPACE)
            {
                _carController.stopTheCar = true;
                // Scale and position are captured once and reused by every animation step, so the
                // car stays where it fell and can be restored to full size afterwards.
                scaleRef = transform.localScale;
                inc = 0;
                positionRef = transform.position;
                canFallInSpace = false;
                StartCoroutine(FallingAnimation());
            }
    }

	/// <summary>
	/// Each call advances the shrink by one frame and then starts itself again. With animLength 0.5
	/// at 60 fps, inc grows by about 0.033 per step and the shrink ends after about 30 frames.
	/// Position and velocity are reset on every step so physics cannot move the car while it
	/// shrinks.
	/// </summary>
	IEnumerator FallingAnimation()
	{
		transform.position = positionRef;
		rigidbody.velocity = Vector3.zero;
		
		inc += Time.deltaTime * (1 / animLength);
		transform.localScale = Vector3.Lerp(scaleRef, smallScale, inc);
		
		yield return null;

		if (inc < 1)
		{
			StartCoroutine(FallingAnimation());
		}
		else
		{
			// The scale is restored and the renderer hidden before respawning; ResPawn shows the
			// renderer again at the respawn point.
			transform.localScale = scaleRef;
			carRenderer.enabled = false;
			_respawn.resPawn();
		}   
	}
}
