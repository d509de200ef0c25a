/*
 * Moves the owned player each frame by normalized raw axis input, so diagonals aren't faster,
 * times moveSpeed and frame time.
 */
using Unity.Netcode;
using UnityEngine;

public class PlayerMovement : NetworkBehaviour
{
    [Header("Player")]
    public EntityCore entityCore;

    private void Update()
    {
        if (!IsOwner) return;

        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")).normalized;
        transform.position += (Vector3)(input * entityCore.moveSpeed * Time.deltaTime);
    }
}
