// The start: builds in code the scene that the editor would hold, then runs one frame for each line of
// standard input, its words the names of the keys held during that frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static GameObject BuildScene()
    {
        var game = new GameObject("Game");
        var logic = Child(game, "LogicManager", 0, 0).AddComponent<LogicScript>();
        var triangle = Child(game, "Triangle", -1.25f, 0.39f);
        triangle.AddComponent<PlayerScript>();
        triangle.AddComponent<Rigidbody2D>();
        triangle.AddComponent<Collider2D>();
        var aiTriangle = Child(game, "AITriangle", 0, 0);
        aiTriangle.AddComponent<AIGo>();
        aiTriangle.AddComponent<Rigidbody2D>();
        aiTriangle.AddComponent<Collider2D>();
        aiTriangle.SetActive(false);
        var circle = new GameObject("Circle");
        circle.AddComponent<CircleScript>().circleboom = new GameObject("circleboom").AddComponent<ParticleSystem>();
        circle.AddComponent<Collider2D>();
        Child(game, "CircleSpawner", 0, 0).AddComponent<SpawnCircles>().circles = circle;
        logic.scoreDisplay = new GameObject("Score").AddComponent<Text>();
        logic.aiInfo = new GameObject("AIInfo").AddComponent<Text>();
        logic.gameoverscreen = new GameObject("GameOverScreen");
        logic.gameoverscreen.SetActive(false);
        var deathParticles = new GameObject("deathParticles").AddComponent<ParticleSystem>();
        foreach (var (x, y, width, height) in new[] { (7.25f, 0f, 2f, 9f), (-7.25f, 0f, 2f, 9f), (0f, 4.5f, 16.5f, 2f), (0f, -4.5f, 16.5f, 2f) })
        {
            var lava = Child(game, "Lava", x, y);
            lava.AddComponent<Collider2D>().size = new Vector2(width, height);
            var behaviour = lava.AddComponent<LavaBehavior>();
            behaviour.gameoverscreen = logic.gameoverscreen;
            behaviour.deathParticles = deathParticles;
        }
        return game;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    static string Place(Transform transform) => $"{transform.position.x:0.00},{transform.position.y:0.00}";

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var game = BuildScene();
        var logic = game.transform.Find("LogicManager").GetComponent<LogicScript>();
        for (int frame = 1; Console.ReadLine() is string line; frame++)
        {
            Engine.Frame(game, line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
            var shown = game.transform.Find("AITriangle").gameObject.activeSelf ? "AITriangle" : "Triangle";
            var triangle = game.transform.Find(shown);
            var circle = game.transform.Find("Circle");
            Console.WriteLine($"{frame}: {logic.scoreDisplay.text} | {shown} {(triangle.gameObject.activeSelf ? Place(triangle) : "hidden")} | circle {(circle == null ? "none" : Place(circle))} | info {(logic.aiInfo.gameObject.activeSelf ? "on" : "off")} | game over {(logic.gameoverscreen.activeSelf ? "on" : "off")}");
        }
    }
}
