/*
 * Loops a worker sprite between two local positions on a timer, choosing the front loop or one of
 * two back loops from isFront and isBack1 on each enable. Start caches this object's and the
 * parent's SpriteRenderer for the front loop, which puts the worker one sortingOrder below the
 * parent at its second pose. Each coroutine restarts itself at its end, so the loop runs while the
 * object stays active.
 */
using UnityEngine;
using System.Collections;

public class MaintainWorkerAnimationHouse6 : MonoBehaviour {

	public bool isFront = false;
	public bool isBack1 = false;

	public GameObject parent;
	private SpriteRenderer spParent;
	private SpriteRenderer sp;

	// Use this for initialization
	void Start () {

		spParent = parent.GetComponent<SpriteRenderer>();
		sp = GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		Debug.Log ("StartWorkerMaintenance");
		if (isFront == true){
			WorkerFrontAnimation ();
		}else {
			WorkerBackAnimation ();
		}

	}

	public void WorkerFrontAnimation(){ StartCoroutine(ChangePosition1()); }

	IEnumerator ChangePosition1(){
		Debug.Log ("ChangePosition1");
		yield return new WaitForSeconds (3f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		gameObject.transform.localPosition = new Vector3 (-0.753f, 0.486f, 0f);
		yield return new WaitForSeconds (3f);
		// Only this pose changes the order; the first pose keeps whatever value is already set.
		// For example, a parent order of 5 gives 4 here, and the order stays 4 afterwards.
		sp.sortingOrder = spParent.sortingOrder - 1;
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		gameObject.transform.localPosition = new Vector3 (0.382f, 0.209f, 0f);
		StartCoroutine(ChangePosition1());
	}

	public void WorkerBackAnimation(){
		if (isBack1) {
			StartCoroutine (ChangePosition2 ());
		} else {
			StartCoroutine (ChangePosition3 ());
		}
	}

	/// <summary>
	/// Both poses of this loop keep flipX true, so only the position changes between them.
	/// </summary>
	IEnumerator ChangePosition2(){
		yield return new WaitForSeconds (2f);
		gameObject.transform.localPosition = new Vector3 (-0.588f, 0.224f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		yield return new WaitForSeconds (2.5f);
		gameObject.transform.localPosition = new Vector3 (-0.291f, -0.039f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = true;
		StartCoroutine (ChangePosition2 ());
	}

	IEnumerator ChangePosition3(){
		yield return new WaitForSeconds (2.5f);
		gameObject.transform.localPosition = new Vector3 (0.0043f, -0.124f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		yield return new WaitForSeconds (1.5f);
		gameObject.transform.localPosition = new Vector3 (0.261f, 0f, 0f);
		gameObject.GetComponent<SpriteRenderer> ().flipX = false;
		StartCoroutine (ChangePosition3 ());
	}
}
