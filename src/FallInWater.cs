/*
 * Drowns the car when its centre lands on a WATER ground pixel. It stops the controller, plays a
 * splash sprite turned to the car's heading, hides the car, zeroes its velocity and starts the
 * ResPawn sequence. canFallInWater gates the check; ResPawn clears it while waiting and sets it
 * again once the car is placed. An enabled KartController on the same object marks the car as the
 * player, which is the only case that earns the water achievement.
 */
using UnityEngine;

public class FallInWater : MonoBehaviour 
{
    public SpriteAnimator waterAnimation;
    public Renderer carRenderer;
    public GetWheels _wheels;

    public bool rotateAnimation = true;

    private CarController _carController;
    private KartController _kartController;
    private ResPawn _respawn;
    private GroundManager _groundManager;
    private AudioSource source;
    private float maxRolloffDistance = 500;

    public bool canFallInWater = true;
    

    /// <summary>
    /// _wheels is filled in Awake so ResPawn.Start can read it from this component.
    /// </summary>
    void Awake()
    {
        _wheels = gameObject.GetComponent<GetWheels>();
    }

    void Start()
    {
        _carController = gameObject.GetComponent<CarController>();
        // KartController is optional; when it is absent, _kartController stays null and no
        // achievement is recorded for this car.
        if (_carController.gameObject.GetComponent<KartController>() != null)
        {
           _kartController = _carController.gameObject.GetComponent<KartController>();
           if (_kartController.enabled)
                Debug.Log("I am a player");
            else
                Debug.Log("I am an IA");
        }
        _respawn = gameObject.GetComponent<ResPawn>();
        _groundManager = GameObject.Find("GroundManager").GetComponent<GroundManager>();

        // The sound is spatial, fading between 5 and maxRolloffDistance units, with the Doppler
        // effect turned off so a moving car does not shift its pitch.
        source = gameObject.AddComponent<AudioSource>();
        source.clip = SoundManager.Instance.fallInWaterClip;
        source.volume = 0.6f;
        source.loop = false;
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0;
    }

    public void newWheelInWater()
    {
        int count = 0;
        for (int i = 0; i < _wheels.wheels.Length; i++)
        {
            if (_wheels.wheels[i].groundType == GroundManager.groundIds.WATER)
            {
                count++;
            }
        }

            // As with space, only the point under the car body is tested, not the ground stored on
            // each wheel.
            if (canFallInWater && _groundManager.getGroundAtPoint(transform.position) == GroundManager.groundIds.WATER)
            {
                playAnimation();
                source.Play();
                // The achievement needs both a KartController and that controller being enabled.
                if(_kartController != null)
                    if (_kartController.enabled)
                    {
                        Debug.Log("I am a player");
                        AchievementManager.Realize("frogman", 1, true); 
                    }
                    else
                        Debug.Log("I am an IA");
            }
    }

    public void playAnimation()
    {
        _carController.stopTheCar = true;

        Quaternion rot = waterAnimation.transform.localRotation;

        // The splash keeps its own X and Z angles and takes the negated Y angle of the car, so the
        // sprite is turned to follow the car's heading.
        rot.eulerAngles = new Vector3(waterAnimation.transform.localRotation.eulerAngles.x, -transform.localRotation.eulerAngles.y, waterAnimation.transform.localRotation.eulerAngles.z);

        waterAnimation.transform.localRotation = rot;
        waterAnimation.Play();
        carRenderer.enabled = false;
        // Velocity is cleared so the hidden car does not keep sliding during the respawn wait.
        gameObject.rigidbody.velocity = Vector3.zero;
        _respawn.resPawn();
    }
}
