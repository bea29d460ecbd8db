using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part (frames) and the player's (keys, axes, mouse) on the example's scene.
/// </summary>
public static class Play
{
    public static Scene Start()
    {
        Engine.Reset();
        Scene scene = Scene.Build();
        Engine.Frame();
        return scene;
    }

    public static void Seconds(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.Frame();
        }
    }

    // Runs frames until the condition holds, for at most the given game seconds.
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f && !condition(); i++)
        {
            Engine.Frame();
        }
        return condition();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
    }

    public static void Click(int button, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.PressMouseButton(button);
        Engine.Frame();
    }

    // Holds an axis for one frame.
    public static void Tap(string axis, float value)
    {
        Input.SetAxis(axis, value);
        Engine.Frame();
        Input.SetAxis(axis, 0);
    }

    public static void Place(Component obj, float x, float y)
    {
        obj.transform.position = new Vector3(x, y, 0);
        Engine.Frame();
    }

    // Places the player on a tool's pickup, so it takes the tool.
    public static void Take(Scene scene, Component tool)
    {
        Place(scene.player, tool.transform.position.x, tool.transform.position.y);
        Engine.Frame();
    }

    public static List<T> All<T>()
    {
        List<T> found = new List<T>();
        foreach (GameObject obj in Engine.objects)
        {
            if (obj.activeInHierarchy && obj.GetComponent<T>() != null)
            {
                found.Add(obj.GetComponent<T>());
            }
        }
        return found;
    }
}
