/*
 * xUnit tests, each over a new GameScene since xUnit makes a new class instance per test, driving
 * the stub engine frame by frame; parallel runs are off because the stub's scene, coroutines, time
 * and input are static.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly GameScene scene = new GameScene();

    /// <summary>
    /// Two axe clicks from the player's start at the origin; with 2 hit points the second fells the
    /// tree.
    /// </summary>
    private WorldDroppedItem[] FellTree()
    {
        scene.Click(scene.tree, 0);
        scene.Click(scene.tree, 0);
        return Object.FindObjectsOfType<WorldDroppedItem>();
    }

    private void AssertFallsOnSecondHit(GameObject target, int slot)
    {
        scene.Click(target, slot);
        Assert.True(target);
        scene.Click(target, slot);
        Assert.False(target);
    }

    [Fact]
    public void AxeClickHitsTreeAnimatesPartsAndLocksMovement()
    {
        var player = scene.player.transform;
        // Worked direction: the tree at (1.5, 0) minus the player at (0.5, -0.5) is (1, 0.5), of
        // length 1.118, which normalizes to (0.894, 0.447), the values checked below.
        player.position = new Vector3(0.5f, -0.5f, 0f);
        Input.mousePosition = scene.tree.transform.position;
        Input.mouseButtonDown = true;
        Engine.RunFrame();
        // Up input from the next frame on: the y still unchanged at frame 4 shows movement is
        // locked during the tool use, and the frame after frame 8 moves moveSpeed times 0.1.
        Input.axes = new Vector2(0f, 1f);
        for (int frame = 1; frame < 9; frame++)
        {
            Engine.RunFrame();
            if (frame == 4) Assert.Equal(-0.5f, player.position.y);
        }
        float y = player.position.y;
        Engine.RunFrame();
        Assert.Equal(scene.playerData.moveSpeed * 0.1f, player.position.y - y, 4);

        var c = scene.controller;
        Assert.True(c.topPart.GetBool("UseTool") && c.bottomPart.GetBool("UseTool") && c.toolPart.GetBool("Chop"));
        foreach (var part in new[] { c.topPart, c.bottomPart, c.toolPart })
        {
            Assert.Equal(0.894f, part.GetFloat("MouseHorizontal"), 3);
            Assert.Equal(0.447f, part.GetFloat("MouseVertical"), 3);
        }
        Input.axes = default;
        Assert.True(scene.tree);
        // The first frame's click already hit once, so this second hit fells the 2-point tree.
        scene.Click(scene.tree, 0);
        Assert.False(scene.tree);
    }

    [Fact]
    public void FelledTreeDropsEachEntryNearbyAndIsGone()
    {
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        scene.treeData.destructible = false;
        // With destructible off, two hits leave no drops; after turning it on, two more clicks
        // drop both wood entries.
        Assert.Empty(FellTree());
        scene.treeData.destructible = true;
        var drops = FellTree();
        Assert.Equal(new[] { ("item_wood", 3), ("item_wood", 2) }, drops.Select(d => (d.ItemCode.Value.ToString(), d.Quantity.Value)));
        Assert.All(drops, d => Assert.InRange(Vector2.Distance(d.transform.position, new Vector2(1.5f, 0f)), 0f, 1.9f));
        Assert.All(drops, d => Assert.Equal((0f, scene.wood.worldSprite), (d.transform.position.z, d.GetComponent<SpriteRenderer>().sprite)));
        Assert.False(scene.tree);
        Assert.Contains("Tree destroyed!", log.ToString());
    }

    [Fact]
    public void TouchingDroppedItemPicksItUpForItsOwnerOnly()
    {
        var drop = FellTree()[0];
        var playerInventory = scene.player.GetComponent<PlayerInventory>();
        // Client 1 isn't the local client 0, and "unknown" resolves to no asset, so neither call
        // adds anything and slot 2, after the two tools, stays empty.
        playerInventory.AddItemClientRpc("item_wood", 3, 1, default);
        playerInventory.AddItemClientRpc("unknown", 3, 0, default);
        Assert.Null(scene.inventory.slots[2]);
        drop.gameObject.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
        Assert.Equal((scene.wood, 3), (scene.inventory.slots[2].itemData, scene.inventory.slots[2].quantity));
        Assert.False(drop);
    }

    [Fact]
    public void FadePartFadesOnlyForThePlayer()
    {
        var fade = GameScene.FadePart(scene.rock);
        var renderer = fade.GetComponent<SpriteRenderer>();
        // A collider not on the player leaves alpha at 1; the player's gives 0.4 and leaving
        // restores 1.
        fade.SendMessage("OnTriggerEnter2D", new GameObject("Other").AddComponent<Collider2D>());
        Assert.Equal(1f, renderer.color.a);
        fade.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
        Assert.Equal(0.4f, renderer.color.a);
        fade.SendMessage("OnTriggerExit2D", scene.PlayerCollider);
        Assert.Equal(1f, renderer.color.a);
    }

    [Fact]
    public void VisualShowsObjectSpritesAtStart()
    {
        Engine.RunFrame();
        var visual = scene.tree.GetComponent<InteractableVisual>();
        Assert.Same(scene.treeData.worldCollisionSprite, visual.CollisionPart.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(scene.treeData.worldSprite, visual.FadePart.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CanCraftNeedsEnoughOfEachIngredient()
    {
        var recipe = ScriptableObject.CreateInstance<CraftSO>();
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.wood, quantity = 2 });
        // Stone's quantity keeps its default; the last case shows a missing ingredient fails even
        // with enough wood.
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.stone });
        Assert.True(recipe.CanCraft(new() { [scene.wood] = 2, [scene.stone] = 1 }));
        Assert.False(recipe.CanCraft(new() { [scene.wood] = 1, [scene.stone] = 1 }));
        Assert.False(recipe.CanCraft(new() { [scene.wood] = 2 }));
    }

    [Fact]
    public void DatabaseFindsByCodeAndGeneratedID()
    {
        Assert.Same(scene.wood, WorldObjectDB.Instance.GetWorldObjectByCode("item_wood"));
        Assert.Same(scene.axe, WorldObjectDB.Instance.GetWorldObjectByCode("Axe"));
        Assert.Null(WorldObjectDB.Instance.GetWorldObjectByCode("unknown"));
    }

    [Fact]
    public void WrongToolOutOfRangeEmptySlotOrNonToolDoesNotHit()
    {
        // Four misses: pickaxe, axe from x -0.6 (2.1 units away), empty slot 5 and wood, no tool;
        // the tree still needing two hits afterwards shows none counted.
        scene.Click(scene.tree, 1);
        scene.player.transform.position = new Vector3(-0.6f, 0f, 0f);
        scene.Click(scene.tree, 0);
        scene.player.transform.position = new Vector3(0f, 0f, 0f);
        scene.Click(scene.tree, 5);
        scene.inventory.AddItem(scene.wood, 1);
        scene.Click(scene.tree, 2);
        AssertFallsOnSecondHit(scene.tree, 0);
    }

    [Fact]
    public void RockFallsToPickaxeNotAxe()
    {
        // One unit from the rock; two axe clicks don't fell it, and the pickaxe then needs both
        // its hits.
        scene.player.transform.position = new Vector3(-4f, 0f, 0f);
        scene.Click(scene.rock, 0);
        scene.Click(scene.rock, 0);
        AssertFallsOnSecondHit(scene.rock, 1);
    }

    [Fact]
    public void AddingFillsStacksThenNewSlots()
    {
        var inventory = scene.inventory;
        // Slots 0 and 1 hold the tools; 25 wood gives slot 2 a full 20 and slot 3 five, and 3 more
        // top slot 3 up to 8 since slot 2 takes none.
        inventory.AddItem(scene.wood, 25);
        inventory.AddItem(scene.wood, 3);
        Assert.Equal(new[] { 1, 1, 20, 8 }, inventory.slots.Take(4).Select(slot => slot.quantity));
        inventory.selectedSlot = 3;
        Assert.Same(scene.wood, inventory.GetSelectedItem().itemData);
        inventory.selectedSlot = 4;
        Assert.Null(inventory.GetSelectedItem());
    }
}
