/*
 * Loads a scene by build index directly through SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

public static class LoadingScreenManager {

	public static void LoadScene(int buildIndex)
	{
		SceneManager.LoadScene(buildIndex);
	}
}
