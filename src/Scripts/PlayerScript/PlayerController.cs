/*
 * Holds the top, bottom and tool animators that player actions drive.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Animators")]
    public Animator topPart;
    public Animator bottomPart;
    public Animator toolPart;
}
