using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-type spawn settings; instances tracks live objects so maxCount can be enforced.
/// </summary>
[System.Serializable]
public class JellyfishType
{
    public GameObject prefab;           // The jellyfish prefab to spawn
    public string name;                 // Name of this jellyfish type
    public int maxCount = 10;           // Maximum number of this type allowed
    /// <summary>
    /// Compared with Random.value, so 1 always passes and 0 almost never does.
    /// </summary>
    public float spawnChance = 1.0f;    // Probability of spawning (0-1)
    public float minSpawnDelay = 0.1f;  // Minimum time between spawns
    public float maxSpawnDelay = 0.5f;  // Maximum time between spawns
    
    [HideInInspector]
    public List<GameObject> instances = new List<GameObject>(); // Active instances
}

/// <summary>
/// Runs one spawn coroutine per type, capped per type and by a shared total, placing each jellyfish
/// away from obstacles inside the water bounds.
/// </summary>
public class JellyfishSpawner : MonoBehaviour
{
    public List<JellyfishType> jellyfishTypes = new List<JellyfishType>();
    public int totalMaxJellyfish = 30;  // Maximum combined jellyfish
    public bool continuousSpawning = true;
    
    public Transform waterVolume;
    
    [Header("Collision Detection")]
    public LayerMask collisionLayers;   // Which layers to check for collisions
    public float collisionCheckRadius = 1f;  // Radius to check for collisions
    public int maxSpawnAttempts = 30;   // Maximum attempts to find a valid spawn point
    public float spawnHeightOffset = 0.5f;   // Height above detected collision surfaces
    
    // Private variables
    private List<GameObject> allJellyfish = new List<GameObject>();
    /// <summary>
    /// Holds the candidates from the latest search only, for gizmo drawing.
    /// </summary>
    private List<Vector3> debugSpawnPositions = new List<Vector3>(); // Store positions for debugging
    
    [Header("Spawn Distribution")]
    public bool visualizeSpawnPoints = true;   // Show spawn points in scene view
    public bool useSpawnZones = false;          // Use zones to control spawn density
    public Transform[] spawnZones;              // Areas where spawning is allowed/preferred
    [Range(0, 1)] public float edgeSpawnChance = 0.3f; // Chance to spawn near water boundaries
    
    private Bounds waterBounds;
    
    void Start()
    {
        // Check if water volume exists
        if (waterVolume == null || waterVolume.GetComponent<Collider>() == null)
        {
            Debug.LogError("Water volume is missing or has no collider!");
            return;
        }
        
        // Get water bounds
        waterBounds = waterVolume.GetComponent<Collider>().bounds;
        
        // If no layers specified, use default physics layers
        if (collisionLayers.value == 0)
        {
            // An empty mask would make CheckSphere never detect anything, so this falls back to
            // the Default and Terrain layers.
            collisionLayers = LayerMask.GetMask("Default", "Terrain");
            Debug.Log("No collision layers specified, using Default and Terrain");
        }
        
        if (jellyfishTypes.Count == 0)
        {
            Debug.LogWarning("No jellyfish types configured in the spawner!");
            return;
        }
        
        // Start spawning coroutines for each jellyfish type
        foreach (var type in jellyfishTypes)
        {
            // Each type spawns on its own timer, so types interleave and compete for the shared
            // totalMaxJellyfish.
            StartCoroutine(SpawnJellyfishRoutine(type));
        }
    }
    
    IEnumerator SpawnJellyfishRoutine(JellyfishType jellyfishType)
    {
        if (jellyfishType.prefab == null)
        {
            Debug.LogError("Jellyfish prefab is missing for type: " + jellyfishType.name);
            yield break;
        }
        
        // Initial delay
        yield return new WaitForSeconds(Random.Range(0f, 1f));
        
        // With continuousSpawning off, the loop ends once the type reaches maxCount, so caught
        // jellyfish are not replaced after that.
        do
        {
            // Check if we should spawn
            if (jellyfishType.instances.Count < jellyfishType.maxCount && 
                allJellyfish.Count < totalMaxJellyfish && 
                Random.value <= jellyfishType.spawnChance)
            {
                // The per-type and total caps are checked before cleanup, so destroyed objects
                // still count until the next pass.
                SpawnSingleJellyfish(jellyfishType);
            }
            
            // Clean up any destroyed jellyfish
            CleanupDestroyedJellyfish();
            
            // Wait before spawning next jellyfish
            yield return new WaitForSeconds(Random.Range(jellyfishType.minSpawnDelay, jellyfishType.maxSpawnDelay));
        }
        while (continuousSpawning || jellyfishType.instances.Count < jellyfishType.maxCount);
    }
    
