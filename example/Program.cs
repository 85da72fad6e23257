/*
 * Runs the game from the console: it loads the level given as the first argument, prints the
 * pooled cube, then plays one command per input line and prints the resulting state after each.
 * Level plays Unity's part, building each scene object with its inspector values, sending Awake
 * and Start, and stepping frames. Play turns a command into one or more frames, or into a trigger
 * or collision message for the player. State reads everything back through Manager.m,
 * Pooler.pooler and GameObject.Find, so Load must run before any command.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// With no argument this loads level 1; a non-numeric argument makes int.Parse throw before
// anything is built.
Level.Load(args.Length > 0 ? int.Parse(args[0]) : 1);
GameObject cube = Pooler.pooler.cube;
// Printed after Load has sent Awake and Start, so it shows the cube as those calls left it for
// this level.
Console.WriteLine($"level {Manager.m.currentLevel}: cube {cube.transform.localScale} {cube.GetComponent<Renderer>().material.name}");

string line;
// ReadLine gives null at the end of input, which ends the loop.
while ((line = Console.ReadLine()) != null)
{
    Program.Play(line);
    Console.WriteLine(State());
}

// What the jobs change:
static string State()
{
    // Find only returns active objects, so State throws if Player, Crown or Tile has been
    // deactivated.
    Transform player = GameObject.Find("Player").transform;
    Transform crown = GameObject.Find("Crown").transform;
    Transform camera = Camera.main.transform;
    // The trail is the active pooled cubes; with none, LastOrDefault is null and the position
    // prints empty.
    GameObject[] trail = Pooler.pooler.cubes.Where(c => c.activeInHierarchy).ToArray();
    Manager m = Manager.m;
    return $"player {player.position} {player.rotation.eulerAngles.y}; trail {trail.Length} {trail.LastOrDefault()?.transform.position}"
        + $"; tile {GameObject.Find("Tile").transform.position}; crown on {crown.parent?.name ?? "-"} {crown.localPosition} {crown.localScale}; camera {camera.position}"
        + $"; win sound {player.GetComponent<AudioSource>().isPlaying}, music {camera.GetComponent<AudioSource>().enabled}"
        + $"; game over {m.isGameOver} UI {m.gameOverUI.activeInHierarchy}; level complete {m.isLevelComplete} UI {m.levelCompleteUI.activeInHierarchy}";
}

// Unity's part: a level's scene and its frames.
public static class Level
{
    // The scene's objects with their inspector values, then Awake and Start:
    public static void Load(int n)
    {
        // LoadScene runs first because it destroys every object left from the previous level;
        // after the building below, it would destroy the new ones instead.
        SceneManager.LoadScene(n);

        // The MainCamera tag is what Camera.main looks up, and the position (0, 5, -5) against the
        // player at the origin becomes Manager's camera offset in Start.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.transform.position = new Vector3(0, 5, -5);

        EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();

        Pooler pooler = new GameObject("Pooler").AddComponent<Pooler>();
        pooler.noOfCubes = 30;
        pooler.cube = new GameObject("Cube");
        pooler.cube.AddComponent<Renderer>();
        pooler.materials = Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => new Material { name = "Level" + i });

        GameObject player = new GameObject("Player");
        player.AddComponent<Rigidbody>();
        // Disabled so the player stands still: Frame moves it only while this force is enabled,
        // and the tests expect the first tap to enable it.
        player.AddComponent<ConstantForce>().enabled = false;
        player.AddComponent<AudioSource>();
        Player script = player.AddComponent<Player>();
        script.circle = new GameObject("Circle");
        script.hand = new GameObject("Hand");

        Manager manager = new GameObject("Manager").AddComponent<Manager>();
        manager.player = player.transform;
        manager.gameOverUI = new GameObject("GameOverUI");
        // Both UIs start hidden; Manager.GameOver and Manager.LevelComplete activate them.
        manager.gameOverUI.SetActive(false);
        manager.levelCompleteUI = new GameObject("LevelCompleteUI");
        manager.levelCompleteUI.SetActive(false);

        // What the player runs into; Tile and Platform animate:
        string[] names = { "Tile", "Platform", "Wall", "Crown", "WinPoint", "CameraFollow" };
        // Tags are matched to names by index, so both arrays must keep the same length; Wall
        // carries the same tag as Tile.
        string[] tags = { "White Tile", "Platform", "White Tile", "Crown", "Untagged", "Untagged" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject g = new GameObject(names[i]) { tag = tags[i] };
            g.AddComponent<Collider>();
            // Only Tile and Platform, at indexes 0 and 1, get an Animasion, disabled and aimed at
            // (0, -2, 0).
            if (i < 2)
            {
                Animasion animasion = g.AddComponent<Animasion>();
                animasion.targetPosition = new Vector3(0, -2, 0);
                animasion.enabled = false;
            }
        }

        // Every object gets Awake before any gets Start, as in Unity, so Manager.Start can read
        // the camera and player and the statics set in Awake already exist.
        foreach (string message in new[] { "Awake", "Start" })
        {
            pooler.gameObject.SendMessage(message);
            player.SendMessage(message);
            manager.gameObject.SendMessage(message);
        }
    }

    // ConstantForce moves the player, then Update and FixedUpdate:
    public static void Frame(bool mouseButton0Down)
    {
        Input.mouseButton0Down = mouseButton0Down;
        // With a step of 0.02, Animasion's speed 5 gives a Lerp factor of 0.1: a tile falling from
        // y 0 to -2 is at -0.2 after one Update and about -0.82 after five.
        Time.deltaTime = 0.02f;
        Transform player = GameObject.Find("Player").transform;
        if (player.GetComponent<ConstantForce>().enabled)
        {
            // Forward at a y angle of 0 is (0, 0, 1), so each moving frame adds 0.1 to z.
            player.position += player.forward * 0.1f;
        }

        // All Updates run before any FixedUpdate, in the order Player, Manager, Tile, Platform.
        foreach (string message in new[] { "Update", "FixedUpdate" })
        {
            foreach (string name in new[] { "Player", "Manager", "Tile", "Platform" })
            {
                // If any of these four is inactive, Find returns null and the frame throws.
                GameObject.Find(name).SendMessage(message);
            }
        }
    }
}

public partial class Program
{
    // tap, tap ui, run N, touch NAME or hit NAME:
    public static void Play(string command)
    {
        // Unknown first words do nothing; run without a count throws on words[1].
        string[] words = command.Split(' ');
        GameObject player = GameObject.Find("Player");
        switch (words[0])
        {
            case "tap":
                // A clicked UI button stays selected until the next plain tap:
                EventSystem.current.currentSelectedGameObject = words.Length > 1 ? new GameObject("Button") : null;
                Level.Frame(true);
                break;
            case "run":
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Level.Frame(false);
                }
                break;
            case "touch":
                // touch passes the named object's Collider as OnTriggerEnter's argument; hit wraps
                // the object in a Collision for OnCollisionEnter.
                player.SendMessage("OnTriggerEnter", GameObject.Find(words[1]).GetComponent<Collider>());
                break;
            case "hit":
                player.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find(words[1]) });
                break;
        }
    }
}
