/*
 * Pulses a sprite's alpha up and down continuously, fading it from clear to opaque and back.
 */
using UnityEngine;

public class HintFadeScript : MonoBehaviour
{

	private bool isFadeIn;

	private float alpha;

	private SpriteRenderer sp;

	private int factor = 2;
	// Use this for initialization
	void Start()
	{
		sp = GetComponent<SpriteRenderer>();
		InvokeRepeating("StartFading", .2f, .2f);

	}
	
	// Update is called once per frame
	void Update()
	{
		// With factor 2, each rise or fall takes about half a second. isFadeIn is true while alpha
		// is falling. The colour is written only while alpha is between 0 and 1, so the overshoot
		// on the frame that flips direction is never shown.
		float deltaAlpha = Time.deltaTime * factor;
		
		if (!isFadeIn)
		{
			alpha += deltaAlpha;
			if (alpha < 1f)
			{
				sp.color = new Color(1f, 1f, 1f, alpha);
			}
			
			else
			{
				isFadeIn = true;
			}
		}
		else
		{
			alpha -= deltaAlpha;
			if (alpha > 0)
			{
				sp.color = new Color(1f, 1f, 1f, alpha);
			}
			else
			{
				isFadeIn = false;
			}
		}
	}

	public void StartFading()
	{
	}


}
