/*
 * Makes its sprite partly see-through while a collider tagged Player overlaps this object's
 * trigger, and restores the color captured in Awake when that collider leaves.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class FadeWhenBehind : MonoBehaviour
{
    public float fadeAlpha = 0.4f;

    private SpriteRenderer spriteRenderer;
    private Color originalColor;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Only alpha changes here, so the current tint stays, while exit restores the full
            // Awake color.
            Color faded = spriteRenderer.color;
            faded.a = fadeAlpha;
            spriteRenderer.color = faded;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            spriteRenderer.color = originalColor;
        }
    }
}
