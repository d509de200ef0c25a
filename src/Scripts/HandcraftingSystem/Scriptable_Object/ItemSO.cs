/*
 * Item data that adds a category and a per-stack limit to the shared world object fields.
 */
using UnityEngine;

public class ItemSO : WorldObjectSO
{
    public enum ItemCategory{
        Material,
        Consumable,
        Tool,
        Weapon,
        Food,
        Seed,
        Armor,
        QuestItem
    }

    [Header("Item Properties")]
    public ItemCategory category;
    public int maxStack = 1;
}
