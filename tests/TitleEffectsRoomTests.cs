/*
 * Exercises the title flow, named effects, camera post effects, audio, the room scene and objects
 * kept across scenes, all through Play and the host's object list. Named returns the first live
 * object with a given name, or null when none matches, which lets tests check that effects removed
 * themselves. Some tests use reflection to reset a static flag before a fresh start, or to read
 * materials held in private fields, so they depend on those field names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TitleEffectsRoomTests
{
    static GameObject Named(string name) => Host.Objects().FirstOrDefault(o => o.name == name);

    [Fact]
    public void CautionShowsOnTheFirstTitleOnlyAndTheTitleResetsAudioAndEffects()
    {
        // Setting the static flag before constructing Play makes this start count as the first
        // title, whatever earlier tests in the same process left in it.
        typeof(AppInitializer).GetField("firstAwake", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        var play = new Play();
        Assert.Contains("CautionText", play.Screen);

        play.Do("click SkipOpeningStartButton", "next").Run("EF(shot(街灯));");
        // One shot effect is held in the static list, and returning to the title must empty it.
        Assert.Single(EffectController.currentEffectObjects);
        play.Do("click TitleBackButton", "click TitleBackConfirm");
        Assert.Contains("StartButton", play.Screen);
        Assert.DoesNotContain("CautionText", play.Screen);
        Assert.Empty(EffectController.currentEffectObjects);

        play.Do("click SkipOpeningStartButton");
        // After the return, starting again must begin BGM playback, which the screen reports by
        // clip name.
        Assert.Contains("audio BGM: Specification", play.Screen);
    }

    [Fact]
    public void CreditButtonOpensAndClosesTheCredits()
    {
        // The same button toggles the credits, so a second click hides them.
        var play = new Play().Do("click CreditButton");
        Assert.Contains("CreditText", play.Screen);
        play.Do("click CreditButton");
        Assert.DoesNotContain("CreditText", play.Screen);
    }

    [Fact]
    public void NamedEffectsSpawnUnderTheirParentsAndRemoveThemselvesOrStay()
    {
        var play = Play.Adventure();
        var parents = new Dictionary<string, string>
        {
            ["TVノイズ"] = "ScreenEffects", ["フェード"] = "ScreenEffects", ["ノイズ"] = "ScreenEffects", ["ダンサー"] = "WorldEffects", ["街灯"] = "WorldEffects",
            ["黒枠"] = "FrameEffects", ["人影"] = "WorldEffects", ["タンポポ"] = "WorldEffects", ["パーティクル全域1"] = "WorldEffects", ["炸裂アリ"] = "WorldEffects",
        };
        // Each named effect is shot once, then an unknown name. The unknown one adds nothing, so
        // exactly ten matching objects exist, each under the parent given in the dictionary.
        foreach (var name in parents.Keys) play.Run($"EF(shot({name}));");
        play.Run("EF(shot(ないもの));").Frames(1);
        foreach (var (name, parent) in parents) Assert.Equal(parent, Named(name).transform.parent.name);
        Assert.Equal(10, Host.Objects().Count(o => parents.ContainsKey(o.name)));

        var shadow = Named("人影").transform;
        // Over 600 frames the shadow's x scale reaches 2 at least once but is 1 in more than 400
        // samples, so it only pulses briefly.
        var scales = play.Sample(600, () => shadow.localScale.x);
        Assert.Contains(2f, scales);
        Assert.True(scales.Count(s => s == 1f) > 400);

        // By now the three screen effects have removed themselves. ダンサー and タンポポ stay, with 30 and
        // 60 children, and every Dancer's animator is enabled.
        Assert.Null(Named("TVノイズ"));
        Assert.Null(Named("フェード"));
        Assert.Null(Named("ノイズ"));
        Assert.Equal(30, Named("ダンサー").transform.childCount);
        Assert.All(Host.Objects().Where(o => o.name == "Dancer"), d => Assert.True(d.GetComponent<Animator>().enabled));
        Assert.Equal(60, Named("タンポポ").transform.childCount);

        // Shooting 消去 clears all remaining named effects within one frame.
        play.Run("EF(shot(消去));").Frames(1);
        Assert.DoesNotContain(Host.Objects(), o => parents.ContainsKey(o.name));
    }

    [Fact]
    public void PostEffectDecidesWhatTheCamerasDraw()
    {
        var play = Play.Adventure();
        var effect = Play.Object<PostEffect>("Main Camera");
        // Main returns the screen line for the main camera, whose ending names the post effect it
        // draws with.
        string Main() => play.Screen.Split('\n').First(l => l.StartsWith("camera Main Camera"));

        Assert.EndsWith("post none", Main());
        effect.SetGlitch(true);
        play.Frames(1);
        Assert.EndsWith("post Glitch", Main());
        // With glitch still on, enabling the filter switches the reported post effect to
        // ColorFilter.
        effect.SetFilter(true, 0, 1, 1, 1.85f);
        effect.SetFilterAnimation(0, 0.1f);
        play.Frames(1);
        Assert.EndsWith("post ColorFilter", Main());
        var filter = Play.Field<Material>(effect, "_filterMaterial");
        // Over 15 frames the gamma rises above 2 and ends below its peak, so the animation has
        // already turned back.
        var gammas = play.Sample(15, () => filter.GetFloat("_Gamma"));
        Assert.True(gammas.Max() > 2f && gammas.Last() < gammas.Max());
        Assert.Equal("Outlined", Play.Field<Material>(effect, "_mergeMaterial").GetTexture("_SubTex").name);

        // Zooming by 2 reports the outlined camera at size 67.5 with its Outline effect. The
        // outline pixel width is 4 divided by the screen width, compared to five decimals.
        play.Run("EF(zoom(2));").Frames(1);
        Assert.Contains("camera Outlined Camera: size 67.5 rotation (0, 0, 0) post Outline", play.Screen);
        var outline = Play.Field<Material>(Play.Object<PostEffectOutlinedObjects>("Outlined Camera"), "_outlineMaterial");
        Assert.Equal(4f / Screen.width, outline.GetVector("_PixelSize").x, 5);
    }

    [Fact]
    public void AudioPlaysByNameStopsFadesAndDistorts()
    {
        var play = Play.Convini();
        var bgm = Play.Object<AudioSource>("BGM");
        // Requesting the clip already playing does not restart it, so its time stays past one
        // second, and the unknown names change nothing. Switching to another clip below starts it
        // from near zero.
        play.Run("MS(Specification); MS(ないもの); SE(ないもの);").Frames(1);
        Assert.True(bgm.time > 1f);
        Assert.Equal("Specification", bgm.clip.name);

        play.Run("MS(冷蔵庫); SE(決定); SE(心音);").Frames(1);
        Assert.Contains("audio BGM: 冷蔵庫 volume 1", play.Screen);
        // The two sound effects play on separate sources, SE1 and SE2.
        Assert.Contains("audio SE1: 決定 volume 1", play.Screen);
        Assert.Contains("audio SE2: 心音 volume 1", play.Screen);
        Assert.True(bgm.time < 0.1f);
        // SE(停止) removes every SE line from the screen.
        play.Run("SE(停止);").Frames(1);
        Assert.DoesNotContain("audio SE", play.Screen);

        play.Run("EV(BGM歪み);");
        // Over 480 frames the distortion level peaks between 0.59 and 0.6 and ends below 0.6.
        // Turning it off removes the filter component within two frames.
        var levels = play.Sample(480, () => bgm.GetComponent<AudioDistortionFilter>().distortionLevel);
        Assert.InRange(levels.Max(), 0.59f, 0.6f);
        Assert.True(levels.Last() < 0.6f);
        play.Run("EV(BGM歪みオフ);").Frames(2);
        Assert.Null(bgm.GetComponent<AudioDistortionFilter>());

        // Fading out leaves the volume near half after 30 frames. After 31 more it is zero and BGM
        // is gone from the screen.
        AudioController.FadeOutBGM();
        play.Frames(30);
        Assert.InRange(bgm.volume, 0.4f, 0.6f);
        play.Frames(31);
        Assert.DoesNotContain("audio BGM", play.Screen);
        Assert.Equal(0, bgm.volume);
    }

    [Fact]
    public void RoomCameraTurnsByQuarterTurnsAndObjectsFollow()
    {
        var play = new Play("RoomScene");
        var camera = Named("3D Camera").transform;
        // The room camera starts at 270 degrees around y.
        Assert.Equal(270f, camera.rotation.eulerAngles.y, 3);

        // Two right clicks ten frames apart, then a second's wait, bring it to 0. The 0.001 offset
        // before modulo 360 makes 359.9995 read as 0.0005, so both ends of the wrap compare equal.
        // The movable object's rotation matches the camera's.
        play.Click("RightButton").Frames(10).Click("RightButton").Do("wait 1");
        Assert.Equal(0f, (camera.rotation.eulerAngles.y + 0.001f) % 360f, 2);
        Assert.Equal(camera.rotation.ToString(), Named("MovableObject").transform.rotation.ToString());

        // One left click turns back to 270. A non-numeric wait argument replaces the screen with
        // the usage text.
        play.Click("LeftButton").Do("wait 1.1");
        Assert.Equal(270f, camera.rotation.eulerAngles.y, 2);
        Assert.Equal("usage: wait S", play.Do("wait soon").Screen);

        // Dragging puts the object at the camera's world point for screen (600, 300) at depth 10.
        // That point is not the origin, so the check cannot pass by the object simply staying at
        // zero.
        play.Do("drag MovableObject 600 300");
        var expected = camera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(600, 300, 10));
        Assert.Equal(expected.ToString(), Named("MovableObject").transform.position.ToString());
        Assert.NotEqual(Vector3.zero.ToString(), expected.ToString());
    }

    [Fact]
    public void KeptObjectsAndHandlerCoroutinesOutliveTheirScenesAndParts()
    {
        var play = new Play();
        var titleEvents = Named("EventSystem");
        // Reaching the convini part adds a second EventSystem that becomes current, while the
        // title's stays active.
        play.Do("click StartButton", "click SkipButton", "click ChoiceKaori", "click SkipButton");

        Assert.True(titleEvents.activeInHierarchy);
        Assert.Equal(2, Host.Objects().Count(o => o.name == "EventSystem"));
        Assert.NotSame(titleEvents, EventSystem.current.gameObject);
        var handler = Named("CoroutineHandler");
        Assert.NotNull(handler);
        // After one second the adventure part is inactive and the convini part active.
        play.Do("wait 1");
        Assert.False(Named("AdventurePart").activeSelf);
        Assert.True(Named("ConviniPart").activeSelf);

        // Back at the title, the same CoroutineHandler object survives, the title's EventSystem is
        // still active, and the current EventSystem is enabled.
        play.Do("click TitleBackButton", "click TitleBackConfirm");
        Assert.Same(handler, Named("CoroutineHandler"));
        Assert.True(titleEvents.activeInHierarchy);
        Assert.True(EventSystem.current.enabled);
    }
}
