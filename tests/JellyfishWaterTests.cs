/*
 * Tests how jellyfish fill and move in a water volume. The spawner keeps each type at its max
 * count inside the volume's box, keeps to a total cap when asked to spawn, keeps spawns clear of
 * other colliders, and spawns nothing when the water or the prefab is missing. Each jellyfish
 * swims inside the water and pulses, and flees a player who comes near. Random.InitState fixes the
 * random draws, so each run places the same jellyfish.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JellyfishWaterTests : SceneTest
{
    // A water volume as a scene would place it, with one jellyfish type per max count.
    static JellyfishSpawner Water(params int[] maxCounts)
    {
        // Layer 4 is Unity's built-in Water layer. The 10 by 6 by 10 trigger box at the origin
        // spans -5 to 5 in x and z and -3 to 3 in y.
        GameObject water = new GameObject("Water") { layer = 4 };
        BoxCollider box = water.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(10f, 6f, 10f);
        JellyfishSpawner spawner = water.AddComponent<JellyfishSpawner>();
        spawner.waterVolume = water.transform;
        foreach (int maxCount in maxCounts)
        {
            GameObject prefab = Engine.Prefab("Jellyfish");
            prefab.AddComponent<Jellyfish>();
            // Every type gets the same name, Type, and this is the name the missing-prefab error
            // reports below.
            spawner.jellyfishTypes.Add(new JellyfishType { prefab = prefab, name = "Type", maxCount = maxCount });
        }
        return spawner;
    }

    [Fact]
    public void SpawnerFillsTheWaterPerTypeAndReplacesACaughtJellyfish()
    {
        Random.InitState(1);
        JellyfishSpawner spawner = Water(2, 3);
        // Bounds is a struct, so this is a copy taken before any frame runs; it stays valid
        // because the water never moves.
        Bounds water = spawner.GetComponent<Collider>().bounds;
        Frames(50);

        Assert.Equal(2, spawner.jellyfishTypes[0].instances.Count);
        Assert.Equal(3, spawner.jellyfishTypes[1].instances.Count);
        foreach (GameObject jelly in spawner.jellyfishTypes[1].instances)
        {
            // Each spawned jellyfish's movement points back at the spawner's own transform as its
            // water.
            Assert.Same(spawner.transform, jelly.GetComponent<JellyfishMovement>().waterVolume);
            Assert.True(jelly.GetComponent<SphereCollider>().isTrigger);
            Assert.True(water.Contains(jelly.transform.position));
        }

        GameObject caught = spawner.jellyfishTypes[0].instances[0];
        // A jellyfish destroyed from outside must still be noticed. Twenty frames later the list
        // holds 2 again, with a new object in place of the destroyed one.
        Object.Destroy(caught);
        Frames(20);

        Assert.Equal(2, spawner.jellyfishTypes[0].instances.Count);
        Assert.DoesNotContain(caught, spawner.jellyfishTypes[0].instances);
    }

    [Fact]
    public void SpawningOnDemandKeepsToTheTypeAndTotalCaps()
    {
        Random.InitState(2);
        JellyfishSpawner spawner = Water(2, 2);
        // Two per type would allow 4 jellyfish, but the total cap of 3 is lower.
        spawner.totalMaxJellyfish = 3;
        Bounds water = spawner.GetComponent<Collider>().bounds;
        Frames(1);

        List<GameObject> spawned = new List<GameObject> { spawner.SpawnSpecificJellyfish(0), spawner.SpawnSpecificJellyfish(0) };
        // A third jellyfish of type 0 is refused by its type cap of 2, so the call returns null.
        Assert.Null(spawner.SpawnSpecificJellyfish(0));
        spawned.Add(spawner.SpawnSpecificJellyfish(1));
        // Type 1 still has room for one more, but the total has reached 3, so the total cap
        // refuses this one.
        Assert.Null(spawner.SpawnSpecificJellyfish(1));
        Assert.All(spawned, jelly => Assert.True(water.Contains(jelly.transform.position)));
        // Index 2 is past the two types, so an error is logged and null is returned.
        Assert.Contains("Error: Invalid jellyfish type index: 2", Logged(() => Assert.Null(spawner.SpawnSpecificJellyfish(2))));

        spawner.ClearAllJellyfish();
        // The check comes after a frame, so a removal deferred to the end of the frame still
        // counts.
        Frames(1);

        Assert.All(spawned, jelly => Assert.True(jelly == null));
    }

    [Fact]
    public void SpawnedJellyfishKeepClearOfARock()
    {
        Random.InitState(1);
        JellyfishSpawner spawner = Water(8);
        spawner.spawnHeightOffset = 1.5f;
        // The rock, 10 by 1 by 10 at y = -2.5, spans y from -3 to -2 and covers the whole floor of
        // the water. Any spawn near the bottom therefore lies close to it.
        BoxCollider rock = Add<BoxCollider>("Rock");
        rock.transform.position = new Vector3(0f, -2.5f, 0f);
        rock.size = new Vector3(10f, 1f, 10f);
        Frames(1);

        for (int i = 0; i < 8; i++)
        {
            Vector3 position = spawner.SpawnSpecificJellyfish(0).transform.position;
            // Each spawn must be farther than collisionCheckRadius from the rock's nearest point;
            // the position string serves as the failure message.
            Assert.True(Vector3.Distance(rock.bounds.ClosestPoint(position), position) > spawner.collisionCheckRadius, position.ToString());
        }
    }

    [Fact]
    public void SpawnerWithoutWaterOrPrefabSpawnsNothing()
    {
        // Two spawners run side by side, each broken in a different way; both errors appear in the
        // one log, and neither spawner gets an instance.
        JellyfishSpawner noWater = Water(1);
        noWater.waterVolume = null;
        JellyfishSpawner noPrefab = Water(1);
        noPrefab.jellyfishTypes[0].prefab = null;

        string log = Logged(() => Frames(20));

        Assert.Contains("Error: Water volume is missing or has no collider!", log);
        Assert.Contains("Error: Jellyfish prefab is missing for type: Type", log);
        Assert.Empty(noWater.jellyfishTypes[0].instances);
        Assert.Empty(noPrefab.jellyfishTypes[0].instances);
    }

    [Fact]
    public void JellyfishSwimsInsideTheWaterAndPulses()
    {
        Random.InitState(3);
        JellyfishMovement jelly = Add<JellyfishMovement>("Jelly");
        // Water() with no arguments gives a volume with no jellyfish types, so this is the only
        // jellyfish in it.
        jelly.waterVolume = Water().transform;
        // x = 40 is far outside the box, whose x runs only up to 5.
        jelly.transform.position = new Vector3(40f, 0f, 0f);

        Frames(1);
        // One frame brings it back to x = 5, the edge of the box.
        Assert.Equal(5f, jelly.transform.position.x);

        for (int frame = 0; frame < 10; frame++)
        {
            Vector3 before = jelly.transform.position;
            Engine.Step(0.1f);
            // Each 0.1 step must move it swimSpeed × 0.1, to three decimal places, so its speed
            // stays constant while it swims inside.
            Assert.Equal(jelly.swimSpeed * 0.1f, Vector3.Distance(before, jelly.transform.position), 3);
        }
        // The pulse changes the y scale but never the x scale, and swimming turns the body away
        // from the identity rotation.
        Assert.NotEqual(1f, jelly.transform.localScale.y);
        Assert.Equal(1f, jelly.transform.localScale.x);
        Assert.NotEqual(Quaternion.identity, jelly.transform.rotation);
    }

    [Fact]
    public void JellyfishFleesOnlyANearbyPlayer()
    {
        Transform player = new GameObject("Player").transform;
        JellyfishEscape near = Add<JellyfishEscape>("Near");
        near.player = player;
        // The player stands at the origin: Near is 2 units away along +x, and Far is 8 units away
        // along +z.
        near.transform.position = new Vector3(2f, 0f, 0f);
        JellyfishEscape far = Add<JellyfishEscape>("Far");
        far.player = player;
        far.transform.position = new Vector3(0f, 0f, 8f);

        Frames(1, 0.5f);

        // In that one frame Near moves 1.5 units straight away from the player, from x = 2 to x =
        // 3.5. Far, 8 units away, doesn't move, so the flee distance lies between 2 and 8.
        Assert.Equal("(3.50, 0.00, 0.00)", near.transform.position.ToString());
        Assert.Equal("(0.00, 0.00, 8.00)", far.transform.position.ToString());
    }
}