    /// <summary>
    /// Tries up to maxSpawnAttempts random points, returning the first one clear of collisionLayers
    /// or a nudged point that is clear and stays in the water, with a random point as the last resort.
    /// </summary>
    Vector3 FindValidSpawnPosition()
    {
        // Clear debug list before finding new position
        debugSpawnPositions.Clear();
        
        for (int attempt = 0; attempt < maxSpawnAttempts; attempt++)
        {
            Vector3 candidatePosition;
            
            // Determine if we should use spawn zones
            if (useSpawnZones && spawnZones != null && spawnZones.Length > 0)
            {
                // Choose a random spawn zone
                Transform zone = spawnZones[Random.Range(0, spawnZones.Length)];
                if (zone != null && zone.GetComponent<Collider>() != null)
                {
                    // Get zone bounds and generate position within
                    Bounds zoneBounds = zone.GetComponent<Collider>().bounds;
                    candidatePosition = GetRandomPositionInBounds(zoneBounds);
                }
                else
                {
                    // Fallback to water bounds
                    candidatePosition = GetRandomPositionInBounds(waterBounds);
                }
            }
            else
            {
                // No zones, use general water bounds with edge bias
                candidatePosition = GetRandomPositionInBounds(waterBounds);
            }
            
            // Store this position for visualization
            if (visualizeSpawnPoints)
            {
                // Only the current search's attempts are kept, since the list is cleared at the
                // start of each search.
                debugSpawnPositions.Add(candidatePosition);
            }
            
            // Check for collisions at this position
            if (!Physics.CheckSphere(candidatePosition, collisionCheckRadius, collisionLayers))
            {
                return candidatePosition; // Found a clear spot
            }
            
            // If we have a collision, try to find space ABOVE the collision
            // Raycast up and around to find a valid surface
            for (int i = 0; i < 6; i++)
            {
                Vector3 direction = Random.onUnitSphere;
                RaycastHit hit;
                
                if (Physics.Raycast(candidatePosition, direction, out hit, 20f, collisionLayers))
                {
                    // Hit a surface, position above it
                    Vector3 adjustedPosition = hit.point + (hit.normal * spawnHeightOffset);
                    
                    // Check if this modified position is still within water bounds and clear
                    if (IsInsideWaterBounds(adjustedPosition) && !Physics.CheckSphere(adjustedPosition, collisionCheckRadius, collisionLayers))
                    {
                        return adjustedPosition;
                    }
                }
            }
        }
        
        // Couldn't find a valid spot
        Debug.LogWarning("Failed to find valid spawn position after " + maxSpawnAttempts + " attempts");
        
        // Last resort: return a guaranteed position somewhere in the water
        return new Vector3(
            Random.Range(waterBounds.min.x, waterBounds.max.x),
            Random.Range(waterBounds.min.y, waterBounds.max.y),
            Random.Range(waterBounds.min.z, waterBounds.max.z)
        );
    }
    
    /// <summary>
    /// Picks a point near one of the six faces with probability edgeSpawnChance, otherwise anywhere
    /// inside with a 0.2 margin.
    /// </summary>
    Vector3 GetRandomPositionInBounds(Bounds bounds)
    {
        // Determine if we should bias toward edges (less likely to spawn at very center)
        if (Random.value < edgeSpawnChance)
        {
            // Generate position near an edge
            int edge = Random.Range(0, 6); // Pick one of the 6 faces
            
            Vector3 position = bounds.center;
            // The 0.5 to 1.5 inset keeps edge spawns inside; for a bounds thinner than 3 on an
            // axis the point can cross to the opposite side.
            float margin = Random.Range(0.5f, 1.5f); // Distance from edge
            
            switch (edge)
            {
                case 0: // Left face
                    position.x = bounds.min.x + margin;
                    position.y = Random.Range(bounds.min.y, bounds.max.y);
                    position.z = Random.Range(bounds.min.z, bounds.max.z);
                    break;
                case 1: // Right face
                    position.x = bounds.max.x - margin;
                    position.y = Random.Range(bounds.min.y, bounds.max.y);
                    position.z = Random.Range(bounds.min.z, bounds.max.z);
                    break;
                case 2: // Bottom face
                    position.x = Random.Range(bounds.min.x, bounds.max.x);
                    position.y = bounds.min.y + margin;
                    position.z = Random.Range(bounds.min.z, bounds.max.z);
                    break;
                case 3: // Top face
                    position.x = Random.Range(bounds.min.x, bounds.max.x);
                    position.y = bounds.max.y - margin;
                    position.z = Random.Range(bounds.min.z, bounds.max.z);
                    break;
                case 4: // Front face
                    position.x = Random.Range(bounds.min.x, bounds.max.x);
                    position.y = Random.Range(bounds.min.y, bounds.max.y);
                    position.z = bounds.min.z + margin;
                    break;
                case 5: // Back face
                    position.x = Random.Range(bounds.min.x, bounds.max.x);
                    position.y = Random.Range(bounds.min.y, bounds.max.y);
                    position.z = bounds.max.z - margin;
                    break;
            }
            
            return position;
        }
        else
        {
            // Generate position anywhere within bounds
            float margin = 0.2f; // Small margin to avoid spawning exactly on boundary
            
            // Random.Range with min above max still returns a value between them, so a bounds
            // thinner than 0.4 still gives a point.
            return new Vector3(
                Random.Range(bounds.min.x + margin, bounds.max.x - margin),
                Random.Range(bounds.min.y + margin, bounds.max.y - margin),
                Random.Range(bounds.min.z + margin, bounds.max.z - margin)
            );
        }
    }
    
