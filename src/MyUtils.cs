/*
 * Static helpers that build a per-platform save-file path, plus thin PlayerPrefs wrappers that
 * store booleans as 1 or 0.
 */
using UnityEngine;
using System.IO;

public class MyUtils : MonoBehaviour {

	// Use this for initialization
		void Start () {
	
		}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static string pathForDocumentsFile( string filename)				// Gets path of save file
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Cuts the last five characters of dataPath and then its last path segment, and puts
			// the file in a Documents folder beside what remains.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(Path.Combine(path, "Documents"), filename);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// Drops the last segment of persistentDataPath, so the file sits in that path's parent
			// directory.
			path = path.Substring(0, path.LastIndexOf('/'));
			
			return Path.Combine (path, filename);
		}
		else {
			string path = Application.dataPath;
			// Other platforms use the parent directory of dataPath.
			path = path.Substring(0, path.LastIndexOf('/'));
			return Path.Combine(path, filename);
		}
	}

	public static void SetInt(string key,int value)
	{
			PlayerPrefs.SetInt (key,value);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetString(string key,string value)
	{
		PlayerPrefs.SetString (key, value);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString (key);
	}

	public static void SetBool(string key, bool value)
	{
		if (value == true)
						PlayerPrefs.SetInt (key, 1);
				else
						PlayerPrefs.SetInt (key, 0);
	}

	public static bool GetBool(string key)
	{
		// Only a stored 1 reads as true; a key that was never set returns 0 and so reads false.
		if (PlayerPrefs.GetInt (key) == 1)
						return true;
				else
						return false;
	}
	
}
