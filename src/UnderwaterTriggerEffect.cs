using UnityEngine;

/// <summary>
/// Writes fog and camera offset every frame in both states, so other changes to fog or this
/// transform's local position are overwritten.
/// </summary>
public class UnderwaterTriggerEffect : MonoBehaviour
{
    private bool isUnderwater = false;
    public Color underwaterColor = new Color(0f, 0.4f, 0.7f, 0.5f);
    public float waveSpeed = 1f;
    public float waveAmount = 0.02f;

    private Color normalColor;
    private float initialFogDensity;
    private Vector3 originalPosition;

    private void Start()
    {
        // Store original values for when we exit water
        originalPosition = transform.localPosition;
        // Captured once at Start; this is the fog restored whenever not underwater.
        normalColor = RenderSettings.fogColor;
        initialFogDensity = RenderSettings.fogDensity;
    }

    private void Update()
    {
        // Only apply visual effects if player is underwater
        if (isUnderwater)
        {
            // Set underwater fog
            RenderSettings.fogColor = underwaterColor;
            // Density is fixed; only the colour is configurable.
            RenderSettings.fogDensity = 0.1f;

            // Add slight camera bobbing to simulate movement
            transform.localPosition = originalPosition +
                new Vector3(0, Mathf.Sin(Time.time * waveSpeed) * waveAmount, 0);
        }
        else
        {
            // Reset to normal
            RenderSettings.fogColor = normalColor;
            RenderSettings.fogDensity = initialFogDensity;
            transform.localPosition = originalPosition;
        }
    }

    public void SetUnderwater(bool underwater)
    {
        isUnderwater = underwater;
    }
}
