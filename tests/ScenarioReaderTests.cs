/*
 * Checks the scenario reader and its helpers, then uses Play to check what the scene does frame by
 * frame with bad input, typed text and queued character moves. Tests that need a running scene
 * start from Play.Adventure and advance time with Frames, so each assertion reads state after a
 * fixed number of host steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScenarioReaderTests
{
    [Fact]
    public void ReadsGroupsIntoTranslatedCommandsWithCursorControl()
    {
        // Lines starting with # are skipped and each $ line becomes one group. The expected types
        // show an erase-cursor command before the first group's translated commands and after the
        // second group's.
        var reader = new TextReader("# comment\n$ S(a104); @(a, こんにちは);\n# another\n$ W(0.5); SEL();");

        var first = reader.Read().ToArray();
        var second = reader.Read().ToArray();

        Assert.Equal(new[] { typeof(CommandEraseCursor), typeof(CommandShow), typeof(CommandText) }, first.Select(c => c.GetType()));
        Assert.Equal(new[] { typeof(CommandWait), typeof(CommandSelect), typeof(CommandEraseCursor) }, second.Select(c => c.GetType()));
        // Once both groups are consumed, a further Read yields an empty sequence, and an
        // unrecognised command name translates to null.
        Assert.Empty(reader.Read());
        Assert.Null(new CommandTranslator().Translate("XYZ(1)"));
    }

    [Fact]
    public void ArgumentsSplitOnlyAtTheOutermostCommas()
    {
        // Commas nested inside parentheses stay within one argument, so the effect call keeps its
        // inner vector and numbers intact.
        Assert.Equal(new[] { "a", "shake((0, 3), 0.15, 1)" }, Utilities.VariablesStringToVariables("a, shake((0, 3), 0.15, 1)"));
        Assert.True(Utilities.TryParseVector2("(3, -4)", out var v2));
        Assert.Equal(new Vector2(3, -4).ToString(), v2.ToString());
        Assert.True(Utilities.TryParseVector4("(1, 0.5, 0, 1)", out var v4));
        Assert.Equal(0.5f, v4.y);
        // A non-numeric component makes parsing report false rather than throw.
        Assert.False(Utilities.TryParseVector2("(a, 1)", out _));
    }

    [Fact]
    public void WrongArgumentsAndUnknownNamesAreReportedWithoutBreakingTheScenario()
    {
        var translator = new CommandTranslator();
        // Each malformed case still translates to its own command type, so a wrong argument count
        // or unknown name never becomes null.
        foreach (var (text, type) in new[] { ("W(1, 2)", typeof(CommandWait)), ("@(hello)", typeof(CommandText)), ("S(q100)", typeof(CommandShow)),
            ("EV(ないもの)", typeof(CommandEvent)), ("EV(コンビニフラグ, x, y)", typeof(CommandEvent)), ("B(月面)", typeof(CommandBackGround)), ("EF(zoom(1, 2))", typeof(CommandEffect)) })
            Assert.IsType(type, translator.Translate(text));

        // At run time a text command with an unrecognised speaker still shows its text after 30
        // frames, and no NameBox line appears on the screen.
        var play = Play.Adventure().Run("@(q, だれ);").Frames(30);
        Assert.Equal("だれ", play.Text("TextWindow"));
        Assert.Null(play.Line("NameBox"));
    }

    [Fact]
    public void TypingNeverShowsATagHalfOpen()
    {
        var play = Play.Adventure();
        var window = Play.Object<TextWindowController>("TextWindow");
        window.ShowAll();
        window.EraseText();
        // Text is queued straight into the emptied window, bypassing the scenario.
        window.AddText("ab<color=orange>cd</color>e", "");

        var shown = new List<string>();
        // Reading after every single frame captures each intermediate typed state across 40
        // frames.
        for (int i = 0; i < 40; i++) shown.Add(play.Frames(1).Text("TextWindow"));

        Assert.Contains("ab<color=orange>c</color>", shown);
        Assert.Equal("ab<color=orange>cd</color>e", shown.Last());
        // With the colour tags removed no stray < remains, and opening and closing tags always
        // appear together, so a tag is shown whole and closed from its first coloured character.
        Assert.All(shown, s => Assert.DoesNotContain("<", Regex.Replace(s, "<color=orange>|</color>", "")));
        Assert.All(shown, s => Assert.Equal(s.Contains("<color=orange>"), s.Contains("</color>")));
    }

    [Fact]
    public void QueuedMovesRunOneAfterAnother()
    {
        var play = Play.Adventure();
        var effector = Play.Object<CharacterEffector>("Character_m");
        // The absolute move sets the start, then two relative moves are queued. After 30 frames
        // the position is exactly (60, 0, 0), so the second move has not yet shifted it. Sixteen
        // more frames bring it to (60, -30, 0).
        effector.MovePositionAbsolutely(new Vector2(0, 0));
        effector.MovePositionRelatively(0.5f, new Vector2(60, 0));
        effector.MovePositionRelatively(0.25f, new Vector2(0, -30));

        play.Frames(30);
        Assert.Equal(new Vector3(60, 0, 0).ToString(), effector.transform.position.ToString());
        play.Frames(16);
        Assert.Equal(new Vector3(60, -30, 0).ToString(), effector.transform.position.ToString());
    }
}
