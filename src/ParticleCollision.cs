/*
 * Puts out fires hit by this object's particles: each collision callback gathers the events for
 * the hit object and calls Extinguish on any ExtinguishableFire found on the colliders involved.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
    private ParticleSystem m_ParticleSystem;
    /// <summary>
    /// Reused so each callback refills one list rather than allocating.
    /// </summary>
    private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();

    void Start ()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    void OnParticleCollision(GameObject other)
    {
        int count = ParticlePhysicsExtensions.GetCollisionEvents(m_ParticleSystem, other, m_CollisionEvents);

        for (int i = 0; i < count; i++)
        {
            var col = m_CollisionEvents[i].colliderComponent;
            var fire = col.GetComponent<ExtinguishableFire>();
            if (fire != null)
            {
                fire.Extinguish(); // not destroy but just extinguish    
            }
        }
    }
}
