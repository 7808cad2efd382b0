// Starts the game at the Tittle scene, as the built game does, and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Reads commands until standard input ends, after switching to the invariant culture so
// float.Parse and the printed numbers use a dot. Each known command runs frames through Scenes and
// then prints a status line: the scene name alone on the title, or readings taken from the stage's
// objects.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    // An empty line gives no words, so FirstOrDefault returns null and the line falls to the
    // unknown-command branch.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "wait":
            Scenes.Wait(float.Parse(words[1]));
            break;
        case "hold":
            Scenes.Hold(words[1], float.Parse(words[2]), float.Parse(words[3]));
            break;
        case "press":
            // Rejoins the remaining words so that names with spaces, such as "joystick button 7",
            // reach Input whole.
            Scenes.Press(string.Join(' ', words.Skip(1)));
            break;
        case "click":
            Scenes.Click();
            break;
        case "look":
            foreach (GameObject obj in Engine.scene.Where(o => o.activeSelf))
            {
                SpriteRenderer spr = obj.GetComponent<SpriteRenderer>();
                Vector3 pos = obj.transform.position;
                Console.WriteLine($"  {obj.name} ({pos.x:0.##}, {pos.y:0.##}) z {obj.transform.localEulerAngles.z:0.#}{(spr == null ? "" : spr.enabled ? " shown" : " hidden")}");
            }
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            continue;
    }
    // Only stage scenes lay out a Main object, so a null here means the title is showing.
    GameObject main = GameObject.Find("Main");
    if (main == null)
    {
        Console.WriteLine(Engine.sceneName);
        continue;
    }
    Text ready = GameObject.Find("Ready_go").GetComponent<Text>();
    Vector3 player = GameObject.Find("Player").transform.position;
    // The minimap counts as on while an active Cameramap(Clone) exists.
    Console.WriteLine($"{Engine.sceneName} | {GameObject.Find("Stage_text").GetComponent<Text>().text} | {ready.text}{(ready.enabled ? "" : " (hidden)")}"
        + $" | gra_dir {main.GetComponent<Controller>().gra_dir:0.#} | minimap {(GameObject.Find("Cameramap(Clone)") == null ? "off" : "on")}"
        + $" | player ({player.x:0.##}, {player.y:0.##}) | gohans {GameObject.FindGameObjectsWithTag("Gohan").Length}"
        + $" | arrow {GameObject.Find("Arrow").transform.localEulerAngles.z:0.#}");
}
