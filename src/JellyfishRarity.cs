/// <summary>
/// How rare a jellyfish is; InventoryManager keeps one count per value and sells them for 1, 5 and
/// 10 coins.
/// </summary>
public enum JellyfishRarity
{
    Common,
    Rare,
    Epic
}
