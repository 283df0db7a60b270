/*
 * Tests buying and firing the harpoon. The shop opens when the player's collider enters the shop
 * zone, spends coins from the InventoryManager and enables the harpoon. The harpoon then casts
 * along the camera's view, draws its line and pulls the diver toward what it hits. Each shot is a
 * left click pressed before a frame; the line's end point and the diver's final z show where the
 * cast stopped and how far the pull went.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopAndHarpoonTests : SceneTest
{
    // A diver with a harpoon and a line, whose main camera is a child at its own position.
    static PlayerHarpoon Diver()
    {
        PlayerHarpoon harpoon = Add<PlayerHarpoon>("Diver", "Player");
        harpoon.gameObject.AddComponent<CharacterController>();
        harpoon.harpoonLine = harpoon.gameObject.AddComponent<LineRenderer>();
        GameObject view = new GameObject("Main Camera") { tag = "MainCamera" };
        view.AddComponent<Camera>();
        view.transform.SetParent(harpoon.transform);
        return harpoon;
    }

    /// <summary>
    /// Builds an inventory holding the given coins, a coin counter, a shop with its panel, coin
    /// text and buy button, and a shop zone.
    /// </summary>
    static ShopManager Shop(int coins)
    {
        Add<InventoryManager>("Inventory").totalCoins = coins;
        Add<CoinCounter>("Coins").coinText = Add<TextMeshProUGUI>("Coin Label");
        ShopManager shop = Add<ShopManager>("Shop");
        shop.shopPanel = new GameObject("Panel");
        shop.playerCoinsText = Add<TextMeshProUGUI>("Your Coins");
        shop.buyHarpoonButton = Add<Button>("Buy");
        Add<ShopZone>("Shop Zone");
        return shop;
    }

    [Fact]
    public void PlayerBuysTheHarpoonInTheShop()
    {
        ShopManager shop = Shop(25);
        PlayerHarpoon harpoon = Diver();
        // The cursor starts locked and hidden, so opening the shop and leaving it must change the
        // cursor and then restore it.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Frames(1);
        GameObject zone = Object.FindObjectOfType<ShopZone>().gameObject;

        zone.SendMessage("OnTriggerEnter", harpoon.GetComponent<Collider>());
        Assert.True(shop.shopPanel.activeSelf && Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Assert.Equal("YOUR COINS: 25", shop.playerCoinsText.text);
        // 25 coins are enough, so the button is enabled.
        Assert.True(shop.buyHarpoonButton.interactable);

        Assert.Contains("Harpoon enabled! Click to fire.", Logged(() => shop.buyHarpoonButton.onClick.Invoke()));
        // The harpoon costs 20: the 25 coins drop to 5, both in the shop and on the CoinCounter.
        Assert.Equal("YOUR COINS: 5", shop.playerCoinsText.text);
        Assert.Equal("COINS: 5", Object.FindObjectOfType<CoinCounter>().coinText.text);
        // Once the harpoon is bought, the button turns off.
        Assert.False(shop.buyHarpoonButton.interactable);

        zone.SendMessage("OnTriggerExit", harpoon.GetComponent<Collider>());
        // Leaving the zone closes the panel, hides the cursor and locks it again.
        Assert.False(shop.shopPanel.activeSelf || Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        ShopManager shop = Shop(10);
        Frames(1);
        shop.OpenShop();
        // 10 coins are short of the 20 price, so the button opens disabled.
        Assert.False(shop.buyHarpoonButton.interactable);

        // Invoking onClick directly skips the interactable flag, so the purchase checks the coins
        // itself: it logs a message and leaves the 10 coins.
        Assert.Contains("Not enough coins", Logged(() => shop.buyHarpoonButton.onClick.Invoke()));
        Assert.Equal("YOUR COINS: 10", shop.playerCoinsText.text);
    }

    [Fact]
    public void HarpoonHitPullsTheDiverToTheTarget()
    {
        PlayerHarpoon harpoon = Diver();
        Add<BoxCollider>("Rock").transform.position = new Vector3(0f, 0f, 20f);
        Frames(1);
        // The harpoon is enabled directly here, without going through the shop.
        harpoon.EnableHarpoon();

        Input.PressMouseButton(0);
        Frames(1);
        Assert.True(harpoon.harpoonLine.enabled);
        // The cast ends at 19.5, the near face of the rock centred at z = 20.
        Assert.Equal("(0.00, 0.00, 19.50)", harpoon.harpoonLine.GetPosition(1).ToString());
        Frames(20);

        Assert.False(harpoon.harpoonLine.enabled);
        // Within 20 frames the pull ends and the line switches off, leaving the diver between 17.5
        // and 19.5, at most at the hit point.
        Assert.InRange(harpoon.transform.position.z, 17.5f, 19.5f);
    }

    [Fact]
    public void ASecondShotReplacesTheRunningPull()
    {
        PlayerHarpoon harpoon = Diver();
        Add<BoxCollider>("Rock").transform.position = new Vector3(0f, 0f, 20f);
        Add<BoxCollider>("Reef").transform.position = new Vector3(0f, 0f, -20f);
        Frames(1);
        harpoon.EnableHarpoon();
        Input.PressMouseButton(0);
        Frames(3);

        // Euler(0, 180, 0) is the quaternion (0, 1, 0, 0), which turns forward (0, 0, 1) into (0,
        // 0, -1), so the child camera now faces the reef.
        harpoon.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        Input.PressMouseButton(0);
        Frames(5);
        // The line is still on five frames into the new pull.
        Assert.True(harpoon.harpoonLine.enabled);
        Frames(20);

        Assert.False(harpoon.harpoonLine.enabled);
        // The diver ends near the reef's face at -19.5, so the second shot's pull took over from
        // the first.
        Assert.InRange(harpoon.transform.position.z, -19.5f, -17.5f);
    }

    [Fact]
    public void HarpoonIgnoresClicksUntilBoughtAndAMissFlashesTheLine()
    {
        PlayerHarpoon harpoon = Diver();
        Frames(1);
        Input.PressMouseButton(0);
        Frames(1);
        // Before EnableHarpoon, a click does nothing.
        Assert.False(harpoon.harpoonLine.enabled);

        harpoon.EnableHarpoon();
        Input.PressMouseButton(0);
        Frames(1);
        Assert.True(harpoon.harpoonLine.enabled);
        // With nothing to hit, the line runs 50 units straight ahead.
        Assert.Equal("(0.00, 0.00, 50.00)", harpoon.harpoonLine.GetPosition(1).ToString());
        Frames(6);

        Assert.False(harpoon.harpoonLine.enabled);
        // After a miss the line turns off within six frames, and the diver is not moved.
        Assert.Equal("(0.00, 0.00, 0.00)", harpoon.transform.position.ToString());
    }
}
