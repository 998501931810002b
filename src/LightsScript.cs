/*
 * Cross-fades two sprites every 0.2 seconds: the top light fades in while the side light fades out
 * in 0.1 alpha steps, then isLight flips and the fade reverses.
 */
using UnityEngine;

public class LightsScript : MonoBehaviour {

	float alpha = 0;
	bool isLight = false;
	public GameObject sideLight;
	public GameObject topLight;
	float alpha2 = 1;
	void Start () {
		InvokeRepeating("SideLightStart", 0.2f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SideLightStart()
	{
		if (isLight == false) {
						if (alpha < 1f) {
								// The colour is written before the step, so each frame shows the
								// value from the previous tick.
								topLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha);
								sideLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha2);
								alpha += .1f;
								alpha2-=.1f;
						}
						else
							isLight=true;
				}
		else if (isLight == true) 
		{
			if (alpha > 0f) {
				topLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha);
				sideLight.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha2);
				alpha -= .1f;
				alpha2+=.1f;
			}
			else
				isLight=false;
		}

	}
}
