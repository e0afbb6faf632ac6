/*
 * Drives an idle cat, using its height as its movement state. Start picks a random starting
 * animation. About 5% of fixed steps give a grounded cat (y below 0.01) a chance to start walking
 * at height 0.3 toward a random point or to stay idle at 0. Each step then moves the cat forward
 * at the speed that matches its height band. Other scripts set these bands: 0.1 when a cat is
 * tapped, 0.4 when it leaves for a breeding house.
 */
using UnityEngine;

public class catp : MonoBehaviour {
public Animator anim;

	// Use this for initialization
	void Start () {
		anim=GetComponent<Animator>();
		int r=Random.Range(1, 4);
		if (r==1) anim.Play("A_walk");
		if (r==2) anim.Play("A_run");
		if (r==3) anim.Play("A_idle");
		if (r==4) anim.Play("A_play");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Random.Range(0,100) returns 0 to 99, so this branch runs on 5 of every 100 fixed steps.
		if (Random.Range(0, 100) <5) {
			Vector3 v=transform.position;
			if (v.y<0.01f){
				int r= Random.Range(1, 3);
				if (r==1){
					transform.position=new Vector3(transform.position.x,0.3f,transform.position.z);
					// A float Random.Range with reversed bounds still returns a value from -4 to
					// 4.
					transform.LookAt(new  Vector3(Random.Range(4.0f, -4.0f),0.3f,Random.Range(-2.0f, 10.0f)) );
					anim.Play("A_walk");
				}
				if (r==3){
					transform.position=new Vector3(transform.position.x,0.2f,transform.position.z);
					transform.LookAt(new  Vector3(Random.Range(4.0f, -4.0f),0.1f,Random.Range(-2.0f, 10.0f)) );
					anim.Play("A_run");
				}
				if (r==2){
					transform.position=new Vector3(transform.position.x,0.0f,transform.position.z);
					anim.Play("A_idle");
				}
			}
		}
		// Height is used as a state tag: 0.1 runs to the camera, 0.2 runs, 0.3 walks, and 0.4 runs fast
		// toward the breeding house.
		Vector3 v1=transform.position;
		if (Mathf.Abs(v1.y-0.1f)<0.01f){
			// Once z reaches -3 or less the cat stops moving but keeps height 0.1, so the random
			// branch above no longer picks it up.
			if (v1.z>-3){
				transform.Translate(Vector3.forward*0.10f);
				anim.Play("A_run");
			}
		}
		Vector3 v2=transform.position;
		if (Mathf.Abs(v2.y-0.2f)<0.02f){
			transform.Translate(Vector3.forward*0.10f);
			anim.Play("A_run");
		}
		Vector3 v3=transform.position;
		if (Mathf.Abs(v3.y-0.3f)<0.01f){
			transform.Translate(Vector3.forward*0.03f);
			anim.Play("A_walk");
		}
		
		Vector3 v4=transform.position;
		if (Mathf.Abs(v4.y-0.4f)<0.01f){
			transform.Translate(Vector3.forward*0.50f);
			anim.Play("A_run");
			// Returning here skips the boundary check below, so fast-running cats are never pulled
			// back.
			return;
		}
		Vector3 v5=transform.position;
		// A cat outside x -4 to 4 is dropped to the ground band and turned toward a random point,
		// which ends its walk or run.
		if (Mathf.Abs(v5.x)>4.0f || Mathf.Abs(v5.x-2.0f)>6.0f){
			transform.position=new Vector3(transform.position.x,0,transform.position.z);
				transform.LookAt(new  Vector3(Random.Range(4.0f, -4.0f),0f,Random.Range(-2.0f, 10.0f)) );
		}
	}
	public void test(int t){
		print("catp:"+t);
	}
}
