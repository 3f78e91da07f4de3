using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Drives the game as the player does, through the example's host: typed commands and the screen.
public class Play
{
    readonly Game game = new Game();
    public string Screen { get; private set; }

    public Play(string scene = "TitleScene")
    {
        // A fixed seed makes random draws repeat, which the exact expected values depend on.
        Random.InitState(7);
        Screen = game.Start(scene);
    }

    public static Play Adventure() => new Play().Do("click StartButton");
    /// <summary>
    /// The next after skipping is what unlocks the buttons. Before it they stay locked.
    /// </summary>
    public static Play Convini() => new Play().Do("click SkipOpeningStartButton", "next");

    public Play Do(params string[] commands)
    {
        foreach (var command in commands) Screen = game.Do(command);
        return this;
    }

    public Play Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Step();
        // Stepping the host directly does not refresh Screen, so it is read again here.
        Screen = global::Game.Screen();
        return this;
    }

    // Reads a value after each of the next frames.
    public System.Collections.Generic.List<T> Sample<T>(int frames, System.Func<T> read) =>
        Enumerable.Range(0, frames).Select(_ => { Host.Step(); return read(); }).ToList();

    // Clicks a button without letting time pass.
    public Play Click(string name)
    {
        // Calls the handler directly, so no frames pass.
        Object<Button>(name).OnPointerClick(new PointerEventData(EventSystem.current));
        return this;
    }

    /// <summary>
    /// Matching "name: " keeps WorkYellow from matching WorkYellowText. Only the first matching
    /// line is returned.
    /// </summary>
    public string Line(string name) => Screen.Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
    public string Text(string name) => Object<Text>(name).text;

    public static T Object<T>(string name) => Game.Find(name, go => go.GetComponent<T>() != null).GetComponent<T>();
    public static T Field<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    // Runs the commands of a scenario string at once, as the skip does.
    public Play Run(string scenario)
    {
        // Every command runs at once, in order, with no frames between them.
        foreach (var group in new TextReader(scenario).ReadAllCommands())
            foreach (var command in group)
                command.Execute();
        return this;
    }
}
