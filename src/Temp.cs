using UnityEngine;

public class Temp : MonoBehaviour {

    public string str;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.M))
            {
                GetComponent<TextMesh>().text = str.Replace("\\n", "\n");
            }
        }
}
