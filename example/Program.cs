// The start: plays the host's part frame by frame and prints what the game scripts do.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var scene = new GameScene();
        var player = scene.player;
        Console.WriteLine("Clicks the tree with the pickaxe, then with the axe until it falls:");
        // Slot 1 is the pickaxe, the wrong tool for the tree; the loop then clicks with the axe
        // until Destroy makes the tree test false.
        scene.Click(scene.tree, 1);
        while (scene.tree) scene.Click(scene.tree, 0);

        // FindObjectsOfType returns an array snapshot, so drops removed during pickup don't
        // disturb the loop; SendMessage stands in for the trigger physics the stub lacks.
        foreach (var drop in UnityEngine.Object.FindObjectsOfType<WorldDroppedItem>())
        {
            Console.WriteLine($"Dropped {drop.Quantity.Value} {drop.ItemCode.Value} at {drop.transform.position}, walks onto it");
            player.transform.position = drop.transform.position;
            drop.gameObject.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
        }
        // ToDictionary needs one slot per item; a second stack of the same item, past the 20-wood
        // limit, would make it throw.
        var items = scene.inventory.slots.Where(slot => slot != null).ToDictionary(slot => slot.itemData, slot => slot.quantity);
        Console.WriteLine("Inventory: " + string.Join(", ", items.Select(item => item.Value + " " + item.Key.name)));

        var recipe = ScriptableObject.CreateInstance<CraftSO>();
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.wood, quantity = 4 });
        Console.WriteLine($"Can craft from 4 wood: {recipe.CanCraft(items)}");

        var fade = GameScene.FadePart(scene.rock).GetComponent<SpriteRenderer>();
        Input.axes = new Vector2(-1f, 0f);
        while (player.transform.position.x > scene.rock.transform.position.x) Engine.RunFrame();
        fade.gameObject.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
        Console.WriteLine($"Walks behind the rock: its alpha {fade.color.a}");
        fade.gameObject.SendMessage("OnTriggerExit2D", scene.PlayerCollider);
        Console.WriteLine($"Walks out again: its alpha {fade.color.a}");
    }
}
