using UnityEngine;

public class UnlockLevels : MonoBehaviour {

	public GameObject[] CropsInventory;
    public GameObject[] BuildingsInventory;
	public GameObject[] DecorInventory;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
