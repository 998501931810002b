using UnityEngine;

public class TimeController : MonoBehaviour {

	public static float deltaTime;
	public static double timeAfterLastRun;

	// Runs before the buildings update, so every running timer catches up once with the time the game was closed
	void Update () {
		deltaTime = Time.deltaTime + (float)timeAfterLastRun;
		timeAfterLastRun = 0;
	}
}
