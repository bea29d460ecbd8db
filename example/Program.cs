using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds the scene, shows the title, starts the game as the title's Start button would,
/// and runs frames until the credits show, quit is asked or ten game minutes have passed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        Engine.Frame();
        Console.WriteLine("Title screen showing: " + scene.titleScreen.activeSelf);
        scene.controller.StartGame();
        float report = Time.time + 10;
        while (!scene.creditsScreen.activeSelf && !Application.quitRequested && Time.time < 600)
        {
            Engine.Frame();
            if (Time.time >= report)
            {
                Report(scene);
                report += 10;
            }
        }
        Report(scene);
        string screen = scene.creditsScreen.activeSelf ? "credits" : scene.controlsScreen.activeSelf ? "controls" : scene.titleScreen.activeSelf ? "title" : "the castle";
        Console.WriteLine("Showing: " + screen);
    }

    // What the screen would show: score, castle health and broken blocks.
    static void Report(Scene scene)
    {
        Console.WriteLine("t=" + Time.time.ToString("0") + "s  score " + scene.score.text + "  castle health " + scene.healthBar.health.ToString("0.0") + "  broken blocks " + scene.Broken());
    }
}
