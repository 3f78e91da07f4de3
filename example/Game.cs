// The host's part: turns typed commands into the engine's input and prints what the screen shows.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// The host is quit and the scenes registered before LoadScene; one Step and one second of Run
    /// then pass, so the first screen shows the scene as it stands after that second.
    /// </summary>
    public string Start(string scene)
    {
        Host.Quit();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Step();
        Host.Run(1f);
        return Screen();
    }

    // Gives one typed command; returns the screen, or null for quit.
    public string Do(string line)
    {
        // Splitting into at most two parts keeps a spaced name whole: "click Start Button" gives
        // the command "click" and the argument "Start Button". A blank line gives an empty
        // command, which falls to the unknown-command reply.
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // Every command that breaks out of the switch advances the game by this many seconds
        // before the screen is read; only wait changes it, while look, quit and the error replies
        // return without any time passing.
        float seconds = 1f;
        switch (words[0])
        {
            case "click":
                // When no active object with a Button matches, the ?. skips the click, but the
                // second still runs.
                Find(arg, go => go.GetComponent<Button>() != null)?.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
                break;
            case "next":
                Host.PressKey(KeyCode.Z);
                break;
            case "hover":
                Host.Hover(Find(arg, go => go.GetComponent<IPointerEnterHandler>() != null));
                break;
            case "leave":
                Host.Hover(null);
                break;
            case "drag":
                var parts = arg.Split(' ');
                // The last two words are X and Y and everything before them is the name, so "drag
                // Red Card 10 20" moves the mouse to (10, 20, 0) and sends OnDrag to the object
                // found as "Red Card"; fewer than two words gives the usage reply.
                if (parts.Length < 2 || !Number(parts[parts.Length - 2], out float x) || !Number(parts[parts.Length - 1], out float y))
                    return "usage: drag NAME X Y";
                var target = Find(string.Join(" ", parts.Take(parts.Length - 2)), go => true);
                Host.MoveMouse(new Vector3(x, y, 0));
                target?.SendMessage("OnDrag");
                break;
            case "wait":
                // A failed parse leaves seconds at 0, but the early return keeps it from reaching
                // Run.
                if (!Number(arg, out seconds))
                    return "usage: wait S";
                break;
            case "look":
                return Screen();
            case "quit":
                return null;
            default:
                return "unknown command: " + words[0];
        }
        Host.Run(seconds);
        return Screen();
    }

    static bool Number(string s, out float value) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    // An active object by its name, or else by the text it shows.
    public static GameObject Find(string name, System.Func<GameObject, bool> fits)
    {
        // An exact name wins over a text match: "Start" picks an object named Start before one
        // showing "Start game"; among equals, the earlier one in Host.Objects() wins.
        var candidates = Host.Objects().Where(go => go.activeInHierarchy && fits(go)).ToList();
        return candidates.FirstOrDefault(go => go.name == name)
            ?? candidates.FirstOrDefault(go => go.GetComponent<Text>() != null && go.GetComponent<Text>().text.Contains(name));
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        var cameras = new List<Camera>();
        var audio = new List<AudioSource>();
        // Each active object that shows something gets one line; cameras and playing audio are
        // gathered along the way and printed after all objects, audio first.
        foreach (var go in Host.Objects().Where(go => go.activeInHierarchy))
        {
            var shows = new List<string>();
            foreach (var c in Host.Components(go))
            {
                // The else-if chain lets each component add at most one entry; empty or fully
                // transparent text and images are left out.
                if (c is Text text && text.text != "" && text.color.a > 0)
                    shows.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
                else if (c is Image image && image.color.a > 0)
                    shows.Add("image " + (image.sprite != null ? image.sprite.name : "blank") + (image.material != null ? " material " + image.material.name : ""));
                else if (c is SpriteRenderer sprite && sprite.sprite != null && sprite.color.a > 0)
                    shows.Add("sprite " + sprite.sprite.name);
                else if (c is Button button && button.interactable)
                    shows.Add("[button]");
                else if (c is Camera camera)
                    cameras.Add(camera);
                else if (c is AudioSource source && source.isPlaying)
                    audio.Add(source);
            }
            if (shows.Count == 0) continue;
            var t = go.transform;
            // Comparing the printed strings means values that round to zero at two decimals count
            // as zero: a position of (0.001, 0, 0) prints as "(0, 0, 0)" and is omitted.
            if (t.position.ToString() != Vector3.zero.ToString()) shows.Add("at " + t.position);
            if (t.rotation.eulerAngles.ToString() != Vector3.zero.ToString()) shows.Add("rotation " + t.rotation.eulerAngles);
            if (t.localScale.ToString() != Vector3.one.ToString()) shows.Add("scale " + t.localScale);
            screen.AppendLine(go.name + ": " + string.Join(" ", shows));
        }
        foreach (var source in audio)
            screen.AppendLine("audio " + source.name + ": " + source.clip.name + " volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (var camera in cameras)
            screen.AppendLine("camera " + camera.name + ": size " + camera.orthographicSize + " rotation " + camera.transform.rotation.eulerAngles + " post " + (camera.postMaterial != null ? camera.postMaterial.name : "none"));
        return screen.ToString().TrimEnd();
    }
}
