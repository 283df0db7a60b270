/*
 * Holds the name and type label that CharacterSpawner copies onto a spawned character.
 */
using UnityEngine;

public class CharacterData : MonoBehaviour
{
    public string characterName;
    public string characterType;
}
