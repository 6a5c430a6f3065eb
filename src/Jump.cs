/*
 * Jump pad trigger: for player or AI main colliders, it calls GetCar.applyJump with this pad's
 * transform and time and plays a jump sound. Player hits also record the stunt achievement while
 * the race is not over.
 */
using UnityEngine;

public class Jump : MonoBehaviour 
{
    public float time = 1;
    public float power = 1000;
    private AudioSource source;
    private RaceManager raceManager;

    private float maxRolloffDistance = 500;

    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = SoundManager.Instance.jumpClip;
        source.volume = 0.6f;
        source.loop = false;
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0;
        raceManager = GameObject.Find("RaceManager").GetComponent<RaceManager>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerMainCollider" || other.tag == "IAMainCollider")
        {
            if (other.tag == "PlayerMainCollider" && !raceManager._isOver)
                AchievementManager.Realize("stuntman", 1, true); 

            other.GetComponent<GetCar>().applyJump(transform, time);

            source.Play();
        }
    }

    /// <summary>
    /// The gizmo shows the pad's up axis in blue, while boosters and puddles draw their forward
    /// axis in red.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + transform.up);
    }
}
