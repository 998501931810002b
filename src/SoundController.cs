/*
 * Shows the stored KEY_SOUND flag through the music button sprite and the background music at
 * start, toggles both when the button is clicked, and plays the effect sources on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : Singleton<SoundController> {

    public GameObject musicBtn;
    Image musicBtnImage;
    Sprite musicOnSprite, musicOffSprite;
    public string musicOnLocation, musicOffLocation;

    public AudioSource bgMusic, tapSound, finishSound, coinsCollect;

    // Use this for initialization
    void Start ()
    {
        musicOnSprite = Resources.Load<Sprite>(musicOnLocation);
        musicOffSprite = Resources.Load<Sprite>(musicOffLocation);
        musicBtnImage = musicBtn.GetComponent<Image>();

        // A true KEY_SOUND means muted: the button shows the off sprite and music is paused; false
        // shows the on sprite and plays music.
        if (!MyUtils.GetBool(Constants.KEY_SOUND))
        {
            musicBtnImage.sprite = musicOnSprite;
            bgMusic.Play();
        }
        else if (MyUtils.GetBool(Constants.KEY_SOUND))
        {
            musicBtnImage.sprite = musicOffSprite;
            bgMusic.Pause();
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Flips KEY_SOUND and updates the sprite and music together; it relies on Start having loaded
    /// the sprites and the button Image.
    /// </summary>
    public void SoundClicked()
    {
        if (!MyUtils.GetBool(Constants.KEY_SOUND))
        {
            musicBtnImage.sprite = musicOffSprite;
            bgMusic.Pause();
            MyUtils.SetBool(Constants.KEY_SOUND, true);
        }
        else if(MyUtils.GetBool(Constants.KEY_SOUND))
        {
            musicBtnImage.sprite = musicOnSprite;
            MyUtils.SetBool(Constants.KEY_SOUND, false);
            bgMusic.Play();
        }

    }

    public void TapSound()
    {
        tapSound.Play();
    }

    public void FinishSound()
    {
        finishSound.Play();
    }

    public void CoinsCollectSound()
    {
        coinsCollect.Play();
    }
}
