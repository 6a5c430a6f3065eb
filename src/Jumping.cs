/*
 * Shows a jump by scaling the car up and back down along half a sine wave over the jump time,
 * without touching physics.
 */
using UnityEngine;

public class Jumping : MonoBehaviour 
{
    public bool isJumping = false;
    public float scaleModifier = 0.2f;
    public float jumpSpeed = 1; 

    private Vector3 _initialScale;
    private float _progression = 0;
    private float modif ;

	void Start () 
    {
        _initialScale = transform.localScale;
	}

    /// <summary>
    /// jumpSpeed is progress per second. time = 1 gives a one-second arc and time = 0.5 gives
    /// jumpSpeed 2; a time of 0 makes the speed infinite, so the arc ends on the next frame.
    /// </summary>
    public void Jump(float time)
    {
        jumpSpeed = 1f/time;
        isJumping = true;
    }

	void Update () 
    {
        if (isJumping)
        {
            _progression += jumpSpeed * Time.deltaTime;
            // Lerp clamps progression to 0..1 and maps it onto 0..PI, so scale = 1 + sin × 0.2
            // peaks at 1.2 times the starting scale halfway through and returns towards 1 at the
            // end.
            modif = Mathf.Lerp(0, Mathf.PI, _progression);
            float scale = Mathf.Sin(modif) * scaleModifier + 1;
            transform.localScale = scale * _initialScale;

            // Reaching PI resets progress so the next Jump starts from the beginning.
            if (modif >= Mathf.PI)
            {
                isJumping = false;
                _progression = 0;
                modif = 0;
            }
        }
    }
}
