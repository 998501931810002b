/*
 * Holds an array of GameObjects, TransBgs, assigned in the editor; its Start and Update are empty.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] TransBgs;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
