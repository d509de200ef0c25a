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
        var recipe = ScriptableObject.CreateInstance<CraftSO>();
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.wood, quantity = 4 });
        Console.WriteLine($"Player at {player.transform.position}, tree at {scene.tree.transform.position}, rock at {scene.rock.transform.position}");

        Console.WriteLine("Clicks the tree with the pickaxe:");
        scene.Click(scene.tree, 1);
        Console.WriteLine($"  tool trigger Mine {scene.controller.toolPart.GetBool("Mine")}, tree standing {(bool)scene.tree}");
        while (scene.tree)
        {
            Console.WriteLine("Clicks the tree with the axe:");
            scene.Click(scene.tree, 0);
        }
        Console.WriteLine($"  tool trigger Chop {scene.controller.toolPart.GetBool("Chop")}, MouseHorizontal {scene.controller.topPart.GetFloat("MouseHorizontal")}");

        foreach (var drop in UnityEngine.Object.FindObjectsOfType<WorldDroppedItem>())
        {
            Console.WriteLine($"Dropped {drop.Quantity.Value} {drop.ItemCode.Value} at {drop.transform.position}, sprite {drop.GetComponent<SpriteRenderer>().sprite.name}");
            player.transform.position = drop.transform.position;
            drop.gameObject.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
            var items = scene.inventory.slots.Where(slot => slot != null).ToList();
            Console.WriteLine($"  walks onto it: inventory {string.Join(", ", items.Select(slot => slot.quantity + " " + slot.itemData.name))}, dropped item gone {!drop}");
            var counts = items.GroupBy(slot => slot.itemData).ToDictionary(group => group.Key, group => group.Sum(slot => slot.quantity));
            Console.WriteLine($"  can craft from 4 wood: {recipe.CanCraft(counts)}");
        }

        var fade = GameScene.FadePart(scene.rock).GetComponent<SpriteRenderer>();
        Input.axes = new Vector2(-1f, 0f);
        while (player.transform.position.x > scene.rock.transform.position.x) Engine.RunFrame();
        fade.gameObject.SendMessage("OnTriggerEnter2D", scene.PlayerCollider);
        Console.WriteLine($"Walks behind the rock to {player.transform.position}: its alpha {fade.color.a}");
        fade.gameObject.SendMessage("OnTriggerExit2D", scene.PlayerCollider);
        Console.WriteLine($"Walks out again: its alpha {fade.color.a}");
    }
}
