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
		
		// Button names carry a three-character prefix before the house index.
		int q=int.Parse(gameObject.name.Substring(3));
		print("fin:"+q);
		CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
		if (c.CrossbreedPairs[q]>0){
			int wc=c.CrossbreedPairs[q];
			// For a pair the base result is the average of the two cat numbers, rounded down, so
			// 307 gives (7+3)/2=5.
			if (wc>100) wc=(wc%100+wc/100)/2;
			if (wc>18) wc=18;
			if (c.MissionTimers[q]<=0){
				while(Random.Range(0,100)<50) wc=wc+1;
				if (c.TutorialStep==8) {
					wc=3;
					c.TutorialStep=12;
					iTween.MoveTo(GameObject.Find("tut2"), iTween.Hash("y", -1500f, "time",0.2f,"islocal",true));
					iTween.MoveTo(GameObject.Find("arr2"), iTween.Hash("y", -1500f, "time",0.1f,"islocal",true));
				}
				// A single cat is capped at 16 and a pair at 24, after the random bonus.
				if (c.CrossbreedPairs[q]<100 && wc>16) wc=16;
				if (wc>=24) wc=24;
				Text t=GameObject.Find("contxt").GetComponent<UnityEngine.UI.Text> ();
				
				c.LastFoundNumber=wc;
				if (c.CrossbreedPairs[q]>100){
					t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[q]/100]+"と"+c.JapaneseNames[c.CrossbreedPairs[q]%100]+"は"+c.JapaneseNames[wc]+"を連れてきた！":"Collected "+c.EnglishNames[wc]+" cat!";
				}else{
					t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[q]]+"は"+c.JapaneseNames[wc]+"を連れてきた！":"Collected "+c.EnglishNames[wc]+" cat!";
				}
				
				// Both parents are placed in front of the camera; for a single cat, the pair value / 100
				// is 0, so the object named "0" is moved.
				GameObject.Find(""+(c.CrossbreedPairs[q]%100)).transform.position= new Vector3(2f,0f,5f);
				GameObject.Find(""+(c.CrossbreedPairs[q]/100)).transform.position= new Vector3(-2f,0f,5f);
				c.FoundCounts[wc]++;
				c.PlayRandomMeow();
				// The first catch of a kind spawns a new cat in the scene, named by its number so
				// taps can parse it.
				if (c.FoundCounts[wc]==1){
					c.PendingShareRewards=2;
					c.SparkleEffect.Play();
					t.text+=c.IsJapanese?"\n\nおめニャン！\nはじめてのにゃんこだニャン！！\n\nツイートしたりLINEで送ると マタタビ[sprite \"vine\"]がもらえるよ":"\n\nNew cat!\n\nYou will get a silvervile if tweets.";
					c.CatInstances[0]=Instantiate(c.CatPrefabs[wc], new Vector3(0f, 0.1f,10f), Quaternion.Euler(0f, Random.Range(180,180), 0f));
					c.CatInstances[0].name=""+wc;
				}else{
					t.text+=(c.IsJapanese?"\n\n"+c.JapaneseNames[wc]+"を連れてきた数が"+c.FoundCounts[wc]+"になった":"Collected "+c.FoundCounts[wc]+" No."+c.EnglishNames[wc]+" cat");
				}
				
				
					// The house is cleared before saving so the same result can't be collected
					// twice.
					c.CrossbreedPairs[q]=0;
					iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true ,"delay",1f));
				
				c.SaveProgress();
			}else{
				c.FinishHouse=q;
				// The cost is one vine per started hour, so 3601 remaining ticks cost 2.
				c.FinishCost=(c.MissionTimers[q]/3600)+1;
				Text t=GameObject.Find("Butfin/Text").GetComponent<UnityEngine.UI.Text> ();
				t.text=c.IsJapanese?""+c.FinishCost:""+c.FinishCost;
				iTween.MoveTo(GameObject.Find("finish"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true));
			}
		}
	
		
	}

	public void finish(){
		
		CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
		int q=c.FinishHouse;
		print("z:"+q);
		print("vi:"+c.VineCount+" fin:"+c.FinishCost);
		if (c.VineCount<c.FinishCost){
			Text t=GameObject.Find("contxt").GetComponent<UnityEngine.UI.Text> ();
			t.text=c.IsJapanese?"マタタビが足りません!\n\n動画広告等で増やしてください":"Not enough Silvervine.\nYou need to earn silvervine by watching ad.";
			iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true ,"delay",1f));
			return;
		}
		iTween.MoveTo(GameObject.Find("finish"), iTween.Hash("y", 1500f, "time", 0f,"islocal",true));
		c.VineCount=c.VineCount-c.FinishCost;
		// The timer is set to 1 rather than 0, so the house still has to count down once before it
		// can be collected.
		c.MissionTimers[q]=1;
		c.SaveProgress();
	}
}
