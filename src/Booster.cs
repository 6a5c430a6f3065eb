/*
 * Boost trigger that pushes a player car through GetCar.applyBoost when its main collider enters,
 * using this object's transform and power. It plays a 3D boost sound from its own AudioSource and
 * records the booster achievement while the race is not over.
 */
using UnityEngine;

public class Booster : MonoBehaviour 
{
    public float power = 1000;
    private AudioSource source;
    private RaceManager raceManager;


    private float maxRolloffDistance = 500;

    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = SoundManager.Instance.boosterClip;
        source.volume = 0.6f;
        source.loop = false;
        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        source.dopplerLevel = 0;

        raceManager = GameObject.Find("RaceManager").GetComponent<RaceManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged as the player's main collider are boosted; other colliders pass
        // through with no effect.
        if (other.tag == "PlayerMainCollider")
        {
            other.GetComponent<GetCar>().applyBoost(transform, power);

            if(!raceManager._isOver)
            {
                AchievementManager.Realize("boosterpro", 1, true); 
            }

            source.Play();
        }
    }

    /// <summary>
    /// The gizmo draws the boost direction, this object's forward axis, in red.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward);
    }
}
