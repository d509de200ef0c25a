using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "NewObject", menuName = "WorldObject/Object")]
public class ObjectSO : WorldObjectSO
{
    public enum InteractionType
    {
        None,       // Not interactable
        Chop,       // Trees
        Mine,       // Rocks, ores
        Gather,     // Bushes, flowers
        Open,       // Chests, doors
        Custom      // For special objects
    }

    [System.Serializable]
    public class DropItem
    {
        public ItemSO item;
        public int amount;
    }

    [Header("Interaction Settings")]
    public InteractionType[] possibleInteractions;      // The action player can take on this object
    [Header("Object Settings")]
    public bool destructible = true;                    // Whether it can be destroyed
    /// <summary>
    /// Each matching tool hit removes exactly one point, so 3 means three hits.
    /// </summary>
    public int maxHitPoints = 1;                        // Hit requirement to destroy
    public bool respawnable = false;                    // Whether it comes back after destruction
    public float respawnTime = 60f;

    [Header("Drops")]
    public List<DropItem> dropItems;                    // can drop multiple items
    public Vector2Int[] dropRanges;                     // Leave empty if you want require single item

    [Header("Visual Feedback")]
    public GameObject hitEffectPrefab;                  // Particle effect when hit
    public GameObject destroyEffectPrefab;              // Particle effect when destroyed
    public AudioClip interactSound;                     // Sound when interacted
    public AudioClip destroySound;                      // Sound when destroyed

}
