using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the menus: loads a level by build index, fills its script's fields
/// with new objects, calls Start, clicks handlers by name and ends each frame.
/// </summary>
public class Engine
{
    /// <summary>
    /// The build's levels that have a script here. 4, 5 and 6 are the missions, not part of this code.
    /// </summary>
    static readonly Dictionary<int, Type> Levels = new Dictionary<int, Type>
    {
        { 1, typeof(MainScript) },
        { 3, typeof(SceneSelection) },
        { 7, typeof(GunSelection) },
    };

    /// <summary>
    /// The loaded level's script, null on a level with no script here.
    /// </summary>
    public MonoBehaviour Script;
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    public readonly Dictionary<string, Text> Texts = new Dictionary<string, Text>();

    public Engine(int level)
    {
        Load(level);
    }

    /// <summary>
    /// Each public GameObject field gets a new active object named after the field, and each Text
    /// field a new Text, as the scene would give them.
    /// </summary>
    void Load(int level)
    {
        Application.loadedLevel = level;
        Script = null;
        Objects.Clear();
        Texts.Clear();
        if (!Levels.TryGetValue(level, out Type type))
        {
            Console.WriteLine("Level " + level + " loaded; it has no script here");
            return;
        }

        Script = (MonoBehaviour)Activator.CreateInstance(type);
        foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(Script, Objects[field.Name] = new GameObject(field.Name));
            else if (field.FieldType == typeof(Text))
                field.SetValue(Script, Texts[field.Name] = new Text());
        }
        Send("Start");
    }

    /// <summary>
    /// Calls the named public handler as a click on its button would, then ends the frame: the
    /// level that LoadLevel asked for loads, or else Update runs. False when there is no such handler.
    /// </summary>
    public bool Click(string handler)
    {
        MethodInfo method = Script?.GetType().GetMethod(handler,
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        if (method == null)
            return false;

        method.Invoke(Script, null);
        int level = Application.pendingLevel;
        Application.pendingLevel = -1;
        if (level >= 0)
            Load(level);
        else
            Send("Update");
        return true;
    }

    void Send(string message)
    {
        Script.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Script, null);
    }
}
