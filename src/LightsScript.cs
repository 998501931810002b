/*
 * Cross-fades two sprites every 0.2 seconds: the top light fades in while the side light fades out
 * in 0.1 alpha steps, then isLight flips and the fade reverses.
 */
using UnityEngine;

public class LightsScript : MonoBehaviour {

	float topAlpha = 0;
	bool isLight = false;
	public GameObject sideLight;
	public GameObject topLight;
	float sideAlpha = 1;
	void Start () {
		InvokeRepeating("SideLightStart", 0.2f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SideLightStart()
	{
		if (isLight == false) {
						if (topAlpha < 1f) {
								// The colour is written before the step, so each frame shows the
								// value from the previous tick.
								topLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, topAlpha);
								sideLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, sideAlpha);
								topAlpha += .1f;
								sideAlpha-=.1f;
						}
						else
							isLight=true;
				}
		else if (isLight == true) 
		{
			if (topAlpha > 0f) {
				topLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, topAlpha);
				sideLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, sideAlpha);
				topAlpha -= .1f;
				sideAlpha+=.1f;
			}
			else
				isLight=false;
		}

	}
}
