/*
 * Id and display name that the level-up popup reads from each unlockable item.
 */
using UnityEngine;

public class ItemsUnlockedInfo : MonoBehaviour
{
	public int id;
	public string name;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
