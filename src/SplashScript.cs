/*
 * Waits four seconds on the splash scene, then loads the LogoScreen scene by name;
 * EnableLoadingPanel instead hands scene index 1 to LoadingScreenManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class SplashScript : MonoBehaviour
{
    public Text AsyncProgress;                                               // Reference to Async Text
    public Image AsyncImage;
    public GameObject _imgBG;
    private AsyncOperation async;                                                        // Reference to async
    /// <summary>
    /// Static, so the count raised by the O key lasts across scene loads for the rest of the run.
    /// </summary>
    static int value = 1;
    bool bartrue = false;
    void Start()
    {
        // Invoke finds the method by its string name, so renaming StartLoading breaks this delay.
        Invoke("StartLoading", 4);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            value++;
            Debug.Log("value : "+value);
        }
    }

    public void EnableLoadingPanel()
    {
        LoadingScreenManager.LoadScene(1);
    }

    public void StartLoading()
    {
        SceneManager.LoadScene("LogoScreen");
    }

    IEnumerator LoadScene(string Level)
    {
        async = SceneManager.LoadSceneAsync(Level, LoadSceneMode.Single);

        yield return null;
    }
}
