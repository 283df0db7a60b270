using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class UnderwaterEffect : MonoBehaviour
{
    public Volume globalVolume;
    private ColorAdjustments colorAdjustments;
    private DepthOfField depthOfField;

    private void Start()
    {
        // Get references to the volume components
        if (globalVolume != null && globalVolume.profile != null)
        {
            // A missing override leaves the field null; the apply and remove methods then skip it.
            globalVolume.profile.TryGet(out colorAdjustments);
            globalVolume.profile.TryGet(out depthOfField);
        }
    }

    /// <summary>
    /// This object must move into a Water-tagged collider; here the water is the other collider.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Check if the player or camera enters the water
        if (other.CompareTag("Water"))
        {
            ApplyUnderwaterEffects();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Check if the player or camera exits the water
        if (other.CompareTag("Water"))
        {
            RemoveUnderwaterEffects();
        }
    }

    private void ApplyUnderwaterEffects()
    {
        // Adjust the color adjustments
        if (colorAdjustments != null)
        {
            // Override also turns on the parameter's override state, so the value applies even if
            // unchecked in the profile.
            colorAdjustments.saturation.Override(-50f);
            colorAdjustments.colorFilter.Override(new Color(0.2f, 0.5f, 0.7f));
        }

        // Adjust the depth of field settings
        if (depthOfField != null)
        {
            // Mode is set on entry only; after exit it stays Gaussian with the 10 to 20 range
            // below.
            depthOfField.mode.Override(DepthOfFieldMode.Gaussian);
            depthOfField.gaussianStart.Override(1f);
            depthOfField.gaussianEnd.Override(5f);
        }
    }

    private void RemoveUnderwaterEffects()
    {
        // Reset the color adjustments to default values
        if (colorAdjustments != null)
        {
            // Resets to fixed values, not to what the profile held at Start.
            colorAdjustments.saturation.Override(0f);
            colorAdjustments.colorFilter.Override(Color.white);
        }

        // Reset the depth of field settings to default values
        if (depthOfField != null)
        {
            depthOfField.gaussianStart.Override(10f);
            depthOfField.gaussianEnd.Override(20f);
        }
    }
}
