// Each test starts from a scene that example/ builds, with empty PlayerPrefs, and drives it with the start's commands.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance per test, so this runs before each one and resets the static state a
/// test would otherwise leave to the next.
/// </summary>
public abstract class Game
{
    readonly StringWriter printed = new StringWriter();

    protected Game()
    {
        // DeleteAll also rewrites PlayerPrefs.txt, so keys saved by an earlier test or run are
        // gone before any seeding.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        // A fixed seed makes every Range draw repeat on each run.
        UnityEngine.Random.InitState(1);
        Console.SetOut(printed);
        Scenes.Register();
    }

    protected static void Load(string scene, params string[] commands)
    {
        PlayerLoop.Load(scene);
        Play(commands);
    }

    protected static void Play(params string[] commands)
    {
        foreach (var command in commands)
            Program.Command(command);
    }

    protected static void StartGame(string lives = "ThreeLives") => Load("Scene1", "wait 0.5", "click GameManager " + lives);

    // The bird meets an intact branch of the oldest tree.
    protected static void Hit()
    {
        Tree().DodajGalaz(4, 0);
        Play("touch Tom galazLewa");
    }

    // What was printed since the last call.
    protected string Printed()
    {
        var text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// Active skips objects that are off in the hierarchy, so Assert.Null(Active(...)) passes for a
    /// hidden object as well as a missing one; Find also returns inactive objects.
    /// </summary>
    protected static GameObject Active(string name) => PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
    protected static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name);
    /// <summary>
    /// The first match in list order is the oldest active tree.
    /// </summary>
    protected static Tree1 Tree() => Active("Tree(Clone)").GetComponent<Tree1>();
    protected static bool On(Component parent, string child) => parent.transform.Find(child).gameObject.activeSelf;
    protected static Rigidbody2D Body(string name) => Active(name).GetComponent<Rigidbody2D>();
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
}
