/*
 * Turns an object into a repeating pulse: DestroyPlayTween removes its existing TweenScale and,
 * every 2 seconds, adds a new NGUI TweenScale that ping-pongs between scale 1 and 1.1 in 0.1 s
 * legs for 0.4 s before removing it. CancelPingPong stops future pulses but not one already
 * running.
 */
using UnityEngine;
using System.Collections;

public class ScalePingPong : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void DestroyPlayTween()
	{
		Destroy (GetComponent<TweenScale> ());
		InvokeRepeating ("PlayScalingPingPongStart", 0.2f, 2f);
	}
	public void PlayScalingPingPongStart()
	{
		StartCoroutine ("PlayScalingPingPong",gameObject);
	}	
	
	IEnumerator PlayScalingPingPong(GameObject image)
	{
		yield return new WaitForSeconds (0.01f);
		image.AddComponent<TweenScale> ();
		image.GetComponent<TweenScale> ().from = new Vector2 (1, 1);
		image.GetComponent<TweenScale> ().to = new Vector2 (1.1f, 1.1f);
		image.GetComponent<TweenScale> ().duration = 0.1f;
		image.GetComponent<TweenScale> ().style = UITweener.Style.PingPong;
		image.GetComponent<TweenScale> ().enabled = true;
		yield return new WaitForSeconds (0.4f);
		image.GetComponent<TweenScale> ().enabled = false;
		Destroy (image.GetComponent<TweenScale> ());
		
	}
	public void CancelPingPong()
	{
		CancelInvoke ("PlayScalingPingPongStart");
	}
}