    bool IsInsideWaterBounds(Vector3 position)
    {
        return waterBounds.Contains(position);
    }
    
    void SpawnSingleJellyfish(JellyfishType jellyfishType)
    {
        // Use the collision-aware spawn position finder
        Vector3 spawnPosition = FindValidSpawnPosition();
        
        // Create rotation
        Quaternion spawnRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
        
        // Instantiate the jellyfish
        GameObject jelly = Instantiate(jellyfishType.prefab, spawnPosition, spawnRotation);
        
        // Ensure jellyfish has required components
        JellyfishMovement movementScript = jelly.GetComponent<JellyfishMovement>();
        // A missing movement script is added, and its waterVolume is assigned before its Start
        // runs, which that Start needs.
        if (movementScript == null)
        {
            movementScript = jelly.AddComponent<JellyfishMovement>();
        }
        
        // Set water volume reference
        movementScript.waterVolume = waterVolume;
        
        // Make sure jellyfish has a collider (for catching mechanics)
        if (jelly.GetComponent<Collider>() == null)
        {
            SphereCollider collider = jelly.AddComponent<SphereCollider>();
            collider.radius = 0.5f;
            // The added collider is a trigger, so it does not push other objects, but raycasts
            // still hit it when queries include triggers.
            collider.isTrigger = true;
        }
        
        // Track the new jellyfish
        jellyfishType.instances.Add(jelly);
        allJellyfish.Add(jelly);
    }
    
    /// <summary>
    /// Destroyed objects compare equal to null in Unity, so this drops caught jellyfish and frees
    /// their slots under the caps.
    /// </summary>
    void CleanupDestroyedJellyfish()
    {
        // Remove null references from all jellyfish list
        allJellyfish.RemoveAll(item => item == null);
        
        // Remove null references from each type
        foreach (var type in jellyfishTypes)
        {
            type.instances.RemoveAll(item => item == null);
        }
    }
    
    // Public method to manually clear all jellyfish
    public void ClearAllJellyfish()
    {
        foreach (var jelly in allJellyfish)
        {
            if (jelly != null)
            {
                Destroy(jelly);
            }
        }
        
        // The lists are cleared at once because Destroy only takes effect at the end of the frame.
        allJellyfish.Clear();
        
        foreach (var type in jellyfishTypes)
        {
            type.instances.Clear();
        }
    }
    
    // Public method to manually spawn a specific jellyfish
    public GameObject SpawnSpecificJellyfish(int typeIndex)
    {
        if (typeIndex < 0 || typeIndex >= jellyfishTypes.Count)
        {
            Debug.LogError("Invalid jellyfish type index: " + typeIndex);
            return null;
        }
        
        var type = jellyfishTypes[typeIndex];
        
        // Returns null at either cap, so callers must handle a null result.
        if (type.instances.Count >= type.maxCount || allJellyfish.Count >= totalMaxJellyfish)
        {
            return null;
        }
        
        SpawnSingleJellyfish(type);
        // SpawnSingleJellyfish always appends, so the last entry is the new object.
        return type.instances[type.instances.Count - 1]; // Return the newly spawned jellyfish
    }
    
    // Draw water bounds and spawn areas in the editor
    private void OnDrawGizmosSelected()
    {
        if (waterVolume != null && waterVolume.GetComponent<Collider>() != null)
        {
            Bounds bounds = waterVolume.GetComponent<Collider>().bounds;
            Gizmos.color = new Color(0, 0.5f, 1, 0.3f); // Semi-transparent blue
            Gizmos.DrawCube(bounds.center, bounds.size);
        }
            
        // Draw spawn zones if enabled
        if (useSpawnZones && spawnZones != null)
        {
            foreach (var zone in spawnZones)
            {
                if (zone != null && zone.GetComponent<Collider>() != null)
                {
                    Bounds zoneBounds = zone.GetComponent<Collider>().bounds;
                    Gizmos.color = new Color(0, 1, 0.5f, 0.3f); // Semi-transparent green
                    Gizmos.DrawCube(zoneBounds.center, zoneBounds.size);
                }
            }
        }
            
        // Draw recent spawn positions (only in play mode)
        if (Application.isPlaying && visualizeSpawnPoints)
        {
            foreach (var pos in debugSpawnPositions)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawSphere(pos, 0.2f);
            }
        }
    }
}
