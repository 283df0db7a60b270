using UnityEngine;

/// <summary>
/// Sends any Player-tagged collider entering this trigger to a random object tagged SpawnPoint. The
/// search runs on every entry and finds only active objects, so spawn points enabled or disabled at
/// runtime are taken into account.
/// </summary>
public class TeleportOnTouch : MonoBehaviour
{
    // This method is called when another collider enters the trigger collider attached to this GameObject
    private void OnTriggerEnter(Collider other)
    {
        // Check if the entering object has the specified tag (e.g., "Player")
        if (other.CompareTag("Player"))
        {
            // Find all GameObjects with a specific tag (e.g., "SpawnPoint")
            GameObject[] spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");

            // Check if there are any spawn points in the scene
            if (spawnPoints.Length > 0)
            {
                // Generate a random index to select a random spawn point
                int randomIndex = Random.Range(0, spawnPoints.Length);

                // Get the random spawn point
                GameObject randomSpawnPoint = spawnPoints[randomIndex];

                // Teleport the player to the position and rotation of the selected GameObject
                other.transform.position = randomSpawnPoint.transform.position;
                // Rotation is copied too, so the player ends up facing the spawn point's forward
                // direction.
                other.transform.rotation = randomSpawnPoint.transform.rotation;

                // Display a message indicating the player has been teleported
                Debug.Log("Player teleported to random spawn point: " + randomSpawnPoint.name);
            }
            else
            {
                // With no spawn points the player stays where it is.
                Debug.LogWarning("No GameObjects with tag 'SpawnPoint' found in the scene.");
            }
        }
    }
}
