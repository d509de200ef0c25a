/*
 * Turns the owning player's left click into a server request carrying the target, the selected
 * item's code and the facing direction. The server acts only when that code names a ToolSO. It
 * then fires the tool-use animation triggers, sends the direction to clients, locks the owner's
 * movement, forwards the hit to the target's IInteractable, and unlocks movement 0.6 seconds later
 * through a coroutine. The lock and unlock RPCs reach every client, but only the one whose
 * LocalClientId matches acts.
 */
using UnityEngine;
using Unity.Netcode;
using System.Collections.Generic;
using Unity.Netcode.Components;
using JetBrains.Annotations;

[RequireComponent(typeof(PlayerController), typeof(PlayerMovement))]
public class PlayerInteract : NetworkBehaviour
{
    private PlayerInventory playerInventory;

    private InteractionEngine interactionZone;

    private PlayerController playerController;
    private PlayerMovement playerMovement;

    private NetworkAnimator networkAnimatorTopPart;
    private NetworkAnimator networkAnimatorBottomPart;
    private NetworkAnimator networkAnimatorTool;

    [Header("Interaction")]
    public LayerMask interactableMask;

    /// <summary>
    /// The three NetworkAnimators are read from the PlayerController's top, bottom and tool parts,
    /// so those parts must be assigned there.
    /// </summary>
    private void Awake()
    {
        playerInventory = GetComponent<PlayerInventory>();
        interactionZone = GetComponent<InteractionEngine>();
        playerController = GetComponent<PlayerController>();
        playerMovement = GetComponent<PlayerMovement>();

        networkAnimatorTopPart = playerController.topPart.GetComponent<NetworkAnimator>();
        networkAnimatorBottomPart = playerController.bottomPart.GetComponent<NetworkAnimator>();
        networkAnimatorTool = playerController.toolPart.GetComponent<NetworkAnimator>();
    }

    private void Update()
    {
        if (!IsOwner) return;

        if (Input.GetMouseButtonDown(0))
            TryInteract();
    }

    private void TryInteract()
    {
        if (interactionZone == null) return;

        var target = interactionZone.GetInteractable();
        var currentItem = playerInventory.InventoryManager?.GetSelectedItem();

        // Without a selected item, nothing is sent to the server.
        if (currentItem == null) return;

        Vector2 dir = interactionZone.GetDirection();

        InteractServerRpc(target ? target.GetComponent<NetworkObject>() : null,
                            currentItem?.itemData?.objectID ?? "",
                            dir);
    }

    [ServerRpc]
    private void InteractServerRpc(NetworkObjectReference objRef, string toolCode, Vector2 dir)
    {
        var so = WorldObjectDB.Instance?.GetWorldObjectByCode(toolCode);

        if (so == null) return;
        // Non-tool items stop here, so they get no animation, movement lock or interaction.
        var toolSO = so as ToolSO;
        if (toolSO == null) return;

        if (toolSO != null)
        {
            networkAnimatorTopPart.SetTrigger("UseTool");
            networkAnimatorBottomPart.SetTrigger("UseTool");
            networkAnimatorTool.SetTrigger(toolSO.useTriggerName);
        }

        SetDirectionClientRpc(OwnerClientId, dir);
        LockMovementClientRpc(OwnerClientId);
        
        // The target is resolved from the reference. Objects without an IInteractable still get
        // the swing animation but take no hit.
        if (objRef.TryGet(out var netObj) && netObj.TryGetComponent<IInteractable>(out var interactable))
        {
            interactable.Interact(this, toolCode);
        }

        // The unlock timer runs on the server and is started even when no target was hit.
        StartCoroutine(ServerUnlockAfterAnim(OwnerClientId, 0.6f));
    }

    private System.Collections.IEnumerator ServerUnlockAfterAnim(ulong clientId, float duration)
    {
        yield return new WaitForSeconds(duration);
        UnlockMovementClientRpc(clientId);
    }

    [ClientRpc]
    private void LockMovementClientRpc(ulong targetClientId)
    {
        if (NetworkManager.Singleton.LocalClientId != targetClientId)
            return;

        playerMovement.enabled = false;
    }

    [ClientRpc]
    private void UnlockMovementClientRpc(ulong targetClientId)
    {
        if (NetworkManager.Singleton.LocalClientId != targetClientId)
            return;

        playerMovement.enabled = true;
    }

    /// <summary>
    /// Applies dir to the MouseVertical and MouseHorizontal parameters of all three parts.
    /// </summary>
    [ClientRpc]
    private void SetDirectionClientRpc(ulong targetClientId, Vector2 dir)
    {
        playerController.topPart.SetFloat("MouseVertical", dir.y);
        playerController.topPart.SetFloat("MouseHorizontal", dir.x);

        playerController.bottomPart.SetFloat("MouseVertical", dir.y);
        playerController.bottomPart.SetFloat("MouseHorizontal", dir.x);

        playerController.toolPart.SetFloat("MouseVertical", dir.y);
        playerController.toolPart.SetFloat("MouseHorizontal", dir.x);
    }
}
