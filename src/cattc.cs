using UnityEngine;
using UnityEngine.UI;

public class cattc : MonoBehaviour {
	private int panelTicks;
	private GameObject go;
	// Use this for initialization
	void Start () {
		// The counter starts far below zero so the panel isn't shown until a tap sets it to 50.
		panelTicks=-999;
	}
	
	// Update is called once per frame
	
	
	void FixedUpdate () {
		panelTicks--;
		// The info panel slides in 50 physics steps after the tap.
		if (panelTicks==0) iTween.MoveTo(GameObject.Find("conf"), iTween.Hash("y",0f, "time", 0.5f,"islocal",true));
	}
	void Update () {
		
	}
	public void away() {
		if (go==null) return;
		go.transform.position=new Vector3(go.transform.position.x,0.2f,-0.29f);
		go.transform.LookAt( new Vector3(0f,0.2f,0f));
	}
	
	
	void OnClick() {
		print("click:"+Input.mousePosition.x+","+Input.mousePosition.y);
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if( Physics.Raycast( ray, out hit, 100 ) && hit.transform.gameObject.tag=="cat") {
			
			go=hit.transform.gameObject;
			// Height 0.1 makes catp run the tapped cat toward the camera until z reaches -3.
			go.transform.position=new Vector3(go.transform.position.x,0.1f,go.transform.position.z);
			go.transform.LookAt( new Vector3(0f,0.1f,-8f));
			Text t=GameObject.Find("contxt").GetComponentInChildren<UnityEngine.UI.Text> ();
			// Cat objects are named by their number, which is used to index JapaneseNames, EnglishNames and FoundCounts.
			int catNumber=int.Parse(go.name);
			CatCollection c=GameObject.Find("Main Camera").GetComponent<CatCollection>();
			t.text=c.IsJapanese?"No."+catNumber+"\n\n "+c.JapaneseNames[catNumber]+" \n\n仲間にした数  "+c.FoundCounts[catNumber]:"No."+catNumber+"\n\n "+c.EnglishNames[catNumber];
			panelTicks=50;
			c.LastFoundNumber=catNumber;
			c.PlayRandomMeow();
		}
	}
}
