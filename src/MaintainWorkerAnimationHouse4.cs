/*
 * Moves a worker sprite back and forth between two fixed local positions on a timer, flipping it
 * horizontally between them. On each enable the inspector flags pick one of three loops: the front
 * loop when isFront is set, otherwise one of two back loops chosen by isBack1. Each loop coroutine
 * starts a fresh copy of itself as its last step, so it keeps cycling while the object stays
 * active.
 */
using UnityEngine;
using System.Collections;

public class MaintainWorkerAnimationHouse4 : MonoBehaviour {

	/// <summary>
	/// OnEnable ignores isBack1 when this is true.
	/// </summary>
	public bool isFront = false;
	public bool isBack1 = false;


	// Use this for initialization
	void Start () {

		
	}

	/// <summary>
	/// Runs on every activation, so re-enabling the object starts a new loop each time.
	/// </summary>
	void OnEnable()
	{
		Debug.Log ("StartWorkerMaintenance");
		if (isFront == true){
			WorkerFrontAnimation ();
		}else {
			WorkerBackAnimation ();
		}

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void WorkerFrontAnimation(){ StartCoroutine(ChangePosition1()); }

	/// <summary>
	/// One cycle lasts 5 seconds: the unflipped pose stays for 3 s, then the flipped pose at (-0.9,
	/// 0.33) for 2 s, then the sprite returns to (0.41, 0.215) and the cycle restarts.
	/// </summary>
	IEnumerator ChangePosition1(){
		Debug.Log ("ChangePosition1");
		yield return new WaitForSeconds (3f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		gameObject.transform.localPosition = new Vector3 (-0.9f, 0.33f, 0f);
		yield return new WaitForSeconds (2f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		gameObject.transform.localPosition = new Vector3 (0.41f, 0.215f, 0f);
		StartCoroutine(ChangePosition1());
	}

	public void WorkerBackAnimation(){
		if (isBack1) {
			StartCoroutine (ChangePosition2 ());
		} else {
			StartCoroutine (ChangePosition3 ());
		}
	}

	IEnumerator ChangePosition2(){
		yield return new WaitForSeconds (2f);
		gameObject.transform.localPosition = new Vector3 (0.132f, -0.052f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		yield return new WaitForSeconds (2.5f);
		gameObject.transform.localPosition = new Vector3 (-0.517f, 0.002f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		StartCoroutine (ChangePosition2 ());
	}

	IEnumerator ChangePosition3(){
		yield return new WaitForSeconds (2.5f);
		gameObject.transform.localPosition = new Vector3 (-0.668f, 0.619f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		yield return new WaitForSeconds (1.5f);
		gameObject.transform.localPosition = new Vector3 (-0.168f, 0.537f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		StartCoroutine (ChangePosition3 ());
	}
}
