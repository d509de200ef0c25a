/*
 * Server-side breakable world object that matches a tool hit against the object's allowed
 * interactions, and each match removes one hit point. At zero hit points, a destructible object
 * spawns a networked pickup for each entry in its drop list and then despawns. Hit points start at
 * the asset's maxHitPoints in Start, and the optional visual is told of each change. Pickups come
 * from WorldDroppedItemPrefab, which needs WorldDroppedItem and NetworkObject components.
 */
using UnityEngine;
using Unity.Netcode;

[RequireComponent(typeof(NetworkObject))]
public class InteractableObject : NetworkBehaviour, IInteractable
{
    [Header("Config")]
    public ObjectSO objectData;
    public GameObject CollisionPart;
    public GameObject WorldDroppedItemPrefab;

    [Header("Visuals")]
    [SerializeField] private InteractableVisual visual;

    private int currentHp;

    public ObjectSO.InteractionType InteractionType => ObjectSO.InteractionType.None;

    private void Start()
    {
        currentHp = objectData.maxHitPoints;

        if (visual != null)
        {
            visual.Initialize(objectData);
        }
    }

    /// <summary>
    /// Runs only on the server, and the tool code must resolve to a ToolSO. The first allowed
    /// interaction that fits the tool (Chop with Axe, Mine with Pickaxe) deals one damage and
    /// returns, so one call never hits twice.
    /// </summary>
    public void Interact(PlayerInteract player, string toolCode)
    {
        if (!IsServer) return;
        if (string.IsNullOrEmpty(toolCode)) return;

        var so = WorldObjectDB.Instance?.GetWorldObjectByCode(toolCode);
        if (so == null) return;

        if(so is ToolSO tool)
        {
            foreach(var required in objectData.possibleInteractions)
            {
                if (required == ObjectSO.InteractionType.Chop && tool.toolType == ToolSO.ToolType.Axe)
                {
                    Debug.Log("Chopping with " + toolCode);
                    ApplyDamage(1);
                    return;
                }
                if (required == ObjectSO.InteractionType.Mine && tool.toolType == ToolSO.ToolType.Pickaxe)
                {
                    Debug.Log("Mining with " + toolCode);
                    ApplyDamage(1);
                    return;
                }
            }
        }
    }

    // Drops the loot and removes the object once it is destroyed
    private void DropLoot()
    {
        if (!IsServer) return; 

        // Handle drops only if hp is 0 or below
        if (objectData != null && currentHp <= 0)
        {
            foreach (var drop in objectData.dropItems)
            {
                DropItemServerRpc(
                    drop.item.objectID,
                    drop.amount,
                    transform.position
                );
            }
        }

        var netObj = GetComponent<NetworkObject>();
        if (netObj != null && netObj.IsSpawned)
        {
            netObj.Despawn();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// With maxHitPoints 3, the third matching hit leaves 0, which drops loot and removes the
    /// object only if the asset is destructible.
    /// </summary>
    private void ApplyDamage(int amount)
    {
        currentHp -= amount;

        if (visual != null)
            visual.UpdateVisual(currentHp, objectData.maxHitPoints);

        if(currentHp <= 0 && objectData.destructible)
        {
            DropLoot();
        }
    }

    [ServerRpc]
    public void DropItemServerRpc(string itemCode, int quantity, Vector3 position)
    {
        var manager = NetworkManager;
        if (manager == null || !manager.IsListening)
            return; // session ended

        // Randomize
        Vector2 offset = UnityEngine.Random.insideUnitCircle * 1.9f;
        // Each pickup lands within 1.9 units of the object, and z is set to 0 to keep it in the 2D
        // plane.
        Vector3 spawnPos = position + (Vector3)offset;
        spawnPos.z = 0f;
        // Spawn and set the item
        var go = Instantiate(WorldDroppedItemPrefab, spawnPos, Quaternion.identity);
        var pickup = go.GetComponent<WorldDroppedItem>();
        var networkObj = go.GetComponent<NetworkObject>();

        // The pickup is spawned before Setup, so the item code and quantity are written to live
        // NetworkVariables that replicate to clients.
        networkObj.Spawn();
        pickup.Setup(itemCode, quantity);
    }
}
