using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Sends the player to the underwater spawn point and returns them to returnPoint when the
/// countdown reaches zero.
/// </summary>
public class SceneChangerWithTimer : MonoBehaviour
{
    public float underwaterTime = 60f; // Adjust time limit for underwater scene
    private float currentTime;        // Tracks the remaining time
    private bool isUnderwater = false; // Tracks if the player is in the underwater scene
    public TextMeshProUGUI timerText; // Reference to the TextMeshPro displaying time
    public Transform returnPoint;     // Reference to a GameObject's transform for the return point
    public GameObject player;         // Reference to the player GameObject

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Find the spawn point in the scene by tag and teleport the player
            GameObject spawnPoint = GameObject.FindWithTag("SpawnPoint");
            if (spawnPoint != null)
            {
                Debug.Log("Teleporting player to spawn point.");
                // Moving a CharacterController this way can be overridden by the controller on the
                // next move; this script sets the transform directly.
                other.transform.position = spawnPoint.transform.position;
                other.transform.rotation = spawnPoint.transform.rotation;
                // Entering the trigger again restarts the countdown at the full time.
                StartUnderwaterTimer();
            }
            else
            {
                Debug.LogWarning("No GameObject with tag 'SpawnPoint' found in the scene.");
            }
        }
    }

    private void Update()
    {
        if (isUnderwater)
        {
            currentTime -= Time.deltaTime; // Countdown the timer

            // Update the timer display
            if (timerText != null)
            {
                // Rounds up, so 0.2 seconds left still shows "1s" until the timer ends.
                timerText.text = $"Time Left: {Mathf.CeilToInt(currentTime)}s";
            }

            // If the timer runs out, teleport back to the return point
            if (currentTime <= 0)
            {
                EndUnderwaterTimer();
            }
        }
    }

    public void StartUnderwaterTimer()
    {
        isUnderwater = true;
        currentTime = underwaterTime; // Reset the timer
        Debug.Log("Timer Started: " + currentTime); // Debug timer start

        if (timerText != null)
        {
            timerText.text = $"Time Left: {Mathf.CeilToInt(currentTime)}s"; // Initial text display
        }
    }

    private void EndUnderwaterTimer()
    {
        isUnderwater = false;
        Debug.Log("Timer Ended.");

        // Teleport the player back to the return point
        if (player != null && returnPoint != null)
        {
            // Uses the assigned player reference, which may differ from the collider that started
            // the dive.
            player.transform.position = returnPoint.position;  // Set position to return point
            player.transform.rotation = returnPoint.rotation;  // Optionally set rotation to face the same direction as the return point
        }

        if (timerText != null)
        {
            timerText.text = "Time's up!"; // Final text when timer ends
        }
    }
}
