/*
 * Drives the catching and selling scripts through a scene. A right click through a main camera
 * catches the jellyfish it sees into an InventoryManager, a sell zone turns the inventory into
 * coins for the player's collider, and the coin labels and stats panel show the totals. Each test
 * builds its objects with Add, runs frames so the scripts' frame code sees input, and then checks
 * counts, destroyed objects and label text. Trigger events are sent by name with SendMessage
 * instead of by moving colliders.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class CatchAndSellTests : SceneTest
{
    /// <summary>
    /// The jellyfish is named after its rarity and gets a trigger sphere, so a catch has to
    /// register a trigger collider, not only a solid one.
    /// </summary>
    static Jellyfish Jelly(JellyfishRarity rarity, Vector3 position)
    {
        Jellyfish jelly = Add<Jellyfish>(rarity + " Jellyfish");
        jelly.rarity = rarity;
        jelly.transform.position = position;
        jelly.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        return jelly;
    }

    // A main camera at the origin looking along +z with a catcher, and a click at the screen centre.
    static InventoryManager Catcher()
    {
        GameObject view = new GameObject("Main Camera") { tag = "MainCamera" };
        view.AddComponent<Camera>();
        InventoryManager inventory = Add<InventoryManager>("Inventory");
        view.AddComponent<JellyfishCatcher>().inventory = inventory;
        // Only objects with x and y of 0 lie on the ray from this pointer.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        return inventory;
    }

    /// <summary>
    /// The button is pressed before the frame runs, so the catcher's frame code sees the press.
    /// </summary>
    static void Click(int button)
    {
        Input.PressMouseButton(button);
        Frames(1);
    }

    [Fact]
    public void RightClickCatchesTheJellyfishInSight()
    {
        InventoryManager inventory = Catcher();
        // Only the Rare one at (0, 0, 5) lies on the ray; the other two sit 3 units to either side
        // of it.
        Jellyfish rare = Jelly(JellyfishRarity.Rare, new Vector3(0f, 0f, 5f));
        Jellyfish common = Jelly(JellyfishRarity.Common, new Vector3(3f, 0f, 5f));
        Jellyfish epic = Jelly(JellyfishRarity.Epic, new Vector3(-3f, 0f, 5f));

        // Button 1 is the right mouse button.
        Click(1);

        Assert.Equal(1, inventory.jellyfishCounts[JellyfishRarity.Rare]);
        Assert.Equal(0, inventory.jellyfishCounts[JellyfishRarity.Common]);
        // The caught jellyfish compares equal to null because it was destroyed, as a destroyed
        // Unity object does; the missed Common one still exists.
        Assert.True(rare == null);
        Assert.False(common == null);
        // The value fields are 10, 25 and 50 for Common, Rare and Epic, and they hold for the two
        // jellyfish left in the water as well.
        Assert.Equal((10, 25, 50), (common.value, rare.value, epic.value));
    }

    [Fact]
    public void ClicksThatMissCatchNothing()
    {
        InventoryManager inventory = Catcher();
        // At z = 120 the jellyfish is on the ray but too far away for the first right click to
        // catch it.
        Jellyfish jelly = Jelly(JellyfishRarity.Epic, new Vector3(0f, 0f, 120f));
        Click(1);
        // Button 0 is the left click, which is also expected to catch nothing.
        Click(0);
        jelly.transform.position = new Vector3(0f, 0f, 5f);
        // A solid box at z = 3 now stands between the camera and the jellyfish at z = 5, so the
        // last right click should hit the rock and catch nothing.
        Add<BoxCollider>("Rock").transform.position = new Vector3(0f, 0f, 3f);
        Click(1);

        Assert.False(jelly == null);
        Assert.Equal(0, inventory.jellyfishCounts[JellyfishRarity.Epic]);
    }

    [Fact]
    public void PlayerInTheSellZoneSellsEverythingAndCoinsAccumulate()
    {
        InventoryManager inventory = Add<InventoryManager>("Inventory");
        CoinCounter counter = Add<CoinCounter>("Coins");
        counter.coinText = Add<TextMeshProUGUI>("Label");
        SellZone zone = Add<SellZone>("Sell Zone");
        // This collider is added with Player as Add's second argument, unlike the Fish collider
        // below, which the zone has to ignore.
        Collider player = Add<CharacterController>("Diver", "Player");
        Frames(1);
        foreach (JellyfishRarity rarity in new[] { JellyfishRarity.Common, JellyfishRarity.Common, JellyfishRarity.Common, JellyfishRarity.Rare, JellyfishRarity.Rare, JellyfishRarity.Epic })
        {
            inventory.AddJellyfish(rarity);
        }

        zone.gameObject.SendMessage("OnTriggerEnter", Add<SphereCollider>("Fish"));
        // A collider that is not the player starts no sale, so the coins stay at 0.
        Assert.Equal(0, inventory.totalCoins);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        // Three Common, two Rare and one Epic pay 23 in all. The second sale below shows that an
        // Epic pays 10, so the other five pay 13.
        Assert.Equal("COINS: 23", counter.coinText.text);
        // Selling empties every rarity count.
        Assert.All(inventory.jellyfishCounts.Values, count => Assert.Equal(0, count));

        inventory.AddJellyfish(JellyfishRarity.Epic);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        // Coins accumulate across sales: 23 plus 10 for the new Epic gives 33.
        Assert.Equal("COINS: 33", counter.coinText.text);
    }

    [Fact]
    public void CoinDisplayFollowsTheInventoryEveryFrame()
    {
        InventoryManager inventory = Add<InventoryManager>("Inventory");
        CoinDisplay display = Add<CoinDisplay>("Coins");
        display.coinText = Add<TextMeshProUGUI>("Label");
        Frames(1);
        // Nothing on the display is called here.
        inventory.totalCoins = 7;
        Frames(1);

        // The next frame alone brings the label up to the new total. The label uses the "Coins: "
        // form, not CoinCounter's upper-case one.
        Assert.Equal("Coins: 7", display.coinText.text);
    }

    [Fact]
    public void StatsPanelIsHiddenUntilShownAndListsTheCatch()
    {
        InventoryManager inventory = Add<InventoryManager>("Inventory");
        JellyfishUI stats = Add<JellyfishUI>("Stats");
        stats.jellyfishStatsText = Add<TextMeshProUGUI>("Text");
        inventory.AddJellyfish(JellyfishRarity.Rare);
        Frames(1);
        // After the first frame the stats text object is inactive, although a Rare has already
        // been counted.
        Assert.False(stats.jellyfishStatsText.gameObject.activeSelf);

        stats.ShowStatsUI();
        // The total starts at 0, so it ends at 40.
        stats.UpdateCoinsAfterSale(40);

        Assert.True(stats.jellyfishStatsText.gameObject.activeSelf);
        Assert.Equal(40, inventory.totalCoins);
        // The text lists the coins and then each rarity count, one line each, with every label in
        // bold tags.
        Assert.Equal("<b>Coins:</b> 40\n<b>Common:</b> 0\n<b>Rare:</b> 1\n<b>Epic:</b> 0", stats.jellyfishStatsText.text);
    }

    [Fact]
    public void SellManagerCountsByNameAndSellsOntoItsOwnTotal()
    {
        JellyfishSellManager manager = Add<JellyfishSellManager>("Sell Manager");
        Frames(1);
        // This manager keys rarities by their names.
        manager.AddJellyfish("Common");
        manager.AddJellyfish("Common");
        manager.AddJellyfish("Epic");
        // An unknown name such as Legendary is logged as a warning, and the total below shows that
        // it adds nothing.
        Assert.Contains("Warning: Invalid jellyfish rarity: Legendary", Logged(() => manager.AddJellyfish("Legendary")));

        // A player collider entering sells onto the manager's own total, which is read back with
        // GetTotalCoins instead of through an InventoryManager.
        manager.gameObject.SendMessage("OnTriggerEnter", Add<CharacterController>("Diver", "Player"));

        // The 22 comes from the two Common and the one Epic only.
        Assert.Equal(22, manager.GetTotalCoins());
    }
}
