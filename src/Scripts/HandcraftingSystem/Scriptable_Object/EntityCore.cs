using UnityEngine;

[CreateAssetMenu(menuName ="Entities/Player", fileName ="Player")]
public class EntityCore : ScriptableObject
{
    /// <summary>
    /// These defaults only seed new assets; values saved in an asset take precedence.
    /// </summary>
    public float moveSpeed = 6f;
    public float stamina = 100f;
    public float maxHealth = 100f;

    public float interactionRange = 2f; // Interaction debug testing value 2f
    public float collectRange = 3f; // Sitting on ground testing value is 3f
}
