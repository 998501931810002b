/*
 * Every 10 seconds, starting after 1 second, flips the book image between sprites[1] and
 * sprites[0] three times at half-second steps, lasting 3 seconds and ending on sprites[0]; sprites
 * needs at least two entries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectiveBookSpriteSwitching : MonoBehaviour {

	public Sprite[] sprites;
	Image book;
	void Start () 
	{
		book = GetComponent<Image>();
		InvokeRepeating("SwitchingBegan",1,10f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SwitchingBegan()
	{
		StartCoroutine (Switching ());
	}

	IEnumerator Switching()
	{
		yield return new WaitForSeconds (0.5f);
		book.sprite = sprites [1];
		yield return new WaitForSeconds(0.5f);
		book.sprite = sprites [0];
		yield return new WaitForSeconds(0.5f);
		book.sprite = sprites [1];
		yield return new WaitForSeconds (0.5f);
		book.sprite = sprites [0];
		yield return new WaitForSeconds(0.5f);
		book.sprite = sprites [1];
		yield return new WaitForSeconds(0.5f);
		book.sprite = sprites [0];
	}
}
