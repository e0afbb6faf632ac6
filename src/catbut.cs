/*
 * Turns a tap on a cat in the selection list into a crossbreed mission, stored in the
 * CatCollection component on "Main Camera". The first tap of a two-cat choice (SecondSelected
 * positive, FirstSelected not yet positive) only records that cat and hides its button. A later
 * tap fills a house with a pair coded as first*100+second, or with a single cat when
 * SecondSelected is 0, and sets that house's timer. It then hides the panels, saves, and lifts the
 * chosen cats to height 0.4, the band catp reads as running fast. One Update after a mission
 * starts, hideListTicks moves the cat list off screen again.
 */
using UnityEngine;
using UnityEngine.UI;

public class catbut : MonoBehaviour {

	private int hideListTicks;
	// Use this for initialization
	void Start () {
		hideListTicks=0;
	}
	
	// Update is called once per frame
	void Update () {
		// Start sets the counter to 0, so the first Update makes it -1 and the list is not moved;
		// it reaches exactly 0 only one frame after OnClick sets it to 1.
		hideListTicks--;
		if (hideListTicks==0){
			iTween.MoveTo(GameObject.Find("cata"), iTween.Hash("y", -1500f,"time",0f));
		}
	
	}
	public void OnClick(){
		print("cli:"+gameObject.name);
		// The button name must be one character followed by digits: "b3" gives Substring "3", so
		// the cat number is 4.
		int catNumber=int.Parse(gameObject.name.Substring(1))+1;
		print("cli:"+catNumber);
		CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
		if (c.SecondSelected>0&&c.FirstSelected<=0){
			c.FirstSelected=catNumber;
			// The button name is rebuilt from catNumber-1, the reverse of the mapping above, so
			// the chosen cat's own button is moved aside.
			iTween.MoveTo(GameObject.Find("b"+(catNumber-1)), iTween.Hash("x", 1500f,"time",0f,"islocal",true));
			Text t=GameObject.Find("foot/Text").GetComponent<UnityEngine.UI.Text> ();
			t.text=c.IsJapanese?"1匹目 -> "+c.JapaneseNames[catNumber]+"\n2匹目のにゃんこを選択してね":"Choose another cat.";
			return;
		}
		
		int house=0;
		// The loop only checks house 1, so house stays 0 unless that house is empty.
		for (int i=1;i>=1;i--){
			if (c.CrossbreedPairs[i]==0) house=i;
		}
		if (house==0){
			iTween.MoveTo(GameObject.Find("cata"), iTween.Hash("y", -1500f ,"time",0f));
			Text t=GameObject.Find("contxt").GetComponentInChildren<UnityEngine.UI.Text> ();
			t.text=c.IsJapanese?"現在小屋がいっぱいです。\n\nこうはいが終わってから試してね。":"Not enough crossbreed cat house!";
			iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 200f, "time", 0.2f,"islocal",true));
			return;
		}
		if (c.SecondSelected==0){
			c.CrossbreedPairs[house]=catNumber;
			c.MissionTimers[house]=3600;
		}else{
			// With first cat 3 and second cat 7 the house holds 307; catfin and cattm split it
			// again with /100 and %100, which works only while cat numbers stay below 100.
			c.CrossbreedPairs[house]=c.FirstSelected*100+catNumber;
			c.SecondSelected=0;
			if (c.TutorialStep==8) {
				// A timer of 1 during tutorial step 8 makes the mission almost instant.
				c.MissionTimers[house]=1;
			}else{
				// The same pair 3 and 7 gives 3600*(3+7) = 36000.
				c.MissionTimers[house]=3600*(c.FirstSelected+catNumber);
			}
		}
		
		print("mission: "+c.FirstSelected+","+catNumber);
		iTween.MoveTo(GameObject.Find("cata"), iTween.Hash("y", -1500f ,"time",0f));
		iTween.MoveTo(GameObject.Find("tut1"), iTween.Hash("y", -1500f, "time", 0.2f));
		iTween.MoveTo(GameObject.Find("arr"), iTween.Hash("y", -1500f, "time",0.1f,"islocal",true));
		c.mission();
		c.SaveProgress();
		// Setting hideListTicks to 1 makes the next Update count it down to 0 and move the cat list
		// off screen again.
		hideListTicks=1;
		c.RefreshTimerTexts();
		c.PlayTapSound();
		GameObject cat=GameObject.Find(""+catNumber);
		// Height 0.4 is the band in which catp moves a cat fast and skips its boundary reset.
		cat.transform.position=new Vector3(cat.transform.position.x,0.4f,cat.transform.position.z);
		cat.transform.LookAt(new Vector3(0f,0.4f,30f));
		cat=GameObject.Find(""+c.FirstSelected);
		cat.transform.position=new Vector3(cat.transform.position.x,0.4f,cat.transform.position.z);
		cat.transform.LookAt(new Vector3(0f,0.4f,30f));
		if (c.TutorialStep==8){
			iTween.MoveTo(GameObject.Find("tut1"), iTween.Hash("y", -1500f, "time", 0.1f,"islocal",true));
			iTween.MoveTo(GameObject.Find("tut2"), iTween.Hash("y", 0f, "time", 0.1f,"islocal",true));
			iTween.MoveTo(GameObject.Find("arr2"), iTween.Hash("x", -300f,"y", 200f, "time", 0f,"islocal",true));
			iTween.MoveBy(GameObject.Find("arr2"), iTween.Hash("y", 10f, "time",0.2f,"islocal",true,"loopType","pingPong"));
		}
	}
}
