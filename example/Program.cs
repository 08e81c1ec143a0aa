// The start: does the Unity engine's host part for the game's scripts. It builds the scenes (Scenes.cs), runs the frames
// and turns typed commands, one a line, into clicks, taps, keys and contacts; each command then runs one frame.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        PlayerLoop.Load("Comic");
        Console.WriteLine("commands: click OBJECT METHOD, tap, key Escape, touch A B, wait SECONDS, show, quit");
        string line;
        // Application.quit is checked before each read, so a Quit called by a script during the
        // last command's frames ends the loop without reading another line; running out of input
        // also ends it.
        while (!Application.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
    }

    /// <summary>
    /// Each command first sets up input or sends messages, then runs its frames; the count stays 1
    /// unless a well-formed wait changes it, so unknown or malformed commands still advance one
    /// frame.
    /// </summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 3:
                Find(words[1])?.SendMessage(words[2]);
                break;
            case "tap":
                // The active SecurityPanel becomes the selected object, or null if none is active,
                // and mouse button 0 reads as pressed only during the frame that follows, because
                // Frame clears it at its end.
                EventSystem.current.currentSelectedGameObject = PlayerLoop.objects.Find(o => o.name == "SecurityPanel" && o.activeInHierarchy);
                Input.mouseButton0 = true;
                break;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None:
                Input.keyDown = key;
                break;
            case "touch" when words.Length == 3:
                var a = Find(words[1]);
                var b = Find(words[2]);
                // Both names must resolve before anything is sent; each object then gets
                // OnTriggerEnter2D with the other's collider, and DontRequireReceiver keeps
                // objects without that handler from printing a warning.
                if (a && b)
                {
                    a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
                    b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
                // Frames are counted at 60 per second: wait 1.5 gives 90 frames and wait 0.2 gives
                // 12; a negative value gives a negative count, so no frame runs.
                frames = (int)Math.Round(seconds * 60);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        for (int i = 0; i < frames; i++)
            PlayerLoop.Frame();
    }

    // An object by its name among the active ones, the oldest first.
    static GameObject Find(string name)
    {
        var found = PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
        // Uses Object's bool conversion: a missing object prints this message and returns null,
        // which the callers skip with ?. or their && check.
        if (!found)
            Console.WriteLine("no active object: " + name);
        return found;
    }

    /// <summary>
    /// Show runs before the command's own frame, so the labels it prints are those collected by
    /// OnGUI during the previous frame; Frame clears them at its start.
    /// </summary>
    static void Show()
    {
        foreach (var o in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Text>() is Text text)
                Console.WriteLine(o.name + ": " + text.text);
            if (o.GetComponent<Image>() is Image image)
                Console.WriteLine(o.name + ": " + image.sprite?.name);
            if (o.GetComponent<ptakBehaviour>() && o.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                Console.WriteLine(o.name + ": velocity " + rb.velocity + ", gravity " + rb.gravityScale + ", rotation " + o.transform.rotation);
            if (o.GetComponent<SkinsManag>() is SkinsManag skins)
                Console.WriteLine("Feathers: " + skins.Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.sprites[0]?.name);
        }
        foreach (var label in GUI.labels)
            Console.WriteLine("label: " + label);
    }
}
