/*
 * Makes a jellyfish wander inside the box bounds of waterVolume's collider. Each frame, Update
 * stretches its height with a sine pulse, steps toward targetPoint, clamps the position into the
 * cached bounds and turns toward the target. SetNewTargetPoint refreshes those bounds, picks the
 * next target and schedules a change 5 to 15 seconds later; getting closer than 0.5 to the target
 * also triggers a new pick. waterVolume needs a collider before Start runs.
 */
using UnityEngine;

public class JellyfishMovement : MonoBehaviour
{
    [Header("Movement Settings")]
    public float swimSpeed = 0.5f;
    public float turnSpeed = 1f;
    public float minY = 1f;
    public float maxY = 5f;
    public float wanderRadius = 10f; // Range for random movement
    
    [Header("Animation")]
    public float pulseSpeed = 1.5f;
    public float pulseAmount = 0.2f;
    
    public Transform waterVolume;
    
    private Vector3 targetPoint;
    private Vector3 baseScale;
    private float nextDirectionChange;
    private Bounds waterBounds;
    
    void Start()
    {
        // Kept so the pulse scales from the original size each frame instead of compounding on the
        // previous frame's scale.
        baseScale = transform.localScale;
        waterBounds = waterVolume.GetComponent<Collider>().bounds;
        SetNewTargetPoint();
    }
    
    void Update()
    {
        // Pulsing effect
        float pulse = Mathf.Sin(Time.time * pulseSpeed) * pulseAmount + 1f;
        // With pulseAmount 0.2 the height swings between 0.8 and 1.2 times its base, with one full
        // cycle about every 4.2 seconds at pulseSpeed 1.5.
        transform.localScale = new Vector3(baseScale.x, baseScale.y * pulse, baseScale.z);
        
        // Move toward target
        transform.position = Vector3.MoveTowards(transform.position, targetPoint, swimSpeed * Time.deltaTime);
        
        // Force position to stay within water bounds
        Vector3 clampedPosition = transform.position;
        clampedPosition.x = Mathf.Clamp(clampedPosition.x, waterBounds.min.x, waterBounds.max.x);
        clampedPosition.y = Mathf.Clamp(clampedPosition.y, waterBounds.min.y, waterBounds.max.y);
        clampedPosition.z = Mathf.Clamp(clampedPosition.z, waterBounds.min.z, waterBounds.max.z);
        transform.position = clampedPosition;
        
        // Rotate to face movement direction
        if ((targetPoint - transform.position).magnitude > 0.1f)
        {
            // The 0.1 guard keeps LookRotation from getting a near-zero vector once the jellyfish
            // sits on its target.
            Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, turnSpeed * Time.deltaTime);
        }
        
        // Change direction periodically or when reaching target
        if (Time.time > nextDirectionChange || Vector3.Distance(transform.position, targetPoint) < 0.5f)
        {
            SetNewTargetPoint();
        }
    }
    
    void SetNewTargetPoint()
    {
        // Double check water volume reference
        if (waterVolume == null || waterVolume.GetComponent<Collider>() == null)
        {
            Debug.LogError("Water volume is missing or has no collider!");
            // Returns without touching targetPoint or nextDirectionChange, so once that deadline
            // has passed, Update calls this again every frame.
            return;
        }
        
        // Get fresh bounds in case they've changed
        waterBounds = waterVolume.GetComponent<Collider>().bounds;
        
        // Generate a random point WITHIN the actual water bounds
        float x = Random.Range(waterBounds.min.x + 0.5f, waterBounds.max.x - 0.5f);
        // Height is measured up from the water's floor: with min.y 0 and size.y 8, minY 1 and maxY
        // 5 give a range of 1 to 5, while a volume 3 deep caps it at 2.5.
        float y = Random.Range(waterBounds.min.y + minY, waterBounds.min.y + Mathf.Min(maxY, waterBounds.size.y - 0.5f));
        float z = Random.Range(waterBounds.min.z + 0.5f, waterBounds.max.z - 0.5f);
        
        targetPoint = new Vector3(x, y, z);
        
        // Final sanity check
        if (!waterBounds.Contains(targetPoint))
        {
            Debug.LogWarning("Target point outside water bounds! Adjusting...");
            targetPoint = waterBounds.ClosestPoint(targetPoint);
        }
        
        // Set next direction change
        nextDirectionChange = Time.time + Random.Range(5f, 15f);
    }
    
    void OnDrawGizmos()
    {
        // Draw water bounds
        if (waterVolume != null)
        {
            Gizmos.color = Color.blue;
            Bounds bounds = waterVolume.GetComponent<Collider>().bounds;
            Gizmos.DrawWireCube(bounds.center, bounds.size);
            
            // Draw target point
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(targetPoint, 0.2f);
        }
    }
}
