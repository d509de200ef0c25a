/*
 * Networked pickup whose item code and quantity are written only by the server and synced to
 * clients. Each peer looks up the item's world sprite whenever the code changes. When a collider
 * carrying a PlayerInventory enters on the server, the item is sent to that player's owning client
 * and the pickup despawns.
 */
using Unity.Collections;
using Unity.Netcode;
using UnityEngine;

public class WorldDroppedItem : NetworkBehaviour
{
    public NetworkVariable<FixedString128Bytes> ItemCode = new(writePerm: NetworkVariableWritePermission.Server);
    public NetworkVariable<int> Quantity = new(writePerm: NetworkVariableWritePermission.Server);

    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // A SpriteRenderer is added if the prefab lacks one, so UpdateSprite always has a target.
        if (spriteRenderer == null)
        {
            spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
        }
    }

    public override void OnNetworkSpawn()
    {
        base.OnNetworkSpawn();

        // Listen to changes from the server
        ItemCode.OnValueChanged += (oldVal, newVal) => UpdateSprite(newVal.ToString());

        // Initial check in case we spawned with a value already
        UpdateSprite(ItemCode.Value.ToString());
    }

    /// <summary>
    /// Only the server may call this, given the write permission. When called after Spawn, as the
    /// drop code does, clients get the values through OnValueChanged.
    /// </summary>
    public void Setup(string itemCode, int quantity)
    {
        ItemCode.Value = itemCode;
        Quantity.Value = quantity;
    }

    private void UpdateSprite(string code)
    {
        var objectSO = WorldObjectDB.Instance?.GetWorldObjectByCode(code);
        if (objectSO != null && objectSO.worldSprite != null)
        {
            spriteRenderer.sprite = objectSO.worldSprite;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!IsServer) return;

        var playerNetObj = collision.GetComponent<NetworkObject>();
        if (playerNetObj == null) return;

        var playerInventory = playerNetObj.GetComponent<PlayerInventory>();
        if (playerInventory == null) return;

        // Only contact pickup
        playerInventory.AddItemClientRpc(
            ItemCode.Value.ToString(),
            Quantity.Value,
            playerNetObj.OwnerClientId,
            default
        );

        NetworkObject.Despawn();
    }
}
