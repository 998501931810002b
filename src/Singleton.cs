/*
 * Gives each subclass a static Instance that FindObjectOfType looks up on first use and that is
 * then cached.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	protected Singleton(){} 

	public static T Instance{ 

		get{ 
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
			}
			return instance;
		} 
	}
}
