using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One-shot countdown: a Player entering starts it, further entries are ignored until it expires,
/// after which it can start again.
/// </summary>
public class TimerTeleport : MonoBehaviour
{
    public Transform returnPoint; // Point to return the player to after timer expires
    public TimerUI timerUI;

    public float timeInSeconds = 30f; // Time in seconds before returning player
    private bool timerStarted = false;
    private float timer;
    private GameObject player;

    private void OnTriggerEnter(Collider other)
    {
        if (!timerStarted && other.CompareTag("Player"))
        {
            player = other.gameObject; // Store reference to player
            timer = timeInSeconds;
            timerStarted = true;

            if (timerUI != null)
            {
                timerUI.ShowTimerUI(true);
                timerUI.UpdateTimer(timer);
            }
        }
    }

    private void Update()
    {
        if (timerStarted)
        {
            // Scaled deltaTime, so the countdown freezes while timeScale is 0.
            timer -= Time.deltaTime;

            if (timerUI != null)
            {
                timerUI.UpdateTimer(timer);
            }

            // Time's up, return the player back to the return point
            if (timer <= 0f)
            {
                // The timer may overshoot below zero by up to one frame's delta; the display then
                // reads 0s.
                TeleportPlayer();
                timerStarted = false; // Stop the timer

                if (timerUI != null)
                {
                    timerUI.ShowTimerUI(false);
                }
            }
        }
    }

    private void TeleportPlayer()
    {
        if (player != null && returnPoint != null)
        {
            // Only position is restored; rotation is kept, unlike the spawn-point teleports.
            player.transform.position = returnPoint.position;
        }
    }
}
