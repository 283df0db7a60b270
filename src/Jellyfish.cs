/*
 * Sets the jellyfish's value from its rarity in Start: Common 10, Rare 25, Epic 50; a rarity not
 * listed keeps its inspector value.
 */
using UnityEngine;

public class Jellyfish : MonoBehaviour
{
    public JellyfishRarity rarity;
    public int value;

    void Start()
    {
        switch (rarity)
        {
            case JellyfishRarity.Common:
                value = 10;
                break;
            case JellyfishRarity.Rare:
                value = 25;
                break;
            case JellyfishRarity.Epic:
                value = 50;
                break;
        }
    }
}
