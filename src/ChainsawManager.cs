/*
 * Trades gems for chainsaws. If the player has enough gems, the price is deducted, a bundle is
 * added, the success popup appears and the game is saved. Otherwise nothing happens, not even the
 * tap sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ChainsawManager : MonoBehaviour {

	public GameObject PurchaseSuccesssfulPopup;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}

	public void PurchaseChainsaw(int gemReq)
	{
		if (Singleton<LevelManager>.Instance.Gems >= gemReq)
		{
			Singleton<LevelManager>.Instance.SubstractGems (gemReq);
			// The price picks the bundle size: 4 gems give 10 chainsaws, 8 give 25, 15 give 50, 20
			// give 75, 27 give 100 and 40 give 200.
			if (gemReq == 4) {
				Singleton<LevelManager> .Instance.AddChainsaw (10);
			} else if (gemReq == 8) {
				Singleton<LevelManager> .Instance.AddChainsaw (25);
			} else if (gemReq == 15) {
				Singleton<LevelManager> .Instance.AddChainsaw (50);
			} else if (gemReq == 20) {
				Singleton<LevelManager> .Instance.AddChainsaw (75);
			} else if (gemReq == 27) {
				Singleton<LevelManager> .Instance.AddChainsaw (100);
			} else if (gemReq == 40) {
				Singleton<LevelManager> .Instance.AddChainsaw (200);
			} 
			PurchaseSuccesssfulPopup.SetActive(true);
			Singleton<DataControl>.Instance.SaveGame ();
			Singleton<SoundController>.Instance.TapSound ();
		}
	}

	public void okClicked()
	{
		PurchaseSuccesssfulPopup.SetActive(false);
		Singleton<SoundController>.Instance.TapSound ();
	}
}
