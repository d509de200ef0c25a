/*
 * Sets an interactable's two sprites from its asset and logs when hit points fall to zero or
 * below.
 */
using Unity.Netcode;
using UnityEngine;

public class InteractableVisual : MonoBehaviour
{
    [Header("Config")]
    public GameObject CollisionPart;
    public GameObject FadePart;

    private ObjectSO objectData;

    public void Initialize(ObjectSO data)
    {
        objectData = data;
        CollisionPart.GetComponent<SpriteRenderer>().sprite = data.worldCollisionSprite;
        FadePart.GetComponent<SpriteRenderer>().sprite = data.worldSprite;
    }

    public void UpdateVisual(int currentHp, int maxHp)
    {
        // Initialize must run first because objectData is read here. For example, 0 of 3 gives 0
        // and logs.
        if ((float)currentHp / maxHp <= 0f)
        {
            // visual cue
            Debug.Log(objectData.name + " destroyed!");
        }
    }
}
