using UnityEngine;
using System.Collections;

/// <summary>
/// Raycast harpoon that pulls the player toward the hit point, usable only after EnableHarpoon.
/// </summary>
public class PlayerHarpoon : MonoBehaviour
{
    public float harpoonRange = 50f;
    public float pullSpeed = 15f;
    /// <summary>
    /// -1 sets every bit, so the ray hits all layers, including the player's own colliders if the
    /// camera sits inside them.
    /// </summary>
    public LayerMask targetLayers = -1;  // Set to -1 to hit everything, or specify layers if needed
    public LineRenderer harpoonLine;
    public Color harpoonColor = Color.cyan;
    
    private Camera playerCamera;
    private bool harpoonEnabled = false;
    
    void Start()
    {
        // Get camera on Start
        playerCamera = Camera.main;
        
        if (playerCamera == null)
        {
            playerCamera = FindObjectOfType<Camera>();
            if (playerCamera == null)
            {
                Debug.LogError("No camera found for harpoon targeting!");
            }
        }
        
        if (harpoonLine != null)
        {
            harpoonLine.enabled = false;
            
            // Make the line more visible
            harpoonLine.startWidth = 0.3f;
            harpoonLine.endWidth = 0.1f;
            // If needed, set material color
            if (harpoonLine.material.color.a < 0.5f)
            {
                // Replaces the line material with a plain unlit one when the existing colour is
                // mostly transparent, so the line stays visible.
                Material lineMaterial = new Material(Shader.Find("Unlit/Color"));
                lineMaterial.color = harpoonColor;
                harpoonLine.material = lineMaterial;
            }
        }
        else
        {
            Debug.LogWarning("No Line Renderer assigned to Harpoon!");
        }
        
        // Stays off until bought; ShopManager calls EnableHarpoon on a successful purchase.
        harpoonEnabled = false;
    }

    void Update()
    {
        if (harpoonEnabled)
        {
            // Visualize the harpoon ray in the editor
            if (playerCamera != null)
            {
                Debug.DrawRay(playerCamera.transform.position, playerCamera.transform.forward * harpoonRange, Color.yellow);
            }
            
            if (Input.GetMouseButtonDown(0)) // Left click to fire
            {
                FireHarpoon();
            }
        }
    }
    
    public void EnableHarpoon()
    {
        harpoonEnabled = true;
        Debug.Log("Harpoon enabled! Click to fire.");
    }

    void FireHarpoon()
    {
        Debug.Log("Attempting to fire harpoon...");
        // The camera is looked up again here because it may have been missing at Start.
        if (playerCamera == null)
        {
            playerCamera = Camera.main;
            if (playerCamera == null)
            {
                Debug.LogError("No camera found for harpoon targeting!");
                return;
            }
        }
        
        RaycastHit hit;
        
        // The ray starts at the camera and follows its forward direction, so aiming follows the
        // view and not the player's body.
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, harpoonRange, targetLayers))
        {
            Debug.Log($"Harpoon hit: {hit.collider.gameObject.name} at distance: {hit.distance}");
            
            // Draw the harpoon line to the target point
            ShowHarpoonLine(hit.point);
            
            // Start pulling coroutine; a new pull replaces an earlier pull or line flash, which
            // would otherwise move the player too or hide this line
            StopAllCoroutines();
            StartCoroutine(PullToTarget(hit.point));
        }
        else
        {
            // No hit, draw a line to max range
            Vector3 endPoint = playerCamera.transform.position + playerCamera.transform.forward * harpoonRange;
            ShowHarpoonLine(endPoint);
            Debug.LogWarning("No valid target in range");
            
            // Flash the line briefly for feedback
            StartCoroutine(HideLineAfterDelay(0.5f));
        }
    }
    
    void ShowHarpoonLine(Vector3 endPoint)
    {
        if (harpoonLine != null)
        {
            // Calculate start position (harpoon emits from slightly in front of player)
            Vector3 startPos = playerCamera.transform.position + playerCamera.transform.forward * 0.5f;
            
            // Show and set the line positions
            harpoonLine.enabled = true;
            harpoonLine.SetPosition(0, startPos);
            harpoonLine.SetPosition(1, endPoint);
            
            Debug.Log($"Harpoon line drawn from {startPos} to {endPoint}");
        }
    }
    
    IEnumerator HideLineAfterDelay(float delay)
    {
        // After this delay the line is hidden even if a later miss redrew it; a later hit stops it.
        yield return new WaitForSeconds(delay);
        if (harpoonLine != null)
        {
            harpoonLine.enabled = false;
        }
    }

    IEnumerator PullToTarget(Vector3 targetPoint)
    {
        Debug.Log($"Starting pull to {targetPoint}");
        // Distance is measured from this object's position, not from the camera, to the target.
        float distance = Vector3.Distance(transform.position, targetPoint);
        float startTime = Time.time;
        float maxPullTime = 5f; // Safety timeout
        
        // Stops within 2 units or after 5 seconds; at pullSpeed 15 a 50 unit shot needs about 3.2
        // seconds.
        while (distance > 2f && Time.time - startTime < maxPullTime)
        {
            Vector3 direction = (targetPoint - transform.position).normalized;
            
            // Move player toward target
            CharacterController cc = GetComponent<CharacterController>();
            if (cc != null)
            {
                cc.Move(direction * pullSpeed * Time.deltaTime);
                Debug.Log("Moving with CharacterController");
            }
            else
            {
                transform.position += direction * pullSpeed * Time.deltaTime;
                Debug.Log("Moving with direct position change");
            }
            
            // Update the line
            if (harpoonLine != null)
            {
                // Only the start point follows the player; the end stays fixed on the hit point.
                Vector3 startPos = playerCamera.transform.position + playerCamera.transform.forward * 0.5f;
                harpoonLine.SetPosition(0, startPos);
            }
            
            // Check distance
            distance = Vector3.Distance(transform.position, targetPoint);
            Debug.Log($"Current distance to target: {distance}");
            yield return null;
        }
        
        // If we reached close enough or timed out
        if (harpoonLine != null)
        {
            harpoonLine.enabled = false;
        }
        
        Debug.Log("Pull completed");
    }
}
