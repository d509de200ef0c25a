/*
 * Registry of world object assets, reachable through the static Instance set in Awake, that gives
 * each asset lacking an ID its asset name and then finds assets by ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldObjectDB : MonoBehaviour
{
    public static WorldObjectDB Instance { get; private set; }

    [Header("Database")]
    public List<WorldObjectSO> worldObjects = new List<WorldObjectSO>();

    private void Awake()
    {
        Instance = this;

        // Auto generate the IDs left empty, the same on every machine
        foreach (var worldObject in worldObjects)
        {
            if (string.IsNullOrEmpty(worldObject.objectID))
                worldObject.objectID = worldObject.name;
        }
    }

    public WorldObjectSO GetWorldObjectByCode(string code)
    {
        if (string.IsNullOrEmpty(code)) return null;
        // Find yields the first match, or null.
        return worldObjects.Find(worldObject => worldObject.objectID == code);
    }
}
