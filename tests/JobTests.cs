/*
 * Plays the game through Game.Start and typed commands, as a player would, then checks on-screen
 * text, object positions, PlayerPrefs keys and printed lines. Each test can write keys into its
 * fresh save before starting, which sets up a state such as a running timer or an already found
 * cat. Each command is followed by one frame, so "wait 1" runs 60 frames and "wait 0" runs one.
 * Find sees only active objects, so a null result means that nothing active carries that name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job a player does.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartOnAFreshSaveGivesTenVinesTheStarterCatsAndTheTutorial ()
    {
        var game = Start ();
        Assert.Equal (10, game.VineCount);
        Assert.NotNull (GameObject.Find ("1"));
        Assert.NotNull (GameObject.Find ("2"));
        Assert.Null (GameObject.Find ("3"));
        Assert.Equal (-166f, At ("tut1").y);
        Assert.Equal ("Cross-\nbreed", TextOf ("bt1/Text"));
        Assert.Equal ("Cats", TextOf ("bt2/Text"));
        // Game.Start built "rakuten" as an active root object, so a null result means the game
        // deactivated it during the first frame.
        Assert.Null (GameObject.Find ("rakuten"));
        // The output collects everything printed since the test began, including the stub's
        // AppLovin lines.
        Assert.Contains ("resume:", output.ToString ());
        Assert.Contains ("AppLovin: banner shows", output.ToString ());
    }

    [Fact]
    public void RunningTimersDropEachSecondAndHousesLineUp ()
    {
        // The keys are written before Game.Start, so the game's Start reads them in the first
        // frame.
        Start (("fl3", 1), ("fl4", 1), ("cb1", 103), ("tm1", 126), ("cb2", 204), ("tm2", 1), ("vine", 7));
        Play ("wait 1");
        // 126 less the one second waited is 125 seconds, shown as 02:05.
        Assert.Equal ("02:05", TextOf ("tim1/Text"));
        Assert.Equal ("!!", TextOf ("tim2/Text"));
        Assert.Equal (136f, At ("tim2").x);
        Assert.Equal (1000f, At ("tim3").y);
        Assert.Equal ("7", TextOf ("vi/Text"));
    }

    [Fact]
    public void TappingACatShowsItsCardAndItBacksAway ()
    {
        var game = Start ();
        // Moves cat 1 far from the downward ray over cat 2, so the stub's Raycast can only hit cat
        // 2.
        GameObject.Find ("1").transform.position = new Vector3 (0, 0, 50);
        Play ("tap 2");
        Assert.Equal ("No.2\n\n No.2", TextOf ("contxt"));
        Assert.Equal (200f, At ("conf").y);
        Assert.Equal (0.1f, GameObject.Find ("2").transform.position.y);
        Assert.Contains ("sound: meow", output.ToString ());
        // Each command sends its message to the camera's scripts and then runs a frame.
        Play ("Main Camera OnClick", "Main Camera away");
        Assert.Equal (2, game.LastFoundNumber);
        Assert.Equal (0.2f, GameObject.Find ("2").transform.position.y);
    }

    [Fact]
    public void CrossbreedingTheTutorialPairFillsHouseOneForOneSecond ()
    {
        var game = Start ();
        Play ("Main Camera OpenCollection");
        Assert.Equal ("No.1\n\nNo.1", TextOf ("text0"));
        Assert.Equal ("Not collected yet.", TextOf ("text2"));
        // With no art loaded, Resources.Load<Sprite> returns a blank sprite named by its path, so
        // this checks the path the game asked for.
        Assert.Equal ("c0", GameObject.Find ("node2/Image").GetComponent<Image> ().sprite.name);
        Assert.Equal (200f, At ("b1").x);
        Assert.Equal (1500f, At ("b2").x);
        Play ("b0 OnClick");
        Assert.Equal ("Choose another cat.", TextOf ("foot/Text"));
        Play ("b1 OnClick");
        Assert.Equal (102, game.CrossbreedPairs [1]);
        Assert.Equal (1, game.MissionTimers [1]);
        Assert.Equal (new Vector3 (-300, 210, 0), At ("arr2"));
        Assert.Equal (0.4f, GameObject.Find ("1").transform.position.y);
        Assert.Equal (102, PlayerPrefs.GetInt ("cb1"));
    }

    /// <summary>
    /// "wait 1" lets the one-second timer run out before house one is tapped.
    /// </summary>
    static void CollectTutorialCat () => Play ("Main Camera OpenCollection", "b0 OnClick", "b1 OnClick", "wait 1", "tim1 OnClick");

    [Fact]
    public void CollectingTheTutorialHouseBringsCatThreeAndEndsTheTutorial ()
    {
        var game = Start ();
        CollectTutorialCat ();
        Assert.Equal (1, game.FoundCounts [3]);
        Assert.Equal (12, game.TutorialStep);
        Assert.NotNull (GameObject.Find ("3"));
        Assert.StartsWith ("Collected No.3 cat!\n\nNew cat!", TextOf ("contxt"));
        Assert.Contains ("particles", output.ToString ());
        Assert.Equal (0, game.CrossbreedPairs [1]);
        Assert.Equal (1, PlayerPrefs.GetInt ("fl3"));
    }

    [Fact]
    public void FinishingEarlyCostsWholeHoursPlusOneVine ()
    {
        // 7200 seconds is two whole hours; with one more vine that costs 3, which takes the 10
        // starting vines down to 7.
        var game = Start (("fl3", 1), ("cb1", 103), ("tm1", 7200));
        Play ("tim1 OnClick");
        Assert.Equal ("3", TextOf ("Butfin/Text"));
        Assert.Equal (200f, At ("finish").y);
        Play ("tim1 finish");
        Assert.Equal (7, game.VineCount);
        Assert.Equal (1, game.MissionTimers [1]);
        Assert.Equal (7, PlayerPrefs.GetInt ("vine"));
    }

    [Fact]
    public void ProgressShowsStarsAtOneFiveAndTwentyAndThePercentage ()
    {
        Start (("fl2", 4), ("fl3", 5), ("fl4", 20));
        Play ("Main Camera ShowCollectionProgress");
        // Keeps the pieces between quote marks that begin with "star", in their order in the text.
        string Stars (int index) => string.Concat (TextOf ("text" + index).Split ('"').Where (s => s.StartsWith ("star")));
        Assert.Equal ("star1star2star2", Stars (1));
        Assert.Equal ("star1star1star2", Stars (2));
        Assert.Equal ("star1star1star1", Stars (3));
        Assert.Equal ("star2star2star2", Stars (4));
        Assert.Contains ("Collected 5", TextOf ("text2"));
        Assert.Equal ("Collection 16%", TextOf ("foot/Text"));
    }

    [Fact]
    public void RewardedVideoGrantsOneVine ()
    {
        var game = Start ();
        // The AppLovin stub plays the video at once and sends REWARDAPPROVEDINFO and then
        // HIDDENREWARDED to the listener, and "wait 0" adds one more frame.
        Play ("Main Camera ShowRewardedVideo", "wait 0");
        Assert.Contains ("AppLovin: rewarded video played", output.ToString ());
        Assert.Equal (11, game.VineCount);
        Assert.Equal (11, PlayerPrefs.GetInt ("vine"));
        var camera = GameObject.Find ("Main Camera");
        // The reward arrives again without a new approval, and the count stays at 11.
        camera.SendMessage ("onAppLovinEventReceived", "HIDDENREWARDED");
        Play ("wait 0");
        Assert.Equal (11, game.VineCount);
        camera.SendMessage ("onAppLovinEventReceived", "LOADREWARDEDFAILED");
        // Lines counts only whole lines that equal the given text.
        Assert.Equal (4, Lines ("AppLovin: rewarded video ready"));
    }

    [Fact]
    public void InterstitialRequestsAreTakenByTheAdManager ()
    {
        Start ();
        Play ("wait 1");
        Assert.Equal (1, Lines ("inter"));
        Play ("Main Camera RequestInterstitial");
        Assert.Equal (2, Lines ("inter"));
        Play ("Main Camera ShowCollectionProgress");
        Assert.Equal (3, Lines ("inter"));
    }

    [Fact]
    public void SharingANewCatGrantsAVinePerPendingReward ()
    {
        var game = Start ();
        CollectTutorialCat ();
        Play ("Main Camera tweet");
        Assert.Equal (11, game.VineCount);
        // The stub's EscapeURL uses WebUtility.UrlEncode, which writes spaces as "+".
        Assert.Contains ("OpenURL: https://twitter.com/intent/tweet?text=I+found+a+new+No.3+cat", output.ToString ());
        // The second share finds no pending reward, so only one vine is added.
        Play ("Main Camera ShareOnLine", "Main Camera ShareOnLine");
        Assert.Equal (12, game.VineCount);
        Assert.Contains ("OpenURL: http://line.me/R/msg/text/?I+found+a+new+No.3+cat", output.ToString ());
        Assert.Equal (12, PlayerPrefs.GetInt ("vine"));
    }

    [Fact]
    public void CancelButtonsMovePanelsAwayAndClearTheSelection ()
    {
        var game = Start ();
        Play ("Main Camera OpenCollection", "Main Camera butcan", "Main Camera butcan2", "Main Camera butcan3", "Main Camera cancel");
        Assert.Equal (-2500f, At ("cata").y);
        Assert.Equal (1500f, At ("conf").y);
        Assert.Equal (1500f, At ("finish").y);
        Assert.Equal (0, game.SecondSelected);
    }

    [Fact]
    public void QuittingSavesAndASecondStartRestoresTheGame ()
    {
        Start (("fl3", 1));
        Play ("Main Camera OpenCollection", "b0 OnClick", "b2 OnClick", "Main Camera ShowRewardedVideo", "wait 1");
        // Quit writes PlayerPrefs to the same temporary path, and the next Start clears the scene
        // but reads that file again.
        Scene.Quit ();
        var game = Start ();
        Assert.Equal (103, game.CrossbreedPairs [1]);
        // A range, because the timer keeps running through the frames between the crossbreed and
        // the quit.
        Assert.InRange (game.MissionTimers [1], 14397, 14399);
        Assert.Equal (1, game.FoundCounts [3]);
        Assert.Equal (11, game.VineCount);
        Assert.Equal (100f, GameObject.Find ("3").transform.position.z);
        Assert.InRange (GameObject.Find ("2").transform.position.z, -2f, 10f);
        // SetInt overwrites these keys in the saved values before the third start.
        Start (("cb1", 0), ("cb3", 102));
        Assert.Equal (100f, GameObject.Find ("1").transform.position.z);
    }

    [Fact]
    public void RestingCatsWanderAndTurnBackAtTheEdges ()
    {
        Start ();
        var cat = GameObject.Find ("1").transform;
        var walked = false;
        // Allows up to 600 frames, ten seconds, for cat 1 to reach a height of 0.3.
        for (var i = 0; i < 600 && !walked; i++) {
            Play ("wait 0");
            walked = System.Math.Abs (cat.position.y - 0.3f) < 0.01f;
        }
        Assert.True (walked);
        cat.position = new Vector3 (0, 0.3f, 0);
        // LookAt toward (4, 0.3, 4) gives a yaw of 45 degrees and a pitch of 0. The stub's forward
        // is then (sin 45, 0, cos 45), so a move along it keeps x equal to z.
        cat.LookAt (new Vector3 (4, 0.3f, 4));
        Play ("wait 0");
        Assert.True (cat.position.x > 0 && System.Math.Abs (cat.position.x - cat.position.z) < 0.001f);
        // Places the cat at x 5 and checks that within one frame it drops to height 0 and turns
        // toward negative x.
        cat.position = new Vector3 (5, 0.3f, 4);
        Play ("wait 0");
        Assert.Equal (0f, cat.position.y);
        Assert.True (cat.forward.x < 0);
    }
}
