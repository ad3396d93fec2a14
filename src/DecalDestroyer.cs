/*
 * Removes its own game object once lifeTime seconds have passed after Start.
 */
using System.Collections;
using UnityEngine;

public class DecalDestroyer : MonoBehaviour
{
    public float lifeTime = 5;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
