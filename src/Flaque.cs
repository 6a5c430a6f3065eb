/*
 * Puddle trigger: for player or AI main colliders, it calls BlockSteering on the car to set
 * reduced sideways grip for flaqueDuration seconds and switch the wheel trails to blueTrail, then
 * plays a splash sound. Only the player earns the glide achievement, and only while the race is
 * not over.
 */
using UnityEngine;

public class Flaque : MonoBehaviour
{
    public float flaqueDuration = 0.5f;
    public Material blueTrail;

    public float power = 1000;
    private AudioSource source;
    private RaceManager raceManager;
    private float maxRolloffDistance = 500;

    void Awake()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = SoundManager.Instance.puddleClip;
        source.volume = 0.6f;
        source.loop = false;
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0;
    }

    void Start()
    {
        raceManager = GameObject.Find("RaceManager").GetComponent<RaceManager>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerMainCollider" || other.tag == "IAMainCollider")
        {
            // The collider that enters is not itself the car; GetCar.car gives the object that
            // carries BlockSteering.
            GameObject car = other.gameObject.GetComponent<GetCar>().car;
            car.GetComponent<BlockSteering>().BloqueSteering(flaqueDuration, blueTrail);

            source.Play();

            // AI cars get the same grip loss and sound but never the achievement.
            if (other.tag == "PlayerMainCollider" && !raceManager._isOver)
                AchievementManager.Realize("championglide", 1, true);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position+transform.forward);
    }

}
