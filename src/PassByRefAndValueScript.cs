/*
 * Prints how ref and value array parameters differ: both calls write 888 into the array they
 * receive, but only the ref call's reassignment replaces the caller's variable.
 */
using UnityEngine;

public class PassByRefAndValueScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Main();
	}

    private void Main()
    {
        int[] Arr = { 1, 2, 3 };
        print("Arr[0] :" + Arr[0]);
        Change(ref Arr);
        Change(Arr);
        // Prints 888, because after the ref call Arr is the new {5, 6, 7} array, and the value
        // call then set its element 0.
        print("Arr[0] :" + Arr[0]);
    }

    private void Change(ref int[] Array)
    {
        Array[0] = 888;
        print("Array[0] :" + Array[0]);
        Array = new int[] { 5, 6, 7 };
        print("Array[0] :" + Array[0]);
    }
    private void Change(int[] Array)
    {
        Array[0] = 888;
        print("Array[0] :" + Array[0]);
        Array = new int[] { 5, 6, 7 };
        print("Array[0] :" + Array[0]);
    }

}
