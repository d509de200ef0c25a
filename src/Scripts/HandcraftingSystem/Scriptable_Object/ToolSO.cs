/*
 * Data asset for a tool item: its kind, the animator trigger name and sound for using it, and
 * durability, efficiency and power values.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Tool", menuName ="WorldObject/Item/Tool")]
public class ToolSO : ItemSO
{
    public enum ToolType { Pickaxe, Axe, Shovel, Hoe, Hammer }

    [Header("Tool Properties")]
    public ToolType toolType;
    [Header("Visual & Audio")]
    public string useTriggerName;
    public AudioClip useSound;

    public int durability = 100;
    public float efficiency = 1f;
    public int powerLevel = 1; // damage amount or tree chop count
}
