// The host's part: builds on the engine stand-in what the Unity scene and prefabs would hold.
using System.Linq;
using System.Reflection;
using Unity.Netcode;
using Unity.Netcode.Components;
using UnityEngine;

/// <summary>
/// Builds one whole scene per construction, so each test or run starts from new assets, a new
/// database, a host, a spawned player and two spawned interactables.
/// </summary>
public class GameScene
{
    public ItemSO wood, stone;
    public ToolSO axe, pickaxe;
    public ObjectSO treeData;
    /// <summary>
    /// Field initializers run before the constructor body, so this asset exists before
    /// Engine.Reset; that does no harm because only GameObjects join the scene list.
    /// </summary>
    public EntityCore playerData = ScriptableObject.CreateInstance<EntityCore>();
    public GameObject player, tree, rock, droppedItemPrefab;
    public PlayerController controller;
    public InventoryManager inventory;

    public GameScene()
    {
        // Reset first clears objects, coroutines, time and axes left by an earlier scene; the host
        // must then start before anything spawns, because IsServer and IsOwner read the
        // NetworkManager singleton.
        Engine.Reset();
        new GameObject("NetworkManager").AddComponent<NetworkManager>().StartHost();

        wood = Asset<ItemSO>("Wood");
        // Only wood gets a fixed ID; the other assets keep an empty one, which WorldObjectDB.Awake
        // replaces with the asset name, such as "Axe".
        wood.objectID = "item_wood";
        wood.maxStack = 20;
        stone = Asset<ItemSO>("Stone");
        axe = Asset<ToolSO>("Axe");
        axe.toolType = ToolSO.ToolType.Axe;
        axe.useTriggerName = "Chop";
        pickaxe = Asset<ToolSO>("Pickaxe");
        pickaxe.useTriggerName = "Mine";
        treeData = WorldObject("Tree", ObjectSO.InteractionType.Chop, Drop(wood, 3), Drop(wood, 2));
        var rockData = WorldObject("Rock", ObjectSO.InteractionType.Mine, Drop(stone, 2));

        // Created inactive so the list is filled before Awake runs on SetActive(true); on an
        // active object AddComponent would run Awake at once, with an empty list and no IDs
        // generated.
        var db = Inactive("WorldObjectDB");
        db.AddComponent<WorldObjectDB>().worldObjects.AddRange(new WorldObjectSO[] { wood, stone, axe, pickaxe, treeData, rockData });
        db.SetActive(true);

        // The prefab stays inactive and unspawned: Instantiate only copies its component types,
        // and FindObjectsOfType skips inactive objects, so it is never counted as a drop.
        droppedItemPrefab = Inactive("WorldDroppedItem");
        droppedItemPrefab.AddComponent<NetworkObject>();
        droppedItemPrefab.AddComponent<WorldDroppedItem>();

        // Built inactive so every field is set before Awake; OwnerClientId stays 0, which matches
        // the host's LocalClientId, so the host owns and moves this player.
        player = Inactive("Player");
        player.tag = "Player";
        player.AddComponent<NetworkObject>();
        player.AddComponent<Collider2D>();
        controller = player.AddComponent<PlayerController>();
        (controller.topPart, controller.bottomPart, controller.toolPart) = (Part(), Part(), Part());
        player.AddComponent<PlayerMovement>().entityCore = playerData;
        inventory = player.AddComponent<InventoryManager>();
        // AddItem takes the first empty slots, so the axe sits in slot 0 and the pickaxe in slot
        // 1, the slot numbers Click callers use.
        inventory.AddItem(axe, 1);
        inventory.AddItem(pickaxe, 1);
        player.AddComponent<PlayerInventory>().InventoryManager = inventory;
        player.AddComponent<InteractionEngine>().entityCore = playerData;
        player.AddComponent<PlayerInteract>();
        Spawn(player);

        tree = Interactable(treeData, new Vector3(1.5f, 0f, 0f));
        rock = Interactable(rockData, new Vector3(-5f, 0f, 0f));
    }

    public Collider2D PlayerCollider => player.GetComponent<Collider2D>();

    public static GameObject FadePart(GameObject worldObject) => worldObject.GetComponent<InteractableVisual>().FadePart;

    // Clicks the target with the item in the slot, then plays the tool's animation
    public void Click(GameObject target, int slot)
    {
        inventory.selectedSlot = slot;
        // The stub camera maps screen to world unchanged, so the target's world position serves as
        // the mouse position.
        Input.mousePosition = target.transform.position;
        Input.mouseButtonDown = true;
        // The button is down for only the first frame, since RunFrame clears it; seven frames of
        // 0.1 s give the tool's use 0.7 s of game time.
        for (int i = 0; i < 7; i++) Engine.RunFrame();
    }

    private static T Asset<T>(string name) where T : WorldObjectSO, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        asset.worldSprite = new Sprite { name = name + "Sprite" };
        asset.worldCollisionSprite = new Sprite { name = name + "CollisionSprite" };
        return asset;
    }

    private static ObjectSO.DropItem Drop(ItemSO item, int amount) => new ObjectSO.DropItem { item = item, amount = amount };

    private static ObjectSO WorldObject(string name, ObjectSO.InteractionType interaction, params ObjectSO.DropItem[] drops)
    {
        var data = Asset<ObjectSO>(name);
        data.possibleInteractions = new[] { interaction };
        data.maxHitPoints = 2;
        data.dropItems = drops.ToList();
        return data;
    }

    private static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    private static void Spawn(GameObject go)
    {
        go.SetActive(true);
        go.GetComponent<NetworkObject>().Spawn();
    }

    private static Animator Part()
    {
        var part = new GameObject("Part");
        part.AddComponent<NetworkAnimator>();
        return part.AddComponent<Animator>();
    }

    private GameObject Interactable(ObjectSO data, Vector3 position)
    {
        var go = Inactive(data.name);
        go.transform.position = position;
        go.AddComponent<NetworkObject>();
        var interactable = go.AddComponent<InteractableObject>();
        interactable.objectData = data;
        interactable.WorldDroppedItemPrefab = droppedItemPrefab;
        var visual = go.AddComponent<InteractableVisual>();
        // Both scripts share one CollisionPart; the parts are active when made, so each component
        // wakes as it is added, and since FadeWhenBehind is added last, the renderer and collider
        // already exist when it wakes.
        visual.CollisionPart = interactable.CollisionPart = new GameObject("CollisionPart");
        visual.CollisionPart.AddComponent<SpriteRenderer>();
        visual.FadePart = new GameObject("FadePart");
        visual.FadePart.AddComponent<SpriteRenderer>();
        visual.FadePart.AddComponent<Collider2D>();
        visual.FadePart.AddComponent<FadeWhenBehind>();
        // Unity fills this [SerializeField] from the scene
        typeof(InteractableObject).GetField("visual", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(interactable, visual);
        Spawn(go);
        return go;
    }
}
