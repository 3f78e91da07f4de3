/*
 * Drives the adventure scene end to end through Play: each test starts from Play.Adventure() or
 * Play.Convini(), feeds script commands with Run and host commands such as "next", "click" and
 * "wait" with Do, advances time with Frames, and checks the printed screen. Line gives an object's
 * whole screen line, or null when it shows nothing, while Text gives only its shown string;
 * Play.Object and Play.Field reach into components and private fields where the screen shows too
 * little.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests
{
    [Fact]
    public void StartButtonPlaysTheOpening()
    {
        var play = Play.Adventure();

        Assert.Equal("TextWindow: \"……ここはどこだろう。\"", play.Line("TextWindow"));
        Assert.Equal("NameLabel: \"二階堂 冷\"", play.Line("NameLabel"));
        Assert.Contains("audio BGM: 悪巧み", play.Screen);
    }

    [Fact]
    public void ReadingTypesAtTheWindowIntervalAndLogsEachLine()
    {
        var play = Play.Adventure();
        // After the key the next line starts empty and types in: 30 frames after the press the
        // first nine characters show, and a second press fills in the rest, trailing space
        // included, within one frame.
        Host.PressKey(KeyCode.Z);
        play.Frames(2);
        Assert.Equal("", play.Text("TextWindow"));
        Assert.Null(play.Line("TextWindowFrame"));

        play.Frames(28);
        Assert.Equal("先輩、おはようござ", play.Text("TextWindow"));
        Assert.Equal("NameLabel: \"ヒメコ＝アリ\"", play.Line("NameLabel"));
        Host.PressKey(KeyCode.Z);
        play.Frames(1);
        Assert.Equal("先輩、おはようございます！ ", play.Text("TextWindow"));

        // Once the line is complete the cursor blinks, so 30 samples hold both "" and "▼"; after
        // next it stays empty throughout.
        Assert.Equal(new[] { "", "▼" }, play.Sample(30, () => play.Text("TextWindowCursor")).Distinct().OrderBy(s => s));

        play.Do("next");
        Assert.Null(play.Line("NameBox"));
        Assert.All(play.Sample(30, () => play.Text("TextWindowCursor")), s => Assert.Equal("", s));
        // The back log keeps each finished line as speaker「text」, and a line without a speaker as
        // bare text.
        var logs = Play.Field<Queue<string>>(Play.Object<BackLog>("BackLog"), "logs");
        Assert.Equal(new[] { "二階堂 冷「……ここはどこだろう。」", "ヒメコ＝アリ「先輩、おはようございます！」", "誰の話を聞こうか。" }, logs);
    }

    [Fact]
    public void StagingCommandsChangeCharactersBackgroundsWaitsSpeedAndSound()
    {
        // One script line sets up everything at once: S(h203) shows hBody2 and hFace3, E(r)
        // removes character r, and B(消去) after B(海, 1) leaves only BackgroundFore in full white;
        // with SP(1), six frames type four to six of the ten letters.
        var play = Play.Adventure().Run("S(h203); E(r); B(海, 1); B(消去); SP(1); MS(DogDays); SE(決定); @(n, abcdefghij);").Frames(6);

        Assert.StartsWith("Character_h: sprite hBody2", play.Line("Character_h"));
        Assert.StartsWith("Face_h: sprite hFace3", play.Line("Face_h"));
        Assert.Null(play.Line("Character_r"));
        Assert.Null(play.Line("Background"));
        Assert.Equal("BackgroundFore: sprite bg22", play.Line("BackgroundFore"));
        Assert.Equal(Color.white, Play.Object<SpriteRenderer>("BackgroundFore").color);
        Assert.InRange(play.Text("TextWindow").Length, 4, 6);
        Assert.Contains("audio BGM: DogDays volume 1", play.Screen);
        Assert.Contains("audio SE1: 決定", play.Screen);

        play.Run("MS(停止); SE(停止);").Frames(1);
        Assert.DoesNotContain("audio", play.Screen);
        play.Run("MS(再開);").Frames(1);
        Assert.Contains("audio BGM: DogDays", play.Screen);

        // W(1) still holds after 30 frames and has ended by 61.
        play.Run("W(1);").Frames(30);
        Assert.True(Play.Object<Waiter>("Waiter").isWaiting);
        play.Frames(31);
        Assert.False(Play.Object<Waiter>("Waiter").isWaiting);
    }

    [Fact]
    public void WaitHoldsTheCommandsAfterItAndTheInput()
    {
        var play = Play.Convini();
        // The next press runs during the wait, so DogDays starts only a few frames later, and the
        // page with 次 is still not shown because the press came while waiting.
        Play.Object<ConviniTextSystem>("ConviniSystem").SetNewText("$ W(1); MS(DogDays); $ @(n, 次);");
        play.Do("next");
        Assert.DoesNotContain("DogDays", play.Screen);
        play.Frames(5);
        Assert.Contains("audio BGM: DogDays", play.Screen);
        Assert.DoesNotContain("次", play.Text("ConviniTextWindow"));
    }

    [Fact]
    public void OneShotBubblesLiveForTheirTimeAndCanBeErased()
    {
        // The @@ arguments 10, 20 and 80 give a bubble at (20, 40, 0) with a text width of 80; by
        // 90 frames the bubble with time 1 is gone and the one with 5 remains, and @@(0) erases
        // both.
        var play = Play.Adventure().Run("@@(a, やっほー, 10, 20, 80, 1); @@(y, またね, 0, 0, 60, 5);").Frames(30);

        var bubbles = Host.Objects().Where(o => o.name == "OneShotDialog" && o.activeInHierarchy).ToList();
        Assert.Equal(2, bubbles.Count);
        Assert.Equal(new Vector3(20, 40, 0).ToString(), bubbles[0].transform.position.ToString());
        Assert.Equal(80, bubbles[0].GetComponentInChildren<Text>().rectTransform.sizeDelta.x);
        Assert.Contains("OneShotText: \"やっほー\"", play.Screen);

        play.Frames(60);
        Assert.DoesNotContain("やっほー", play.Screen);
        Assert.Contains("またね", play.Screen);
        play.Run("@@(0);").Frames(1);
        Assert.DoesNotContain("OneShot", play.Screen);
    }

    [Fact]
    public void EffectsAndActionsChangeThePanelCamerasAndCharactersOverFrames()
    {
        var play = Play.Adventure().Run("EF(colorout(black, 1, 1)); EF(zoom(2)); EF(colorchange(0.1, 1, 1, 1.5)); EF(coloranim(0.01, 0));");
        var panel = Play.Object<Image>("Panel");
        // colorout(black, 1, 1) takes the panel's alpha to about half by 30 frames and to full by
        // 61.
        play.Frames(30);
        Assert.InRange(panel.color.a, 0.4f, 0.6f);
        play.Frames(31);
        Assert.InRange(panel.color.a, 0.98f, 1.02f);
        // The main camera reports size 135 and the outlined camera 67.5, half of it; ColorFilter
        // is the main camera's post material, and its _Hue rises over ten frames.
        Assert.Contains("camera Outlined Camera: size 67.5", play.Screen);
        Assert.Contains("camera Main Camera: size 135 rotation (0, 0, 0) post ColorFilter", play.Screen);
        var filter = Play.Field<Material>(Play.Object<PostEffect>("Main Camera"), "_filterMaterial");
        float hue = filter.GetFloat("_Hue");
        play.Frames(10);
        Assert.True(filter.GetFloat("_Hue") > hue);

        play.Run("EF(colorchange(停止)); EF(colorout(noise, 0.5, 0));").Frames(1);
        Assert.Contains("post none", play.Screen.Split('\n').First(l => l.StartsWith("camera Main")));
        Assert.Equal("Panel: image blank material Noise", play.Line("Panel"));

        var ari = Play.Object<CharacterGraphics>("Character_a").transform;
        // moveabs places character a at once; move adds (30, 0) over half a second, so once shake
        // and color have run their course it ends at (35, 5, 0) in red.
        play.Run("A(a, moveabs((5, 5))); A(a, move((30, 0), 0.5)); A(a, shake((0, 3), 0.2, 2)); A(a, color((1, 0, 0, 1), 0.5));");
        Assert.Equal(new Vector3(5, 5, 0).ToString(), ari.position.ToString());
        play.Frames(60);
        Assert.Equal(new Vector3(35, 5, 0).ToString(), ari.position.ToString());
        Assert.Equal(new Color(1, 0, 0, 1).ToString(), Play.Object<SpriteRenderer>("Character_a").color.ToString());
    }

    [Fact]
    public void ChoiceRemovesAllFourButtonsAndSwitchesScene()
    {
        var play = Play.Adventure().Do("next", "next");
        Assert.Equal(4, play.Screen.Split('\n').Count(l => l.StartsWith("Choice")));

        play.Do("click ChoiceAri");

        Assert.DoesNotContain("Choice", play.Screen);
        Assert.Equal("TextWindow: \"今日からこのコンビニでお仕事です！\"", play.Line("TextWindow"));
    }

    [Fact]
    public void SkipRunsTheRestWithoutSoundButNotWhileWaitingNorInTheConviniPart()
    {
        // Skip runs on to the choice, keeping its final 決定2 sound but not the チーン along the way.
        var play = Play.Adventure().Do("click SkipButton");
        Assert.Equal("誰の話を聞こうか。 ", play.Text("TextWindow"));
        Assert.Contains("audio SE1: 決定2", play.Screen);
        Assert.DoesNotContain("チーン", play.Screen);
        Assert.Equal(4, play.Screen.Split('\n').Count(l => l.StartsWith("Choice")));

        // With a W(3) pending the skip does nothing and the first line stays; in the convini part
        // it plays no sound.
        play = Play.Adventure().Run("W(3);").Do("click SkipButton");
        Assert.DoesNotContain("audio SE", play.Screen);
        Assert.Equal("……ここはどこだろう。", play.Text("TextWindow"));

        play = Play.Convini().Do("click SkipButton");
        Assert.DoesNotContain("audio SE", play.Screen);
    }

    [Fact]
    public void TitleBackPanelOpensClosesAndReturnsToTheTitle()
    {
        // The title-back button is ignored while W(3) holds; two seconds later a click opens the
        // question, which cancel closes and confirm leaves for the title.
        var play = Play.Adventure().Run("W(3);").Do("click TitleBackButton");
        Assert.Null(play.Line("TitleBackPanel"));

        play.Do("wait 2", "click TitleBackButton");
        Assert.Contains("TitleBackQuestion", play.Screen);
        play.Do("click TitleBackCancel");
        Assert.DoesNotContain("TitleBackQuestion", play.Screen);

        play.Do("click TitleBackButton", "click TitleBackConfirm");
        Assert.Contains("StartButton", play.Screen);
    }

    [Fact]
    public void PartSwitchesFadeAndRestoreTheConviniState()
    {
        // After the fade to the adventure part and back, the convini window, DogDays, bg6 from
        // B(大学) and aFace10 from S(a110) are all restored.
        var play = Play.Convini().Run("B(大学); MS(DogDays); S(a110); EV(アドベンチャー移行, 404);").Do("wait 2");
        Assert.Contains("フェード", play.Screen);
        Assert.Equal("TextWindow: \"たからもの1の思い出です。\"", play.Line("TextWindow"));
        Assert.DoesNotContain("WorkYellow", play.Screen);

        play.Do("next", "next", "wait 1");
        Assert.Contains("ConviniTextWindowFrame", play.Screen);
        Assert.Null(play.Line("TextWindow"));
        Assert.Contains("audio BGM: DogDays", play.Screen);
        Assert.Equal("Background: sprite bg6", play.Line("Background"));
        Assert.StartsWith("Face_a: sprite aFace10", play.Line("Face_a"));
    }
}
