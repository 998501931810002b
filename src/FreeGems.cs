/*
 * Grants two gems for watching a rewarded ad, started either by clicking this object outside the
 * tutorial or through RockClicked.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FreeGems : Singleton<FreeGems>
{

	void OnMouseUp()
	{

		Debug.Log("RewardClicked");

		if (Singleton<LevelManager>.Instance.CheckIfInTutorialPhase()==false)
		{
			AdsController._AdsController.SHOW_REWARDED_UNITY();
			CheckAdStatus();

		}


	}

	public void RockClicked()
	{
		AdsController._AdsController.SHOW_REWARDED_UNITY();
		CheckAdStatus();
		Singleton<SoundController>.Instance.TapSound();

	}

	public void CheckAdStatus()
	{

		// The ad result is checked once, one second after the request; only a videoResult of Shown
		// adds the gems and saves the game.
		Invoke("RewardStatus", 1);

	}

	public void RewardStatus()
	{
		if (AdsController.videoResult == "Shown" )
		{
		
			Singleton<LevelManager>.Instance.Gems += 2;
			Singleton<DataControl>.Instance.SaveGame();
		}
		

	}
}
