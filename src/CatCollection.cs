/*
 * Keeps the state of a 24-cat collection game: how many times each cat was found, crossbreed
 * pairs, mission timers and a vine currency. Start loads everything from PlayerPrefs, spawns a
 * model for each found cat and subtracts the time spent away from the timers. Update ticks the
 * timers once per second, turns the maio flag into a vine and opens an info panel when a cat is
 * tapped. The UI methods fill the 24 grid entries by looking up the nodeN, textN and bN names that
 * NewBehaviourScript assigns. SaveProgress writes the state back and stamps the save time that
 * resume uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CatCollection : MonoBehaviour
{
    /// <summary>
    /// Indexed by cat number 1 to 24, so entry 0 stays empty and a cat number can index the array
    /// directly.
    /// </summary>
    public string[] JapaneseNames = new string[25] {
		"", "シロ", "クロ", "グレー", "チャトラ", "キジトラ", "サバトラ", "サビ", "シロクロ", "グレーシロ", 
		"チャトラシロ", "キジシロ", "サバシロ", "ミケ", "シロクロトビ", "グレートビ", "チャシロトビ", "トビキジ", "サバシロトビ", "トビミケ", 
		"クリーム", "ウスチャトラ", "グレートラ", "パステルミケ", "グレーサビ"
    };
    public string[] EnglishNames = new string[25] {
        "", "No.1", "No.2", "No.3", "No.4", "No.5", "No.6", "No.7", "No.8", "No.9",
        "No.10", "No.11", "No.12", "No.13", "No.14", "No.15", "No.16", "No.17", "No.18", "No.19",
        "No.20", "No.21", "No.22", "No.23", "No.24"
    };

    /// <summary>
    /// Counts frames since start; only the tenth frame raises the interstitial flag.
    /// </summary>
    public int UpdateTicks;
    public Animator anim;
    public GameObject ball, cata;
    public float LastTickTime;
    /// <summary>
    /// Times each cat has been found, by cat number; 0 means not yet collected. Saved under fl1 to
    /// fl24.
    /// </summary>
    public int[] FoundCounts = new int[50];
    /// <summary>
    /// Seconds left per mission slot. Only slots 1 to 5 count down and are shown, but all 24 are
    /// saved under tm keys.
    /// </summary>
    public int[] MissionTimers = new int[50];
    /// <summary>
    /// Each entry packs two cat numbers as first*100+second: 305 means cats 3 and 5. Any cat
    /// appearing in an entry counts as busy, and a slot with 0 or less hides its timer.
    /// </summary>
    public int[] CrossbreedPairs = new int[50];
    public int[] Moods = new int[50];
    /// <summary>
    /// Holds a raw count while counting and a percentage after the conversion that follows the
    /// count.
    /// </summary>
    public int CollectedCount;
    /// <summary>
    /// Holds absolute epoch seconds or seconds elapsed, depending on which method wrote it last.
    /// </summary>
    public int UnixTimeSeconds;
    public int VineCount;
    public int TutorialStep;
    /// <summary>
    /// Cat taps are handled only while both selections are 0; OpenCollection sets SecondSelected to
    /// 99 to block them until cancel resets both. Each share spends one PendingShareRewards for a
    /// vine.
    /// </summary>
    public int FirstSelected, SecondSelected, PendingShareRewards, FinishCost, FinishHouse, LastFoundNumber;
    public bool IsJapanese;
    public AudioSource SoundTap, MeowSound1, MeowSound2, MeowSound3, SoundCollection;
    public ParticleSystem SparkleEffect;
    public GameObject[] CatPrefabs = new GameObject[50];
    /// <summary>
    /// Only slot 0 is written, and each spawn overwrites it, so it keeps just the last cat spawned.
    /// </summary>
    public GameObject[] CatInstances = new GameObject[50];
    Image img;
    public GameObject raku;

    // Use this for initialization
    void Start ()
    {
        if (Application.systemLanguage.ToString () == "Japanese") {
            IsJapanese = true;
        }
        // Non-Japanese players get one object hidden and English labels on the buttons and
        // tutorial panels.
        if (!IsJapanese) {
            GameObject.Find ("rakuten").SetActive (false);
            var t = GameObject.Find ("bt1/Text").GetComponentInChildren<Text> ();
            t.text = "Cross-\nbreed";

            t = GameObject.Find ("bt2/Text").GetComponentInChildren<Text> ();
            t.text = "Cats";

            t = GameObject.Find ("tut1/Text").GetComponentInChildren<Text> ();
            t.text = "\n\nHow to Croosbreed.\n\nTap and select No.1,No.2 cat.";

            t = GameObject.Find ("tut2/Text").GetComponentInChildren<Text> ();
            t.text = "\n\nTap and finish croosbreeding!\n\nCollect all kinds of cat!";
        }
        Application.targetFrameRate = 60;

        // A first run with no saved value starts with 10 vines.
        VineCount = PlayerPrefs.GetInt ("vine", 10);
        for (var i = 1; i <= 24; i++) {
            FoundCounts [i] = PlayerPrefs.GetInt ("fl" + i);
            // Cats 1 and 2 count as found at least once, so a new player starts with two cats.
            if (FoundCounts [1] == 0) {
                FoundCounts [1] = 1;
            }
            if (FoundCounts [2] == 0) {
                FoundCounts [2] = 1;
            }

            CrossbreedPairs [i] = PlayerPrefs.GetInt ("cb" + i);
            MissionTimers [i] = PlayerPrefs.GetInt ("tm" + i);
            CatPrefabs [i] = Resources.Load ("gcat" + i) as GameObject;
            // A found cat that is half of any saved pair spawns at depth 100 instead of a random
            // depth between -2 and 10.
            if (FoundCounts [i] > 0) {
                CollectedCount++;
                bool busy = false;
                for (var e = 1; e <= 24; e++) {
                    if (i == PlayerPrefs.GetInt ("cb" + e) % 100 || i == PlayerPrefs.GetInt ("cb" + e) / 100) {
                        busy = true;
                    }
                }
                if (busy) {
                    CatInstances [0] = Instantiate (CatPrefabs [i], new Vector3 (UnityEngine.Random.Range (-4f, 4f), 0, 100), Quaternion.Euler (0, UnityEngine.Random.Range (180, 180), 0));
                } else {
                    CatInstances [0] = Instantiate (CatPrefabs [i], new Vector3 (UnityEngine.Random.Range (-4f, 4f), 0, UnityEngine.Random.Range (-2f, 10f)), Quaternion.Euler (0, UnityEngine.Random.Range (180, 180), 0));
                }
                // The name is the cat number, which the tap handler parses back to look up names
                // and counts.
                CatInstances [0].name = string.Empty + i;
            }
        }
        // Integer percentage of 24: two cats give 200 / 24 = 8, three give 12, so 8 means the
        // player has exactly the two starting cats and the tutorial arrow is shown.
        CollectedCount = CollectedCount * 100 / 24;
        if (CollectedCount == 8) {
            TutorialStep = 8;
            iTween.MoveTo (GameObject.Find ("tut1"), iTween.Hash ("x", -130f, "y", -166f, "time", 0.2f, "islocal", true));

            iTween.MoveTo (GameObject.Find ("arr"), iTween.Hash ("x", -280f, "y", -300f, "time", 0f, "islocal", true));
            iTween.MoveBy (GameObject.Find ("arr"), iTween.Hash ("y", 10, "time", 0.2f, "islocal", true, "loopType", "pingPong"));

        }
        anim = GetComponent<Animator> ();
        // resume runs before ShowTimers, so the first display already has the time spent away
        // subtracted.
        resume ();
        ShowTimers ();
    }

    void OnApplicationQuit ()
    {
        print ("save:");
        SaveProgress ();
    }

    void OnApplicationPause (bool pause)
    {
        if (pause) {
            // Backgrounding stores the current epoch seconds under the pause key; returning calls
            // resume.
            UnixTimeSeconds = (Int32)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalSeconds;
            PlayerPrefs.SetInt ("pause", UnixTimeSeconds);
            //アプリバックグラウンド
           
        } else {
            resume ();
            //アプリフォアグラウンド
           
        }
    }

    void resume ()
    {
        // Elapsed time is now minus the uts stamp written by SaveProgress.
        UnixTimeSeconds = (Int32)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalSeconds - PlayerPrefs.GetInt ("uts");

        print ("resume:" + UnixTimeSeconds);
        for (var i = 1; i <= 5; i++) {
            // Timers are reloaded from saved values, which discards any in-memory countdown. They
            // are reduced only if under 30 days (2,592,000 seconds) have passed: a saved 600 with
            // 120 seconds away becomes 480.
            MissionTimers [i] = PlayerPrefs.GetInt ("tm" + i);
            if (UnixTimeSeconds < 60 * 60 * 24 * 30) {
                MissionTimers [i] -= UnixTimeSeconds;
            }
        }
    }

    void ShowTimers ()
    {
        Image img;
        Text text;
        for (var i = 1; i <= 5; i++) {
            img = GameObject.Find ("tim" + i + "/Image").GetComponent<Image> ();
            if (MissionTimers [i] > 0) {
                // The heart sprite alternates with parity each second: 125 loads hrt2 and 124
                // loads hrt1.
                img.sprite = Resources.Load<Sprite> ("hrt" + ((MissionTimers [i] % 2) + 1));

            }
            text = GameObject.Find ("tim" + i + "/Text").GetComponentInChildren<Text> ();

            // Minutes and seconds, so 125 shows 02:05; zero or less shows !!.
            text.text = MissionTimers [i] <= 0 ? "!!" : string.Format ("{0:00}:{1:00}", MissionTimers [i] / 60, MissionTimers [i] % 60);
            // Slots without a pair jump off to y 1000; paired slots are placed 136 apart, so slot
            // 3 sits at x 272.
            if (CrossbreedPairs [i] <= 0) {
                iTween.MoveTo (GameObject.Find ("tim" + i), iTween.Hash ("y", 1000, "time", 0f, "islocal", true));
            } else {
                iTween.MoveTo (GameObject.Find ("tim" + i), iTween.Hash ("x", (i - 1) * 136, "y", 0, "time", 0f, "islocal", true));
            }
        }
        text = GameObject.Find ("vi/Text").GetComponentInChildren<Text> ();
        text.text = string.Empty + VineCount;

    }

    public void PlayTapSound ()
    {
        SoundTap.Play ();
    }

    public void PlayRandomMeow ()
    {
        int rand;
        // The integer overload excludes the maximum, so rand is 1, 2 or 3 and exactly one meow
        // plays.
        rand = UnityEngine.Random.Range (1, 4);
        if (rand == 1) {
            MeowSound1.Play ();
        }
        if (rand == 2) {
            MeowSound2.Play ();
        }
        if (rand == 3) {
            MeowSound3.Play ();
        }
    }

    #region Update is called once per frame
    void Update ()
    {
        UpdateTicks++;
        //byouga +1
        if (UpdateTicks == 10) {
            PlayerPrefs.SetInt ("inter", 1);
        }
        ball.transform.Rotate (0, Time.deltaTime, 0);
        // Each approved rewarded video grants one vine, saved at once.
        if (PlayerPrefs.GetInt ("maio") > 0) {
            PlayerPrefs.SetInt ("maio", 0);
            VineCount++;
            SaveProgress ();
        }
        // A one-second tick based on game time. Timers stop at 0, and the current epoch seconds
        // are written to the pause key on every tick.
        if (Time.time >= LastTickTime + 1) {
            LastTickTime = Time.time;
            for (var i = 1; i <= 5; i++) {
                if (MissionTimers [i] > 0) {
                    MissionTimers [i]--;
                }
            }
            ShowTimers ();
            UnixTimeSeconds = (Int32)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalSeconds;
            PlayerPrefs.SetInt ("pause", UnixTimeSeconds);
        }

        if (Input.GetMouseButtonDown (0)) {
            print ("click:" + Input.mousePosition.x + "," + Input.mousePosition.y);
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast (ray, out hit, 100f)) {//その先にオブジェクトがあったら
                // Taps reach cats only while no selection is active.
                if (hit.transform.gameObject.tag == "cat" && FirstSelected == 0 && SecondSelected == 0) {
                    var go = hit.transform.gameObject;
                    // Lifts the cat slightly and turns it toward a point in front of the scene.
                    go.transform.position = new Vector3 (go.transform.position.x, 0.1f, go.transform.position.z);
                    go.transform.LookAt (new Vector3 (0, 0.1f, -8));

                    Text text = GameObject.Find ("contxt").GetComponentInChildren<Text> ();
                    int i = int.Parse (go.name);
                    // The English text leaves out the found count.
                    text.text = IsJapanese ? "No." + i + "\n\n " + JapaneseNames [i] + " \n\n仲間にした数  " + FoundCounts [i] : "No." + i + "\n\n " + EnglishNames [i];
                    LastFoundNumber = i;
                    PlayRandomMeow ();
                    // The info panel slides in after half a second; butcan2 moves it back up by
                    // 1500.
                    iTween.MoveTo (GameObject.Find ("conf"), iTween.Hash ("y", 200, "time", 0.2f, "islocal", true, "delay", 0.5f));
                }
            }
        }
    }
    #endregion

    public void RefreshTimerTexts ()
    {
        for (var i = 1; i <= 5; i++) {
            var text = GameObject.Find ("tim" + i + "/Text").GetComponentInChildren<Text> ();
            // Uses the same format as ShowTimers but shows !!!!! at zero and leaves sprites and
            // positions alone.
            text.text = MissionTimers [i] <= 0 ? "!!!!!" : string.Format ("{0:00}:{1:00}", MissionTimers [i] / 60, MissionTimers [i] % 60);
        }
    }

    public void ShowRewardedVideo ()
    {
        print ("vid:");
        // Only raises the flag. AdManager shows the video on its next Update if one is ready, and
        // the vine arrives later through maio.
        PlayerPrefs.SetInt ("vid", 1);
    }

    public void RequestInterstitial ()
    {
        print ("app:");
        PlayerPrefs.SetInt ("inter", 1);
    }

    public void HidePanel ()
    {
    }

    public void butcan ()
    {

        // Moves are relative, so each call shifts the panel down another 2500; OpenCollection and
        // ShowCollectionProgress bring it back with an absolute move to y 0.
        iTween.MoveBy (GameObject.Find ("cata"), iTween.Hash ("y", -2500f, "time", 0.1f, "islocal", true));
    }

    public void butcan2 ()
    {
        iTween.MoveBy (GameObject.Find ("conf"), iTween.Hash ("y", 1500f, "time", 0.1f, "islocal", true));
    }

    public void butcan3 ()
    {
        iTween.MoveBy (GameObject.Find ("finish"), iTween.Hash ("y", 1500f, "time", 0.1f, "islocal", true));
    }

    public void OnFirstButton ()
    {
    }

    public void OpenCollection ()
    {
        print ("but3:");
        SoundCollection.Play ();
        FirstSelected = 0;
        // Sets a nonzero second selection so cat taps in Update are ignored while the catalog is
        // open.
        SecondSelected = 99;
        HidePanel ();
        iTween.MoveTo (GameObject.Find ("tut1"), iTween.Hash ("y", -1500f, "time", 0.2f, "islocal", true));
        iTween.MoveTo (GameObject.Find ("arr"), iTween.Hash ("y", -1500f, "time", 0.1f, "islocal", true));

        Text text = GameObject.Find ("head/Text").GetComponent<Text> ();
        text.text = IsJapanese ? "にゃんこ図鑑" : "Collections";
        text = GameObject.Find ("foot/Text").GetComponent<Text> ();
        text.text = IsJapanese ? "おつかいに行くにゃんこを選択してね" : "Select cat to crossbreed";
        // Grid index i shows cat i+1, so node0 holds cat 1 and node23 holds cat 24.
        for (var i = 0; i <= 23; i++) {
            print ("c:" + i + IsJapanese);
            img = GameObject.Find ("node" + i + "/Image").GetComponent<Image> ();
            text = GameObject.Find ("text" + i).GetComponent<Text> ();
            text.text = "";
            bool selectable = true;
            if (FoundCounts [i + 1] > 0) {
                img.sprite = Resources.Load<Sprite> ("c" + (i + 1));
                text.text = IsJapanese ? "No." + (i + 1) + "\n\n" + JapaneseNames [i + 1] : "No." + (i + 1) + "\n\n" + EnglishNames [i + 1];
            } else {
                img.sprite = Resources.Load<Sprite> ("c0");
                text.text = IsJapanese ? "まだ仲間にできてないニャン" : "Not collected yet.";
            }

            text = GameObject.Find ("b" + i + "/Text").GetComponent<Text> ();
            text.text = IsJapanese ? "選ぶ" : "Select";
            if (FoundCounts [i + 1] == 0) {
                selectable = false;

            }

            for (var e = 1; e <= 24; e++) {
                // A cat in either half of any pair gets the busy label in place of Select and
                // loses its button.
                if (i + 1 == CrossbreedPairs [e] % 100 || i + 1 == CrossbreedPairs [e] / 100) {
                    text.text = IsJapanese ? "今はこうはい中です" : "Busy now.";
                    selectable = false;
                }
            }
            // Selectable cats get a button at x 200; others have it pushed out to x 1500.
            if (selectable) {
                iTween.MoveTo (GameObject.Find ("b" + i), iTween.Hash ("x", 200f, "y", 0f, "time", 0f, "islocal", true));
            } else {
                iTween.MoveTo (GameObject.Find ("b" + i), iTween.Hash ("x", 1500f, "time", 0f, "islocal", true));

            }
        }




        iTween.MoveTo (GameObject.Find ("cata"), iTween.Hash ("y", 0f, "time", 0.5f, "islocal", true));
    }

    public void cancel ()
    {

        FirstSelected = 0;
        SecondSelected = 0;
    }

    public void ShowCollectionProgress ()
    {
        print ("but2:");
        // Opening the progress view also requests an interstitial through AdManager.
        PlayerPrefs.SetInt ("inter", 1);
        iTween.MoveTo (GameObject.Find ("cata"), iTween.Hash ("y", 0f, "time", 0.5f, "islocal", true));


        HidePanel ();

        Text text = GameObject.Find ("head/Text").GetComponent<Text> ();
        text.text = IsJapanese ? "にゃんこ図鑑" : "Collections";
        string stars = "";
        CollectedCount = 0;
        for (var i = 0; i <= 23; i++) {
            // Hides every select button, since this view is read-only.
            iTween.MoveTo (GameObject.Find ("b" + i), iTween.Hash ("x", 1500f));
            img = GameObject.Find ("node" + i + "/Image").GetComponent<Image> ();
            Text text2 = GameObject.Find ("text" + i).GetComponent<Text> ();
            // Later checks override earlier ones: 0 gives no filled stars, 1 to 4 give one, 5 to
            // 19 two, and 20 or more three, so 7 gives two.
            if (FoundCounts [i + 1] == 0) {
                stars = "[sprite \"star2\"][sprite \"star2\"][sprite \"star2\"]";
            }
            if (FoundCounts [i + 1] >= 1) {
                stars = "[sprite \"star1\"][sprite \"star2\"][sprite \"star2\"]";
            }
            if (FoundCounts [i + 1] >= 5) {
                stars = "[sprite \"star1\"][sprite \"star1\"][sprite \"star2\"]";
            }
            if (FoundCounts [i + 1] >= 20) {
                stars = "[sprite \"star1\"][sprite \"star1\"][sprite \"star1\"]";
            }
            if (FoundCounts [i + 1] >= 1) {
                CollectedCount++;
                img.sprite = Resources.Load<Sprite> ("c" + (i + 1));
                text2.text = IsJapanese ? "No." + (i + 1) + "\n" + JapaneseNames [i + 1] + "\n\n集めた数 " + FoundCounts [i + 1] + "\n" + stars : "No." + (i + 1) + "\n\n\nCollected " + FoundCounts [i + 1] + "\n" + stars;
            } else {
                text2.text = IsJapanese ? "No." + (i + 1) + "\n????\n\n集めた数 " + FoundCounts [i + 1] + "\n" + stars : "No." + (i + 1) + "\n\n\nCollected " + FoundCounts [i + 1] + "\n" + stars;
                img.sprite = Resources.Load<Sprite> ("c0");
            }
        }
        // Recounted from scratch and turned into a percentage: 13 cats give 1300 / 24 = 54.
        CollectedCount = CollectedCount * 100 / 24;
        text = GameObject.Find ("foot/Text").GetComponent<Text> ();
        text.text = IsJapanese ? "コンプ率 " + CollectedCount + "%" : "Collection " + CollectedCount + "%";

    }

    public void mission ()
    {
        for (var i = 1; i <= 5; i++) {
            // Writes into the first Text found under each timer object, and a timer at exactly 0
            // shows 00:00.
            if (MissionTimers [i] >= 0) {
                Text text = GameObject.Find ("tim" + i).GetComponentInChildren<Text> ();
                text.text = string.Format ("{0:00}:{1:00}", MissionTimers [i] / 60, MissionTimers [i] % 60);
            }
        }
    }

    public void SaveProgress ()
    {
        // All 24 slots are written even though only 1 to 5 tick.
        for (var i = 1; i <= 24; i++) {
            PlayerPrefs.SetInt ("fl" + i, FoundCounts [i]);
            PlayerPrefs.SetInt ("cb" + i, CrossbreedPairs [i]);
            PlayerPrefs.SetInt ("tm" + i, MissionTimers [i]);
        }
        // This stamp is what resume subtracts to measure time away.
        UnixTimeSeconds = (Int32)DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1)).TotalSeconds;
        PlayerPrefs.SetInt ("uts", UnixTimeSeconds);
        PlayerPrefs.SetInt ("vine", VineCount);
        print ("save");
    }

    public void tweet ()
    {
        // Each share spends one pending share reward for a vine and saves right away.
        if (PendingShareRewards > 0) {
            PendingShareRewards--;
            VineCount++;
            SaveProgress ();
        }
        // The message uses the last cat tapped; before any tap the number is 0 and the Japanese
        // name is empty. The text is URL-escaped before it is appended.
        Application.OpenURL ("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL (IsJapanese ? JapaneseNames [LastFoundNumber] + "にゃんこが仲間になったニャン！ 詳しくは→ http://catgame.example/cat/ #あつめてにゃんこ" : "I found a new No." + LastFoundNumber + " cat!! -> http://catgame.example/cat/ #catstroll"));
    }

    public void ShareOnLine ()
    {
        // Grants the same single share reward as tweet before opening the share link.
        if (PendingShareRewards > 0) {
            PendingShareRewards--;
            VineCount++;
            SaveProgress ();
        }
        Application.OpenURL ("http://line.me/R/msg/text/?" + WWW.EscapeURL (IsJapanese ? JapaneseNames [LastFoundNumber] + "にゃんこが仲間になったニャン！ 詳しくは→ http://catgame.example/cat/ #あつめてにゃんこ" : "I found a new No." + LastFoundNumber + " cat!! -> http://catgame.example/cat/ #catstroll"));
    }

    public void OnGUI ()
    {
    }

    public void reward ()
    {
    }

    public void reward2 ()
    {
    }
}
