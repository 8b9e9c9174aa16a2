using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds a scene's objects when the game loads it: the objects the code finds in that scene, read from
/// Scenes/&lt;name&gt;.json (a list of objects in the prefab file format).
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".json");
        if (!File.Exists(path))
        {
            Debug.LogError("no scene " + name);
            return;
        }
        PrefabFile.SpawnAll(File.ReadAllText(path));
    }
}
