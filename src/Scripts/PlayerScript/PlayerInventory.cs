/*
 * Adds items on a client from an item code: only the client whose ID equals targetClientId acts,
 * and a code that doesn't resolve to an ItemSO, or a missing database, is ignored.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerInventory : NetworkBehaviour
{
    [Header("Inventory")]
    public InventoryManager InventoryManager;

    [ClientRpc]
    public void AddItemClientRpc(string itemCode, int quantity, ulong targetClientId, ClientRpcParams clientRpcParams)
    {
        if (NetworkManager.Singleton.LocalClientId != targetClientId)
            return;

        if (WorldObjectDB.Instance?.GetWorldObjectByCode(itemCode) is ItemSO item)
            InventoryManager?.AddItem(item, quantity);
    }
}
