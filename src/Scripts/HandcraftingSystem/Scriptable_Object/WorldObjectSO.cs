using UnityEngine;

public abstract class WorldObjectSO : ScriptableObject
{
    public enum Rarity
    {
        Common,
        Uncommon,
        Rare,
        Epic,
        Legendary
    }

    [Header("Identity")]
    public string objectID;         // Leave empty to auto generate, if set, MUST be unique. 
    public string objectName;       // The display name of the wood, iron, golden, for example.
    public string description;

    [Header("Visuals")]
    public Sprite worldSprite;      // The visual sprite of the object in world space.
    /// <summary>
    /// InteractableVisual puts this on the collision part, while worldSprite goes on the fading
    /// part.
    /// </summary>
    public Sprite worldCollisionSprite;
    public Sprite inventoryIcon;    // The visual sprite of the object in UI, inventory and stuffs.

    [Header("Optional Info")]
    public Rarity rarity;
}
