/*
 * Moves the object straight away from player at escapeSpeed units per second while it is closer
 * than escapeDistance; at that distance or beyond, this script leaves it alone.
 */
using UnityEngine;

public class JellyfishEscape : MonoBehaviour
{
    public Transform player; // Reference to player
    public float escapeDistance = 5f;
    public float escapeSpeed = 3f;

    void Update()
    {
        if (Vector3.Distance(transform.position, player.position) < escapeDistance)
        {
            Vector3 escapeDirection = (transform.position - player.position).normalized;
            transform.position += escapeDirection * escapeSpeed * Time.deltaTime;
        }
    }
}
