/*
 * Plays the convini part through the screen: works are chosen by clicking their buttons, and Work
 * presses next until the buttons unlock or the score window appears. The tests follow the clock
 * and turn counter, the energy sums, clicks and hovers on the treasure list, the story flags set
 * with EV(コンビニフラグ, n) and the endings. TableTreasure finds a treasure by name across every rarity
 * and colour of the table, so tests can add it to a list themselves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ConviniTests
{
    /// <summary>
    /// The marks an item may start with for each difficulty label: two for the easiest and three
    /// for the rest, as many as the rarities ConviniRulesTests allows for each work type.
    /// </summary>
    static readonly Dictionary<string, string> marksByDifficulty = new Dictionary<string, string>
    {
        ["超かんたん"] = "○◇", ["かんたん"] = "○◇◆", ["ちょいむず"] = "◇◆★", ["むずかしい"] = "◇◆★",
    };

    static bool Unlocked(Play play) => play.Line("WorkYellow")?.Contains("[button]") == true;

    static Play Work(Play play, string work)
    {
        play.Do("click " + work);
        // The cap of 12 presses ends the loop even if neither state comes.
        for (int i = 0; i < 12 && !Unlocked(play) && play.Line("ScoreWindow") == null; i++) play.Do("next");
        return play;
    }

    static Treasure TableTreasure(string name)
    {
        var table = Play.Object<TreasureTable>("ConviniSystem");
        return System.Enum.GetValues(typeof(Treasure.Rarity)).Cast<Treasure.Rarity>()
            .SelectMany(r => System.Enum.GetValues(typeof(Treasure.CategoryColor)).Cast<Treasure.CategoryColor>().SelectMany(c => table.GetTableElement(r, c)))
            .First(t => t.name == name);
    }

    [Fact]
    public void SkipOpeningStartOpensTheConviniPartLocked()
    {
        var play = new Play().Do("click SkipOpeningStartButton");

        Assert.Equal("ConviniTextWindow: \"先輩、お仕事を選んでください！\"", play.Line("ConviniTextWindow"));
        Assert.Null(play.Line("TextWindow"));
        Assert.False(Unlocked(play));
        Assert.Contains("audio BGM: Specification volume 0.8", play.Screen);
    }

    [Fact]
    public void OpeningUnlocksTheButtonsAndTheLockEventLocksThemAll()
    {
        var play = Play.Convini();
        Assert.True(Unlocked(play));
        Assert.Contains("[button]", play.Line("AriButton"));

        // The lock event takes [button] from all six controls and hides WorkYellowText; ?? "" lets
        // a hidden control pass.
        play.Run("EV(コンビニボタン操作禁止);").Frames(1);
        foreach (var name in new[] { "WorkYellow", "WorkRed", "WorkBlue", "WorkBlack", "AriButton", "Shelf" })
            Assert.DoesNotContain("[button]", play.Line(name) ?? "");
        Assert.Null(play.Line("WorkYellowText"));
    }

    [Fact]
    public void WorkCostsItsMinutesAndUpdatesTheListThenTheValuesStepByStep()
    {
        var play = Play.Convini();
        string label = play.Text("WorkBlackText");
        // The cost sits between "(-" and "分" in the label, so "(-15分)" gives 15; the difficulty is
        // the label's third line without the closing size tag.
        int cost = int.Parse(label.Split("(-")[1].Split("分")[0]);
        string difficulty = label.Split('\n')[2].Replace("</size>", "");

        play.Do("click WorkBlack");
        var item = play.Line("TreasureText");
        Assert.NotNull(item);
        // An item reads as a mark, then the name or its blocks, then x and the count.
        Assert.Contains(item.Split('"')[1][0], marksByDifficulty[difficulty]);
        Assert.Contains(item.Split('"')[1].Substring(1).Split('x')[0], new[] { "作業興奮", "両親", "二階堂冷", "████" });
        // Time falls from 120 by the cost, and the turn counter fills its first square.
        Assert.Equal($"TimeValue: \"{120 - cost}分\"", play.Line("TimeValue"));
        Assert.Equal("TurnCount: \"回復まで　■□□□□\"", play.Line("TurnCount"));
        Assert.Contains("を", play.Text("ConviniTextWindow"));
        Assert.False(Unlocked(play));
        Assert.DoesNotContain("[button]", play.Line("TreasureText"));

        play.Do("next");
        Assert.Contains("増えました！", play.Text("ConviniTextWindow"));
        Assert.NotEqual("IncrementValue: \"0\"", play.Line("IncrementValue"));
        Assert.Contains("FloatingText", play.Screen);
        Assert.False(Unlocked(play));

        // Only after one more second and a press do the work buttons and the treasure entries
        // become clickable again.
        play.Do("wait 1", "next");
        Assert.True(Unlocked(play));
        Assert.Contains("[button]", play.Line("TreasureText"));
    }

    [Fact]
    public void TreasuresAddSumsIncrementsAndMultipliersInTheirOrder()
    {
        Play.Convini();
        var calculator = Play.Object<EnergyCalculator>("ConviniSystem");
        var list = new List<Treasure>();
        (int, int) Gain(string name)
        {
            var treasure = TableTreasure(name);
            treasure.AddOne();
            if (!list.Contains(treasure)) list.Add(treasure);
            return calculator.UpdateForNewTreasure(treasure, new List<Treasure>(list));
        }

        // Each Gain adds one of a treasure and returns two values from the list so far. Once ゲーム
        // is held, the second follows from the first as 2 × (4 + first / 5) in integer division:
        // 208 gives 2 × 45 = 90; 風邪 adds 3 × 90 for 478 and 2 × (4 + 95) = 198; 貧富 doubles that to
        // 956 and 390; 二階堂冷 adds 2 × 390 for 1736 and 702.
        Assert.Equal((0, 0), Gain("あだ名"));
        Assert.Equal((0, 8), Gain("両親"));
        Assert.Equal((200, 8), Gain("献立"));
        Assert.Equal(208, calculator.IncreaseSum());
        Assert.Equal((208, 2 * (4 + 208 / 5)), Gain("ゲーム"));
        Assert.Equal((208 + 3 * 90, 2 * (4 + 478 / 5)), Gain("風邪"));
        Assert.Equal((956, 2 * (4 + 956 / 5)), Gain("貧富"));
        Assert.Equal((956 + 2 * 390, 2 * (4 + 1736 / 5)), Gain("二階堂冷"));
        Assert.Equal(2, TableTreasure("あだ名").removeNum);
        Assert.Equal(4, TableTreasure("屠殺").removeNum);
    }

    [Fact]
    public void EveryFifthWorkIsATurn()
    {
        var play = Play.Convini();
        // Four works fill four squares; the fifth brings the turn switch.
        for (int i = 0; i < 4; i++) Work(play, "WorkRed");
        Assert.Equal("TurnCount: \"回復まで　■■■■□\"", play.Line("TurnCount"));

        play.Do("click WorkRed");
        int energy = 0, increment = 0;
        // The loop keeps the energy and increment seen before the press that brings
        // TurnSwitchEffect, capped at 8 presses.
        for (int i = 0; i < 8 && !play.Screen.Contains("TurnSwitchEffect"); i++)
        {
            energy = int.Parse(play.Text("EnergyValue"));
            increment = int.Parse(play.Text("IncrementValue"));
            play.Do("next");
        }
        Assert.Contains("TurnSwitchEffect", play.Screen);
        Assert.True(Play.Object<Waiter>("Waiter").isWaiting);
        string before = play.Text("ConviniTextWindow");
        // While the waiter holds, a press leaves the window text unchanged.
        play.Frames(1).Do("next");
        Assert.Equal(before, play.Text("ConviniTextWindow"));

        play.Do("next");
        // The level is the number of limits the new energy passes: 15000 passes 3000 and 10000,
        // giving level 2 and the line starting かなり気分.
        int level = new[] { 3000, 10000, 20000, 100000, 500000 }.Count(limit => energy + increment > limit);
        Assert.StartsWith(new[] { "働いても", "少し元気", "かなり気分", "すごく楽しい", "悪くない", "あれええ" }[level], play.Text("ConviniTextWindow"));
        play.Do("next");
        // The energy then shows the sum, and WorkBlue's animator slides up and, on the next press,
        // down, as the buttons unlock and the counter empties.
        Assert.Equal((energy + increment).ToString(), play.Text("EnergyValue"));
        Assert.Equal("SlideUp", Play.Object<Animator>("WorkBlue").currentState);
        play.Do("next");
        Assert.Equal("SlideDown", Play.Object<Animator>("WorkBlue").currentState);
        Assert.True(Unlocked(play));
        Assert.Equal("TurnCount: \"回復まで　□□□□□\"", play.Line("TurnCount"));
        Assert.False(ConviniWork.stopUIUpdate);
    }

    [Fact]
    public void TreasureListShowsDescriptionsAndPlaysDialogsOrScenes()
    {
        var play = Play.Convini();
        for (int i = 0; i < 10 && play.Line("TreasureText")?.Contains("やっこ") != true; i++) Work(play, "WorkYellow");

        // Hovering an entry shows its icon at the cursor and its description; leave hides both.
        play.Do("hover ◇やっこ");
        Assert.StartsWith("CursorTracker: image iconSpecific", play.Line("CursorTracker"));
        Assert.Equal("DescriptionText: \"回復量基礎値が5増加\"", play.Line("DescriptionText"));
        play.Do("leave");
        Assert.Null(play.Line("CursorTracker"));
        Assert.Null(play.Line("DescriptionText"));

        play.Do("click ◇やっこ");
        Assert.StartsWith("やっこ……？", play.Text("ConviniTextWindow"));
        // A hidden entry, shown as blocks, gives a different line when clicked.
        play.Do("click ◇███");
        Assert.StartsWith("それが何なのか", play.Text("ConviniTextWindow"));

        var hidden = TableTreasure("有沢姫子");
        hidden.AddOne();
        // Puts 有沢姫子 into the list UI directly; while its name is hidden, clicking it gives the
        // not-yet line.
        Play.Object<TreasureListUI>("TreasureList").UpdateForNewTreasure(hidden, new List<Treasure> { hidden });
        play.Do("click ★████");
        Assert.StartsWith("それはまだ", play.Text("ConviniTextWindow"));

        // Linked picks the first ◆ or ★ entry that shows its name; clicking it moves to the
        // adventure part's memory text.
        string Linked() => play.Screen.Split('\n').Where(l => l.StartsWith("TreasureText: \"◆") || l.StartsWith("TreasureText: \"★")).FirstOrDefault(l => !l.Contains("█"));
        for (int i = 0; i < 30 && Linked() == null; i++) Work(play, "WorkBlue");
        play.Do("click " + Linked().Split('"')[1], "wait 2");
        Assert.Matches("たからもの[0-9]+の思い出です。", play.Text("TextWindow"));
    }

    [Fact]
    public void AriButtonPlaysTheStagesHintsInTurn()
    {
        var play = Play.Convini();
        Assert.StartsWith("お仕事の内容によって", play.Do("click AriButton").Text("ConviniTextWindow"));
        Assert.StartsWith("あと、時間が長い方が", play.Do("click AriButton").Text("ConviniTextWindow"));
        Assert.StartsWith("お仕事の内容によって", play.Do("click AriButton").Text("ConviniTextWindow"));

        // Ari's hints alternate between two lines until flag 0 is set, which brings a new one.
        play.Run("EV(コンビニフラグ, 0);");
        Assert.StartsWith("あれっ、ちょっと変に", play.Do("click AriButton").Text("ConviniTextWindow"));
    }

    [Fact]
    public void CountableButtonPlaysItsLinesAndStaysOnTheLast()
    {
        var play = Play.Convini();
        Assert.StartsWith("棚の商品は", play.Do("click Shelf").Text("ConviniTextWindow"));
        Assert.StartsWith("もう並べる", play.Do("click Shelf").Text("ConviniTextWindow"));
        Assert.StartsWith("もう並べる", play.Do("click Shelf").Text("ConviniTextWindow"));
    }

    [Fact]
    public void StageProgressChangesTheValuesTheLookAndTheNames()
    {
        var play = Play.Convini();
        for (int i = 0; i < 10 && play.Line("TreasureText")?.Contains("やっこ") != true; i++) Work(play, "WorkYellow");
        int minutes = int.Parse(play.Text("TimeValue").TrimEnd('分'));
        int energy = int.Parse(play.Text("EnergyValue"));

        // Flag 0 with flag 1 reserved hides やっこ, switches to bg13 and tilts WorkRed to 350 degrees
        // about z; after a trip to the adventure part and back, the clock has gained 20 minutes,
        // the counter and logo are garbled and bg21 shows.
        play.Run("EV(コンビニフラグ, 0); EV(コンビニフラグ予約, 1);").Frames(1);
        Assert.Contains("◇███x", play.Screen);
        Assert.Equal("Background: sprite bg13", play.Line("Background"));
        Assert.Contains("rotation (0, 0, 350)", play.Line("WorkRed"));

        play.Run("EV(アドベンチャー移行, 404);").Do("wait 2", "next", "next", "wait 1");
        Assert.Equal($"{minutes + 20}分", play.Text("TimeValue"));
        Assert.StartsWith("回回回回回回回", play.Text("TurnCount"));
        Assert.Equal("Background: sprite bg21", play.Line("Background"));
        Assert.Equal("<i>た??らもﾉ</i>", play.Text("TreasureLogo"));

        // Flag 2 adds 100 energy, garbles the labels, puts Noise on the panel and Glitch on
        // WorkYellowImage, mirrors WorkBlue and shows bg14; flag 3 changes the music and
        // background, sets Glitch as the camera's post material and hides every name.
        play.Run("EV(コンビニフラグ, 2);").Frames(1);
        Assert.Equal((energy + 100).ToString(), play.Text("EnergyValue"));
        Assert.Equal("げ??き", play.Text("EnergyLabel"));
        Assert.Equal("げ??き回??量", play.Text("IncrementLabel"));
        Assert.Equal("Panel: image blank material Noise", play.Line("Panel"));
        Assert.Equal("WorkYellowImage: image WorkYellow material Glitch", play.Line("WorkYellowImage"));
        Assert.Contains("scale (-1, 1, 1)", play.Line("WorkBlue"));
        Assert.Equal("Background: sprite bg14", play.Line("Background"));

        play.Run("EV(コンビニフラグ, 3);").Frames(1);
        Assert.Contains("audio BGM: 冷蔵庫", play.Screen);
        Assert.Equal("Background: sprite bg15", play.Line("Background"));
        Assert.Contains("camera Main Camera: size 135 rotation (0, 0, 0) post Glitch", play.Screen);
        Assert.All(play.Screen.Split('\n').Where(l => l.StartsWith("TreasureText")), l => Assert.Matches("TreasureText: \"[○◇◆★]█+x[0-9]+\"", l));
    }

    [Fact]
    public void TimeOutShowsTheScoreAndGoesToTheEnding()
    {
        var play = Play.Convini();
        // Black work is repeated up to 80 times until the clock runs out and the score window
        // opens.
        for (int i = 0; i < 80 && play.Line("ScoreWindow") == null; i++) Work(play, "WorkBlack");
        Assert.NotNull(play.Line("ScoreWindow"));
        Assert.True(int.Parse(play.Text("TimeValue").TrimEnd('分')) <= 0);

        Assert.Equal(play.Text("EnergyValue"), play.Text("ScoreText"));
        Assert.StartsWith("＜", play.Text("HimeText"));
        play.Do("wait 1", "next", "wait 2");
        Assert.Equal("TextWindow: \"今日はここまでみたいです……。\"", play.Line("TextWindow"));
    }

    /// <summary>
    /// The rating and ending change only above each limit: 20000 still gives the lowest, 20001 the
    /// next, then 100001 and 500001.
    /// </summary>
    [Theory]
    [InlineData(20000, "今日はここまでみたいです……。", "＜ﾓｳﾁｮｲ!")]
    [InlineData(20001, "おつかれさまでした！", "＜ｽｺﾞｲ!")]
    [InlineData(100001, "すごくがんばりましたね！", "＜ｶﾅﾘｽｺﾞｲ!")]
    [InlineData(500001, "先輩、すごすぎます！", "＜ｱﾋﾞﾊﾞｰｰｰ!")]
    public void ScoreChoosesTheRatingAndTheEnding(int score, string firstLine, string rating)
    {
        var play = Play.Convini();
        var window = Play.Object<ConviniInitializer>("ConviniPart").scoreWindow;
        window.SetScore(score);
        window.gameObject.SetActive(true);
        play.Do("wait 2");
        Assert.Equal(rating, play.Text("HimeText"));
        play.Do("next", "wait 2");
        Assert.Equal(firstLine, play.Text("TextWindow"));
    }

    [Fact]
    public void TrueEndingGarblesTheConviniPartAndEndsAtTheTitle()
    {
        var play = Play.Convini();
        // With all four flags set and 有沢姫子 in the list, its click leads to the seventh memory text
        // and then to the true ending's noise, garbled labels and changed faces.
        play.Run("EV(コンビニフラグ, 0); EV(コンビニフラグ, 1); EV(コンビニフラグ, 2); EV(コンビニフラグ, 3);");
        var ari = TableTreasure("有沢姫子");
        ari.AddOne();
        Play.Object<TreasureListUI>("TreasureList").UpdateForNewTreasure(ari, new List<Treasure> { ari });
        play.Do("click ★有沢姫子", "wait 2");
        Assert.Equal("たからもの7の思い出です。", play.Text("TextWindow"));

        play.Do("next");
        Assert.Contains("TVノイズ", play.Screen);
        Assert.Contains("audio SE1: ノイズ", play.Screen);
        play.Do("wait 2");
        Assert.Equal("豁ｻ繧薙〒", play.Text("EnergyLabel"));
        Assert.StartsWith("蟇偵＞", play.Text("TurnCount"));
        Assert.StartsWith("Face_r: sprite rFace28", play.Line("Face_r"));
        Assert.StartsWith("Face_a: sprite aFace15", play.Line("Face_a"));
        Assert.StartsWith("……思い出しちゃったんですね", play.Text("ConviniTextWindow"));
        Assert.False(Unlocked(play));
        Assert.DoesNotContain("[button]", play.Line("AriButton"));

        // After the press and 1.5 seconds the ending background shows with no text; one more
        // second brings おしまい, two more find the music fading, one more silences it, and the last
        // returns to the title.
        play.Do("next", "wait 1.5");
        Assert.Contains("ConviniEndingPart: image EndingBackground", play.Screen);
        Assert.Null(play.Line("ConviniTextWindow"));
        Assert.Null(play.Line("EndText"));
        play.Do("wait 1");
        Assert.Equal("EndText: \"おしまい\"", play.Line("EndText"));
        play.Do("wait 2");
        Assert.InRange(Play.Object<AudioSource>("BGM").volume, 0.01f, 0.79f);
        play.Do("wait 1");
        Assert.DoesNotContain("audio BGM", play.Screen);
        play.Do("wait 1");
        Assert.Contains("StartButton", play.Screen);
    }
}
