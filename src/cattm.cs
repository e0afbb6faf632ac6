	/*
	 * Handles a tap on a crossbreed house, named by its number alone, and the paid early finish.
	 * It follows the same steps as catfin, with these differences: tutorial step 4 forces cat 2
	 * and advances to step 8, and parents return to the origin. The confirmation panel moves in
	 * world coordinates, a running house only records FinishHouse and FinishCost, and finish()
	 * spends vines without showing anything.
	 */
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
			// The object name must be only digits, for example "1".
			int house=int.Parse(transform.gameObject.name);
			print("tm:"+house);
			CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
			if (c.CrossbreedPairs[house]>0){
				int found=c.CrossbreedPairs[house];
				// A pair of 4 and 10 (stored as 410) gives (10+4)/2 = 7 before the cap and bonus.
				if (found>100) found=(found%100+found/100)/2;
				if (found>18) found=18;
				if (c.MissionTimers[house]<=0){
					while(Random.Range(0,100)<50) found=found+1;
					if (c.TutorialStep==4) {
						found=2;
						c.TutorialStep=8;
					}
					// The caps leave single cats at 16 at most and pairs at 24 at most, which is
					// why FoundCounts needs at least 25 entries.
					if (c.CrossbreedPairs[house]<100 && found>16) found=16;
					if (found>=24) found=24;
					Text t=GameObject.Find("contxt").GetComponentInChildren<UnityEngine.UI.Text> ();
					
					c.LastFoundNumber=found;
					if (c.CrossbreedPairs[house]>100){
						t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[house]/100]+"と"+c.JapaneseNames[c.CrossbreedPairs[house]%100]+"は"+c.JapaneseNames[found]+"を連れてきた！":"Collected "+c.EnglishNames[found]+" cat!";
					}else{
						t.text=c.IsJapanese?""+c.JapaneseNames[c.CrossbreedPairs[house]]+"は"+c.JapaneseNames[found]+"を連れてきた！":"Collected "+c.EnglishNames[found]+" cat!";
					}
					
					// Both cats of a pair are placed back; a single cat is the pair value % 100.
					GameObject.Find(""+(c.CrossbreedPairs[house]%100)).transform.position= new Vector3(0f,0f,0f);
					// The second parent is moved only for pairs, so no object named "0" is looked
					// up.
					if (c.CrossbreedPairs[house]>100) GameObject.Find(""+(c.CrossbreedPairs[house]/100)).transform.position= new Vector3(0f,0f,0f);
					c.FoundCounts[found]++;
					c.PlayRandomMeow();
					// A first find sets the share reward and spawns the new cat at height 0.1,
					// where catp runs it toward the camera.
					if (c.FoundCounts[found]==1){
						c.PendingShareRewards=2;
						c.SparkleEffect.Play();
						t.text+=c.IsJapanese?"\n\nおめニャン！\nはじめてのにゃんこだニャン！！\n\nツイートしたりLINEで送ると マタタビ[sprite \"vine\"]がもらえるよ":"\n\nNew cat!\n\nYou will get a silvervile if tweets.";
						c.CatInstances[0]=Instantiate(c.CatPrefabs[found], new Vector3(0f, 0.1f,10f), Quaternion.Euler(0f, Random.Range(180,180), 0f));
						c.CatInstances[0].name=""+found;
					}else{
						t.text+=(c.IsJapanese?"\n\n"+c.JapaneseNames[found]+"を連れてきた数が"+c.FoundCounts[found]+"になった":"Collected "+c.FoundCounts[found]+" No."+c.EnglishNames[found]+" cat");
					}
					
					
					// The pair is cleared last because the message and the parent lookups above
					// still read it.
					c.CrossbreedPairs[house]=0;
					iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 0f, "time", 0.5f));
					
					c.SaveProgress();
				}else{
					print("finish:");
					c.FinishHouse=house;
					// With 7200 ticks left the cost is 7200/3600+1 = 3.
					c.FinishCost=(c.MissionTimers[house]/3600)+1;
				}
			}
		}
		public void finish(){
			
			CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
			int house=c.FinishHouse;
			print("z:"+house);
			print("vi:"+c.VineCount+" fin:"+c.FinishCost);
			// Without enough vines nothing happens and no message is shown.
			if (c.VineCount>=c.FinishCost){
				c.VineCount=c.VineCount-c.FinishCost;
				// The timer drops to 1 and the pair stays in the house.
				c.MissionTimers[house]=1;
				c.SaveProgress();
			}
		}
	}
