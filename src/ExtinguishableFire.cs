using UnityEngine;

/// <summary>
/// A fire that particles can put out: it is not destroyed, its ParticleSystem just stops.
/// </summary>
public class ExtinguishableFire : MonoBehaviour
{
    public void Extinguish()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
