	using UnityEngine;
	using UnityEngine.UI;
	
	public class cattm : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		
		void OnClick() {
			int q=int.Parse(transform.gameObject.name);
			print("tm:"+q);
			CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
			if (c.CrossbreedPairs[q]>0){
				int wc=c.CrossbreedPairs[q];
				if (wc>100) wc=(wc%100+wc/100)/2;
				if (wc>18) wc=18;
				if (c.MissionTimers[q]<=0){
					while(Random.Range(0,100)<50) wc=wc+1;
					// Tutorial step 4 always gives cat 2 and moves on to step 8.
					if (c.TutorialStep==4) {
						wc=2;
						c.TutorialStep=8;
					}
					if (c.CrossbreedPairs[q]<100 && wc>16) wc=16;
					if (wc>=24) wc=24;
					Text t=GameObject.Find("contxt").GetComponentInChildren<UnityEngine.UI.Text> ();
					
					c.LastFoundNumber=wc;
					if (c.CrossbreedPairs[q]>100){
						t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[q]/100]+"と"+c.JapaneseNames[c.CrossbreedPairs[q]%100]+"は"+c.JapaneseNames[wc]+"を連れてきた！":"Collected "+c.EnglishNames[wc]+" cat!";
					}else{
						t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[q]]+"は"+c.JapaneseNames[wc]+"を連れてきた！":"Collected "+c.EnglishNames[wc]+" cat!";
					}
					
					// Both cats of a pair are placed back; a single cat is the pair value % 100.
					GameObject.Find(""+(c.CrossbreedPairs[q]%100)).transform.position= new Vector3(0f,0f,0f);
					if (c.CrossbreedPairs[q]>100) GameObject.Find(""+(c.CrossbreedPairs[q]/100)).transform.position= new Vector3(0f,0f,0f);
					c.FoundCounts[wc]++;
					c.PlayRandomMeow();
					if (c.FoundCounts[wc]==1){
						c.PendingShareRewards=2;
						c.SparkleEffect.Play();
						t.text+=c.IsJapanese?"\n\nおめニャン！\nはじめてのにゃんこだニャン！！\n\nツイートしたりLINEで送ると マタタビ[sprite \"vine\"]がもらえるよ":"\n\nNew cat!\n\nYou will get a silvervile if tweets.";
						c.CatInstances[0]=Instantiate(c.CatPrefabs[wc], new Vector3(0f, 0.1f,10f), Quaternion.Euler(0f, Random.Range(180,180), 0f));
						c.CatInstances[0].name=""+wc;
					}else{
						t.text+=(c.IsJapanese?"\n\n"+c.JapaneseNames[wc]+"を連れてきた数が"+c.FoundCounts[wc]+"になった":"Collected "+c.FoundCounts[wc]+" No."+c.EnglishNames[wc]+" cat");
					}
					
					
					c.CrossbreedPairs[q]=0;
					iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 0f, "time", 0.5f));
					
					c.SaveProgress();
				}else{
					print("finish:");
					c.FinishHouse=q;
					// This only sets the cost and target house; no finish panel is shown from
					// here.
					c.FinishCost=(c.MissionTimers[q]/3600)+1;
				}
			}
		}
		public void finish(){
			
			CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
			int q=c.FinishHouse;
			print("z:"+q);
			print("vi:"+c.VineCount+" fin:"+c.FinishCost);
			// Without enough vines nothing happens and no message is shown.
			if (c.VineCount>=c.FinishCost){
				c.VineCount=c.VineCount-c.FinishCost;
				c.MissionTimers[q]=1;
				c.SaveProgress();
			}
		}
	}
