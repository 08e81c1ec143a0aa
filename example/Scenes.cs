// The game's two scenes, built from the real scripts as Unity builds them from the scene files, which are not in the project.
// A line an object: its name, its tag (#), its components and its scripts' number fields (name=value); a space more
// than the line above makes it that object's child; "-" starts it off, "*" makes it a prefab, which is not in the scene.
// The scripts' public object fields point at the object of the field's name; sprites and sounds are blank placeholders
// that carry that name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    const string Comic = @"
Comic StartComic Animator Rigidbody2D
przycisk Button Animator
BackgroundReplacer #BackgroundReplacer";

    const string Scene1 = @"
GameManager GameManager
UIManager UIManager
ScoreManager ScoreManag
SkinsManager SkinsManag
PtakManager PtakManag
VoiceManager VoiceManag
Forest AudioSource
SpawnTree SpawnTree speed=600
treeStart treeStart Rigidbody2D
MobileUtils MobileUtilsScript
Niebo Niebo1 Rigidbody2D speed=1.5
*Niebo1 Niebo1 Rigidbody2D speed=1.5
*niebo2 niebo2 Rigidbody2D speed=1.5
*Tree #Tree Tree1 Rigidbody2D SpriteRenderer Animator
 -galazLewa #Galaz
 -galazPrawa #Galaz
 -uszkGalazLewa #Galaz
 -uszkGalazPrawa #Galaz
 -zlamanaGalazLewa #Galaz
 -zlamanaGalazPrawa #Galaz
 -monetaLewa #Moneta
 -monetaPrawa #Moneta
 -Peanut #Peanut
 ScoreAdd #ScoreAdd
*Feathers ParticleSystem
-Tom ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000
-Zoe ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000 CzyKobieta=1
-Johnny ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000
-Laura ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000 CzyKobieta=1
-Pinguin ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000
-Jack ptakBehaviour Rigidbody2D Animator ForceUp=800 ForceSide=3000
Oko
-guz
-podbiteOko
-Explosion ExplosionScript
 Hundred Animator
LeftStopper #LeftStopper
RightStopper #RightStopper
TopStopper #TopStopper
LeftButton #ButtonONLeft
RightButton #ButtonONRight
TreeDestroyer #TreeDestroyer
BackgroundReplacer #BackgroundReplacer
BackgroundDestroyer #BackgroundDestroyer
StartPanel Animator
 voiceButton Image
GamePanel Animator
 scoreMain Text
 coinsMain Text
 Serce1 Image
 Serce2 Image
 Serce3 Image
 Serce4 Image
 Pause
-GamePausePanel
 voiceButton2 Image
-TimeCounterPanel TimeCounter
 TimeCounter Text
-GameOverEgg Animator
 scoreEnd Text
 HighScoreEnd Text
 CoinsEnd Text
-AdvEgg Animator
-SkinsChanger Animator
 Coins Text
 Name Text
 Price Text
 BuyText Text
 Twarz Image
-Taps Animator
-SecurityPanel
HidingPanel Animator";

    // The fields whose object stands under another name: the bird's hit Particle is the Feathers prefab, whose sprite
    // follows the selected bird. (The broken branches keep the tag Galaz: a bird that meets one costs no life.)
    static readonly Dictionary<string, string> Named = new Dictionary<string, string>
    {
        ["gm"] = "GameManager", ["UI"] = "UIManager", ["TimeCount"] = "TimeCounter",
        ["Particle"] = "Feathers", ["sky1"] = "Niebo1", ["sky2"] = "niebo2",
    };

    public static void Register()
    {
        PlayerLoop.scenes["Comic"] = () => Build(Comic);
        PlayerLoop.scenes["Scene1"] = () =>
        {
            var built = Build(Scene1);
            T Get<T>(string name) where T : Component => built.Find(o => o.name == name).GetComponent<T>();
            foreach (var sized in new[] { "Tree", "Niebo", "Niebo1", "niebo2" })
                Get<BoxCollider2D>(sized).size = new Vector2(6, 10);
            var tree = Get<Animator>("Tree");
            tree.clips["coinRightTrue"] = ("monetaPrawa", true);
            tree.clips["coinLeftTrue"] = ("monetaLewa", true);
            tree.clips["coinDestroy"] = ("monetaPrawa", false);
            tree.clips["coinLeftDestroy"] = ("monetaLewa", false);
            Get<AudioSource>("Forest").clip = new AudioClip { name = "Forest" };
            for (int i = 1; i <= 4; i++)
                Get<Image>("Serce" + i).sprite = new Sprite { name = "serce" };
        };
    }

    static List<GameObject> Build(string scene)
    {
        var built = new List<GameObject>();
        var prefabs = new HashSet<GameObject>();
        var parents = new List<GameObject>();
        foreach (var line in scene.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var depth = line.Length - line.TrimStart().Length;
            var words = line.Trim().Split(' ');
            var go = new GameObject(words[0].TrimStart('-', '*'));
            go.AddComponent<BoxCollider2D>(); // so that any object can be met by a contact
            foreach (var word in words.Skip(1).Where(w => w[0] == '#'))
                go.tag = word.Substring(1);
            foreach (var word in words.Skip(1).Where(w => w[0] != '#' && !w.Contains('=')))
                go.AddComponent(typeof(GameManager).Assembly.GetType(word) ?? typeof(GameObject).Assembly.GetTypes().First(t => t.Name == word));
            foreach (var pair in words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('=')))
                foreach (var c in go.GetComponents<MonoBehaviour>())
                    if (c.GetType().GetField(pair[0]) is FieldInfo f)
                        f.SetValue(c, Convert.ChangeType(pair[1], f.FieldType, CultureInfo.InvariantCulture));
            if (depth > 0)
                go.transform.SetParent(parents[depth - 1].transform);
            parents.RemoveRange(depth, parents.Count - depth);
            parents.Add(go);
            go.SetActive(words[0][0] != '-');
            if (words[0][0] == '*' || depth > 0 && prefabs.Contains(go.transform.parent.gameObject))
                prefabs.Add(go);
            built.Add(go);
        }
        PlayerLoop.objects.RemoveAll(prefabs.Contains);
        foreach (var script in built.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            foreach (var field in script.GetType().GetFields().Where(f => !f.IsStatic && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
            {
                var name = Named.GetValueOrDefault(field.Name, field.Name);
                var go = built.Find(o => o.name == name);
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(script, go ?? throw new Exception("no object " + name));
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(script, go.GetComponent(field.FieldType));
                else
                {
                    var placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                    placeholder.name = name;
                    field.SetValue(script, placeholder);
                }
            }
        return built;
    }
}
