/*
 * Checks the crossbreeding, collection, vine-finishing, resume-timer and locale rules: each test
 * starts a game from keyed values, plays named object messages in order, then asserts on the
 * game's arrays, counters and texts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void PairPacksFirstTimes100PlusSecondAndOnlyHouseOneIsUsed ()
    {
        var game = Start (("fl3", 1), ("fl4", 1));
        Play ("Main Camera OpenCollection", "b2 OnClick", "b0 OnClick");
        // Choosing b2 and then b0 packs the pair as 3*100+1 = 301, and house 1 gets a four-hour
        // timer.
        Assert.Equal (301, game.CrossbreedPairs [1]);
        Assert.Equal (3600 * 4, game.MissionTimers [1]);
        Play ("Main Camera OpenCollection", "b1 OnClick", "b3 OnClick");
        // The second pair is refused because only house 1 is usable, so houses 1 and 2 stay
        // unchanged.
        Assert.Equal ("Not enough crossbreed cat house!", TextOf ("contxt"));
        Assert.Equal (301, game.CrossbreedPairs [1]);
        Assert.Equal (0, game.CrossbreedPairs [2]);
    }

    [Fact]
    public void ResultCatIsThePairsAverageCappedAt16ForOneCatAnd24ForAPair ()
    {
        var game = Start (("fl20", 1), ("cb1", 20), ("fl23", 1), ("fl24", 1), ("cb2", 2324), ("fl3", 1), ("fl7", 1), ("cb3", 307));
        int Collect (string house)
        {
            // The counts are copied first, so the single index that rose by one shows which cat
            // was collected.
            var before = (int[])game.FoundCounts.Clone ();
            Play (house + " OnClick");
            return Enumerable.Range (1, 24).Single (i => game.FoundCounts [i] == before [i] + 1);
        }
        // 20 packs a single cat (0*100+20), and the result is capped at 16.
        Assert.Equal (16, Collect ("tim1"));
        Assert.InRange (Collect ("tim2"), 18, 24);
        Assert.InRange (Collect ("tim3"), 5, 24);
    }

    [Fact]
    public void FinishingWithTooFewVinesChangesNothing ()
    {
        var game = Start (("fl3", 1), ("cb1", 103), ("tm1", 7200), ("vine", 2));
        Play ("tim1 OnClick", "tim1 finish");
        Assert.StartsWith ("Not enough Silvervine.", TextOf ("contxt"));
        Assert.Equal (2, game.VineCount);
        Assert.Equal (7200, game.MissionTimers [1]);
    }

    [Fact]
    public void ResumeTakesTheTimeAwayOffTimersButIgnoresThirtyDaysOrMore ()
    {
        var now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds ();
        var game = Start (("fl3", 1), ("cb1", 103), ("tm1", 500), ("uts", now - 100));
        // Being away 100 seconds lowers 500 to about 400, and the range allows one second of
        // drift.
        Assert.InRange (game.MissionTimers [1], 399, 400);
        game = Start (("uts", now - 60 * 60 * 24 * 30));
        // Exactly thirty days away is ignored, so the timer keeps 500.
        Assert.Equal (500, game.MissionTimers [1]);
    }

    [Fact]
    public void JapaneseMachineGetsJapaneseTexts ()
    {
        var game = StartIn ("ja-JP");
        Assert.True (game.IsJapanese);
        Assert.NotNull (GameObject.Find ("rakuten"));
        Play ("Main Camera OpenCollection");
        Assert.Equal ("No.1\n\nシロ", TextOf ("text0"));
        Assert.Equal ("選ぶ", TextOf ("b0/Text"));
    }
}
