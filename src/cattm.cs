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
			cat c=GameObject.Find("Main Camera").GetComponent<cat>();
			if (c.cb[q]>0){
				int wc=c.cb[q];
				if (wc>100) wc=(wc%100+wc/100)/2;
				if (wc>18) wc=18;
				if (c.tm[q]<=0){
					while(Random.Range(0,100)<50) wc=wc+1;
					// Tutorial step 4 always gives cat 2 and moves on to step 8.
					if (c.cp==4) {
						wc=2;
						c.cp=8;
					}
					if (c.cb[q]<100 && wc>10+6) wc=10+6;
					if (wc>=(15+9)) wc=15+9;
					Text t=GameObject.Find("contxt").GetComponentInChildren<UnityEngine.UI.Text> ();
					
					c.tc=wc;
					if (c.cb[q]>100){
						t.text=c.jp?""+c.nam[c.cb[q]/100]+"と"+c.nam[c.cb[q]%100]+"は"+c.nam[wc]+"を連れてきた！":"Collected "+c.enam[wc]+" cat!";
					}else{
						t.text=c.jp?""+c.nam[c.cb[q]]+"は"+c.nam[wc]+"を連れてきた！":"Collected "+c.enam[wc]+" cat!";
					}
					
					// Only cb%100 is moved, so for a pair only the second cat is placed.
					GameObject.Find(""+(c.cb[q]%100)).transform.position= new Vector3(0f,0f,0f);
					c.fl[wc]++;
					c.meow();
					if (c.fl[wc]==1){
						c.add=2;
						c.par1.Play();
						t.text+=c.jp?"\n\nおめニャン！\nはじめてのにゃんこだニャン！！\n\nツイートしたりLINEで送ると マタタビ[sprite \"vine\"]がもらえるよ":"\n\nNew cat!\n\nYou will get a silvervile if tweets.";
						c.go[0]=Instantiate(c.ca[wc], new Vector3(0f, 0.1f,10f), Quaternion.Euler(0f, Random.Range(180,180), 0f)) as GameObject; 
						c.go[0].name=""+wc;
					}else{
						t.text+=(c.jp?"\n\n"+c.nam[wc]+"を連れてきた数が"+c.fl[wc]+"になった":"Collected "+c.fl[wc]+" No."+c.enam[wc]+" cat");
					}
					
					
					c.cb[q]=0;
					iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y", 0f, "time", 0.5f));
					
					c.save();
				}else{
					print("finish:");
					c.tt=q;
					// This only sets the cost and target house; no finish panel is shown from
					// here.
					c.fin=(c.tm[q]/3600)+1;
				}
			}
		}
		public void finish(){
			
			cat c=GameObject.Find("Main Camera").GetComponent<cat>();
			int q=c.tt;
			print("z:"+q);
			print("vi:"+c.vi+" fin:"+c.fin);
			// Without enough catnip nothing happens and no message is shown.
			if (c.vi>=c.fin){
				c.vi=c.vi-c.fin;
				c.tm[q]=1;
				c.save();
			}
		}
	}
