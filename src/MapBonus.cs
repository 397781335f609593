/*
 * Serializable record grouping a transform, a sprite, a name and an ID.
 */
using UnityEngine;

[System.Serializable]
public class MapBonus
{
    public Transform prElement;
    public Sprite spriteFon;
    public string name;
    public int ID;
}
