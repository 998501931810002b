/*
 * Shows a sprite that follows the mouse while its renderer is enabled; Activate sets the sprite
 * and shows it, and Deactivate hides it, which also stops the following.
 */
using UnityEngine;

public class Hover : Singleton<Hover>
{

	private SpriteRenderer spriteRenderer;
	
	// Use this for initialization
	void Start()
	{
		spriteRenderer = this.GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		FollowMouse();
	}

	void FollowMouse()
	{
		if (spriteRenderer.enabled)
		{
			transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// z is forced to 0 so the sprite sits on the 2D plane whatever depth
			// ScreenToWorldPoint returns.
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		}
	}

	public void Activate(Sprite sprite)
	{
		spriteRenderer.sprite = sprite;
		spriteRenderer.enabled = true;
	}

	public void Deactivate()
	{
		spriteRenderer.enabled = false;
	}
}
