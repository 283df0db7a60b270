/*
 * Keeps a list of spawn points and moves a given object to the position and rotation of one picked
 * at random. When enabled, the list is filled from this object's direct children at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnManager : MonoBehaviour
{
    public List<Transform> spawnPoints = new List<Transform>();
    public bool useChildrenAsSpawnPoints = true;

    void Start()
    {
        // If using children as spawn points, collect all child transforms
        if (useChildrenAsSpawnPoints)
        {
            // Clearing first drops points assigned in the Inspector. Iterating a Transform yields
            // only its direct children.
            spawnPoints.Clear();
            foreach (Transform child in transform)
            {
                spawnPoints.Add(child);
            }
        }

        Debug.Log($"SpawnManager initialized with {spawnPoints.Count} spawn points");
    }

    public Transform GetRandomSpawnPoint()
    {
        if (spawnPoints.Count == 0)
        {
            Debug.LogError("No spawn points defined!");
            // With no points, the manager's own transform is returned, so a teleport lands on the
            // manager instead of failing.
            return transform;
        }

        // The integer Random.Range excludes its maximum, so with three points the index is 0, 1 or
        // 2.
        int randomIndex = Random.Range(0, spawnPoints.Count);
        return spawnPoints[randomIndex];
    }

    public void TeleportToRandomSpawnPoint(GameObject objectToTeleport)
    {
        Transform randomSpawn = GetRandomSpawnPoint();
        objectToTeleport.transform.position = randomSpawn.position;
        objectToTeleport.transform.rotation = randomSpawn.rotation;
        Debug.Log($"Teleported {objectToTeleport.name} to spawn point at {randomSpawn.position}");
    }
}
