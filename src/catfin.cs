/*
 * Collects the result of a crossbreed house when its timer is at 0 or below, or offers to finish
 * it early for silvervine. The house number comes from the button name after its first three
 * characters ("fin1" gives 1). A finished house yields a cat number derived from its parents,
 * raised by random bonuses and then capped. That number is counted in FoundCounts and announced,
 * the parents are put in front of the camera, and the house is cleared and saved. A running house
 * instead stores FinishHouse and FinishCost and opens the "finish" panel. finish() reads those two
 * fields, so OnClick must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class catfin : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void OnClick(){
		
		int house=int.Parse(gameObject.name.Substring(3));
		print("fin:"+house);
		CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
		if (c.CrossbreedPairs[house]>0){
			int found=c.CrossbreedPairs[house];
			// A pair is averaged with integer division: 307 gives (7+3)/2 = 5. A single cat keeps
			// its own number.
			if (found>100) found=(found%100+found/100)/2;
			// The cap of 18 is applied before the random bonus, so higher numbers can only come
			// from that bonus.
			if (found>18) found=18;
			if (c.MissionTimers[house]<=0){
				while(Random.Range(0,100)<50) found=found+1;
				// Each pass of the loop above adds 1 with probability 50/100, so k extra steps
				// happen with chance 1/2^(k+1). Tutorial step 8 overrides this with cat 3 and
				// moves the tutorial on to step 12.
				if (c.TutorialStep==8) {
					found=3;
					c.TutorialStep=12;
					iTween.MoveTo(GameObject.Find("tut2"), iTween.Hash("y", -1500f, "time",0.2f,"islocal",true));
					iTween.MoveTo(GameObject.Find("arr2"), iTween.Hash("y", -1500f, "time",0.1f,"islocal",true));
				}
				// Single cats end at 16 at most and pairs at 24 at most, so the name, count and
				// prefab arrays need at least 25 entries.
				if (c.CrossbreedPairs[house]<100 && found>16) found=16;
				if (found>=24) found=24;
				Text t=GameObject.Find("contxt").GetComponent<UnityEngine.UI.Text> ();
				
				c.LastFoundNumber=found;
				if (c.CrossbreedPairs[house]>100){
					t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[house]/100]+"と"+c.JapaneseNames[c.CrossbreedPairs[house]%100]+"は"+c.JapaneseNames[found]+"を連れてきた！":"Collected "+c.EnglishNames[found]+" cat!";
				}else{
					t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[house]]+"は"+c.JapaneseNames[found]+"を連れてきた！":"Collected "+c.EnglishNames[found]+" cat!";
				}
				
				// Both parents are placed in front of the camera; for a single cat, the pair value / 100
				// is 0, so the object named "0" is moved.
				GameObject.Find(""+(c.CrossbreedPairs[house]%100)).transform.position= new Vector3(2f,0f,5f);
				GameObject.Find(""+(c.CrossbreedPairs[house]/100)).transform.position= new Vector3(-2f,0f,5f);
				c.FoundCounts[found]++;
				c.PlayRandomMeow();
				// A count of 1 means this cat was found for the first time. That sets two pending
				// share rewards and spawns a copy named by its number, at height 0.1, which catp
				// runs toward the camera.
				if (c.FoundCounts[found]==1){
					c.PendingShareRewards=2;
					c.SparkleEffect.Play();
					t.text+=c.IsJapanese?"\n\nおめニャン！\nはじめてのにゃんこだニャン！！\n\nツイートしたりLINEで送ると マタタビ[sprite \"vine\"]がもらえるよ":"\n\nNew cat!\n\nYou will get a silvervile if tweets.";
					c.CatInstances[0]=Instantiate(c.CatPrefabs[found], new Vector3(0f, 0.1f,10f), Quaternion.Euler(0f, Random.Range(180,180), 0f));
					c.CatInstances[0].name=""+found;
				}else{
					t.text+=(c.IsJapanese?"\n\n"+c.JapaneseNames[found]+"を連れてきた数が"+c.FoundCounts[found]+"になった":"Collected "+c.FoundCounts[found]+" No."+c.EnglishNames[found]+" cat");
				}
				
				
					// The house is cleared only after the message and the parent positions, since
					// both read the pair value.
					c.CrossbreedPairs[house]=0;
					iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true ,"delay",1f));
				
				c.SaveProgress();
			}else{
				// This branch leaves the pair and the timer alone; it only stores what finish()
				// needs.
				c.FinishHouse=house;
				// The cost is one vine per started hour, so 3601 remaining ticks cost 2.
				c.FinishCost=(c.MissionTimers[house]/3600)+1;
				Text t=GameObject.Find("Butfin/Text").GetComponent<UnityEngine.UI.Text> ();
				t.text=c.IsJapanese?""+c.FinishCost:""+c.FinishCost;
				iTween.MoveTo(GameObject.Find("finish"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true));
			}
		}
	
		
	}

	public void finish(){
		
		CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
		int house=c.FinishHouse;
		print("z:"+house);
		print("vi:"+c.VineCount+" fin:"+c.FinishCost);
		// Without enough vines, a message is shown and the timer and vine count are not touched.
		if (c.VineCount<c.FinishCost){
			Text t=GameObject.Find("contxt").GetComponent<UnityEngine.UI.Text> ();
			t.text=c.IsJapanese?"マタタビが足りません!\n\n動画広告等で増やしてください":"Not enough Silvervine.\nYou need to earn silvervine by watching ad.";
			iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true ,"delay",1f));
			return;
		}
		iTween.MoveTo(GameObject.Find("finish"), iTween.Hash("y", 1500f, "time", 0f,"islocal",true));
		c.VineCount=c.VineCount-c.FinishCost;
		// The pair stays in the house; only its timer drops to 1.
		c.MissionTimers[house]=1;
		c.SaveProgress();
	}
}
