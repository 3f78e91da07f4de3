/*
 * Checks the convini rule components on the ConviniSystem object directly, without the screen:
 * treasure drawing by work type and colour, list counting, name hiding and the turn clock. Each
 * test first loads the part with Play.Convini().
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Rarity = Treasure.Rarity;
using WorkType = ConviniWork.WorkType;

public class ConviniRulesTests
{
    [Fact]
    public void SelectorDrawsTheRaritiesOfTheDifficultyInTheWorksColour()
    {
        Play.Convini();
        var selector = Play.Object<TreasureSelector>("ConviniSystem");
        // Each work type allows exactly these rarities: 200 draws per colour must all carry that
        // colour and between them hit every listed rarity and no other.
        var allowed = new Dictionary<WorkType, Rarity[]>
        {
            [WorkType.EASY] = new[] { Rarity.N, Rarity.R },
            [WorkType.MIDEASY] = new[] { Rarity.N, Rarity.R, Rarity.SR },
            [WorkType.MIDDIF] = new[] { Rarity.R, Rarity.SR, Rarity.SSR },
            [WorkType.DIF] = new[] { Rarity.R, Rarity.SR, Rarity.SSR },
        };
        foreach (var (type, rarities) in allowed)
            foreach (var color in new[] { Treasure.CategoryColor.YELLOW, Treasure.CategoryColor.RED, Treasure.CategoryColor.BLUE, Treasure.CategoryColor.BLACK })
            {
                var drawn = Enumerable.Range(0, 200).Select(_ => selector.GetNewTreasure(type, color)).ToList();
                Assert.All(drawn, t => Assert.Equal(color, t.categoryColor));
                Assert.Equal(rarities, drawn.Select(t => t.rarity).Distinct().OrderBy(r => r));
            }
        // EASY draws of N must land between 740 and 860 of 1000, a band around 800.
        int easyN = Enumerable.Range(0, 1000).Count(_ => selector.GetNewTreasure(WorkType.EASY, Treasure.CategoryColor.RED).rarity == Rarity.N);
        Assert.InRange(easyN, 740, 860);
    }

    [Fact]
    public void ListKeepsOneEntryATreasureAndRemovesCountsDownToNothing()
    {
        Play.Convini();
        var list = Play.Object<TreasureList>("ConviniSystem");
        var table = Play.Object<TreasureTable>("ConviniSystem");
        var parents = table.GetTableElement(Rarity.R, Treasure.CategoryColor.BLACK)[0];
        var dream = table.GetTableElement(Rarity.N, Treasure.CategoryColor.BLUE)[0];
        // Adding the same treasure twice keeps one entry with count 2, so three treasures give two
        // entries.
        parents.AddOne();
        list.AddTreasure(parents);
        parents.AddOne();
        list.AddTreasure(parents);
        dream.AddOne();
        list.AddTreasure(dream);
        Assert.Equal(2, list.GetList().Count);
        list.ListChangeFinish();

        // RemoveTreasures(0) removes nothing, 2 takes the total from 3 to 1, and 4 stops every
        // count at 0 rather than going below; countDiff tracks the change since the last
        // ListChangeFinish, −2 and −1 here, and the next finish resets it.
        list.RemoveTreasures(0);
        Assert.Equal(3, list.GetList().Sum(t => t.count));
        list.RemoveTreasures(2);
        Assert.Equal(1, list.GetList().Sum(t => t.count));
        list.RemoveTreasures(4);
        Assert.All(list.GetList(), t => Assert.Equal(0, t.count));
        Assert.Equal(-2, parents.countDiff);
        Assert.Equal(-1, dream.countDiff);
        list.ListChangeFinish();
        Assert.Equal(0, parents.countDiff);
    }

    [Fact]
    public void NamesHideAndContaminateAndTheMessagesFollow()
    {
        Play.Convini();
        var state = Play.Object<TreasureNameState>("ConviniSystem");
        var table = Play.Object<TreasureTable>("ConviniSystem");
        Treasure Named(Rarity r, Treasure.CategoryColor c, string name) => table.GetTableElement(r, c).First(t => t.name == name);
        var yakko = Named(Rarity.R, Treasure.CategoryColor.YELLOW, "やっこ");
        var arisawa = Named(Rarity.SSR, Treasure.CategoryColor.BLACK, "有沢姫子");
        var menu = Named(Rarity.SR, Treasure.CategoryColor.YELLOW, "献立");

        // Hidden names become one block per character; after ReadR1 and ReadSR0, やっこ and 二階堂冷 hide
        // too and messages end unsure, while Contaminate swaps which names show and garbles the
        // messages with ????.
        Assert.Equal("████", state.GetModifiedName("有沢姫子"));
        Assert.Equal("やっこ", state.GetModifiedName("やっこ"));
        Assert.EndsWith("を思い出した。);", state.GenerateMessage(yakko));
        Assert.Contains("ほっ███████", state.GenerateMessage(arisawa));

        state.ReadR1();
        state.ReadSR0();
        Assert.Equal("███", state.GetModifiedName("やっこ"));
        Assert.Equal("████", state.GetModifiedName("二階堂冷"));
        Assert.EndsWith("を思い出した……？);", state.GenerateMessage(yakko));
        Assert.Contains("やったー！", state.GenerateMessage(menu));

        state.Contaminate();
        Assert.Equal("有沢姫子", state.GetModifiedName("有沢姫子"));
        Assert.Equal("██", state.GetModifiedName("献立"));
        Assert.Contains("やっ????", state.GenerateMessage(menu));
        Assert.Contains("ほっほーい！", state.GenerateMessage(arisawa));
    }

    [Fact]
    public void EveryFifthActionSwitchesTheTurnAndTimeCanBeAdded()
    {
        Play.Convini();
        var turns = Play.Object<ConviniTurnSwitcher>("ConviniSystem");

        // TimePass returns the minutes left, whether a turn switched and the actions left before
        // the next switch: from 120, spending 1, 10, 2 and 5 leaves 102 with one action left, the
        // fifth spend of 1 gives (101, true, 5), and AddTime(20) then makes 121.
        Assert.Equal((119, false, 4), turns.TimePass(1));
        Assert.Equal((109, false, 3), turns.TimePass(10));
        turns.TimePass(2);
        Assert.Equal((102, false, 1), turns.TimePass(5));
        Assert.Equal((101, true, 5), turns.TimePass(1));
        Assert.Equal(121, turns.AddTime(20));
        Assert.Equal((120, false, 4), turns.TimePass(1));
    }
}
