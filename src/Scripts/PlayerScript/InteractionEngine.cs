/*
 * Player-side helpers: the nearest InteractableObject within entityCore.interactionRange, or null,
 * and the unit direction from the player toward the mouse in world space.
 */
using UnityEngine;

public class InteractionEngine : MonoBehaviour
{
    [Header("Player")]
    public EntityCore entityCore;

    public InteractableObject GetInteractable()
    {
        InteractableObject nearest = null;
        float nearestDistance = entityCore.interactionRange;

        foreach (var interactable in FindObjectsOfType<InteractableObject>())
        {
            float distance = Vector2.Distance(transform.position, interactable.transform.position);
            // With <=, an object exactly at range counts, and of equally near objects the later
            // one found wins.
            if (distance <= nearestDistance)
            {
                nearest = interactable;
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    public Vector2 GetDirection()
    {
        Vector2 mouseWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        return (mouseWorld - (Vector2)transform.position).normalized;
    }
}
