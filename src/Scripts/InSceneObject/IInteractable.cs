/// <summary>
/// Contract for scene objects a player acts on, passing the code of the tool in use.
/// </summary>
public interface IInteractable
{
    void Interact(PlayerInteract player, string toolCode);
}
