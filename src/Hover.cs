using UnityEngine;

public class Hover : Singleton<Hover>
{

	private SpriteRenderer spriteRederer;
	
	// Use this for initialization
	void Start()
	{
		spriteRederer = this.GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		FollowMouse();
	}

	void FollowMouse()
	{
		if (spriteRederer.enabled)
		{
			transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		}
	}

	public void Activate(Sprite sprite)
	{
		spriteRederer.sprite = sprite;
		spriteRederer.enabled = true;
	}

	public void Deactivate()
	{
		spriteRederer.enabled = false;
	}
}
