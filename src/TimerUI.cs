using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TimerUI : MonoBehaviour
{
    public TextMeshProUGUI timerText;
    // Method to show/hide the timer UI element
    public void ShowTimerUI(bool show)
    {
        if (timerText != null)
        {
            timerText.gameObject.SetActive(show);
        }
    }

    // Method to update the timer UI element with the current time
    public void UpdateTimer(float timeLeft)
    {
        if (timerText != null)
        {
            // Ceiling keeps the count honest: 29.2 shows 30s, and 0s appears only once time is at
            // or below zero.
            timerText.text = $"<b>Time Left:</b> {Mathf.CeilToInt(timeLeft)}s";
        }
    }
}
