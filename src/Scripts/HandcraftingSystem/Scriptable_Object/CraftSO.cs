/*
 * Recipe asset that pairs an output item and count with a list of required ingredients and
 * crafting settings, and checks an item-count inventory against those ingredients.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Craft", menuName = "WorldObject/Craft")]
public class CraftSO : ScriptableObject
{
    [System.Serializable]
    public class Ingredient
    {
        public ItemSO item; 
        public int quantity = 1;
    }

    [Header("Recipe Output")]
    public ItemSO outputItem;    
    public int outputQuantity = 1;

    [Header("Recipe Inputs")]
    public List<Ingredient> ingredients = new List<Ingredient>();

    [Header("Crafting Settings")]
    public float craftTime;            
    public bool requiresStation;        
    public string stationType;       

    [Header("Optional")]
    public Sprite recipeIcon;          
    public string description;

    /// <summary>
    /// Returns true only if every ingredient's item is a key holding at least its quantity. For
    /// example, 3 wood needed and 2 held gives false. An empty list gives true.
    /// </summary>
    public bool CanCraft(Dictionary<ItemSO, int> inventory)
    {
        foreach (var ing in ingredients)
        {
            if (!inventory.ContainsKey(ing.item) || inventory[ing.item] < ing.quantity)
                return false;
        }
        return true;
    }
}
