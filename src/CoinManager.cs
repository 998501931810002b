/*
 * Collects a building's finished coins. CollectCoins hides this object and restarts the coin cycle
 * on ui.building with a timer of 30. It then shows the generation timer text, plays a reward
 * animation, saves the game and plays a sound.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
    public UIInfo ui;
    public GameObject RewardPrefab;
    public bool rewardInProgress = false;

    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
	
    }


    public void OnMouseDown()
    {
    }

    public void OnMouseUp()
    {
    }

    //CollectCoins here.
    public void CollectCoins()
    {
        gameObject.SetActive(false);
        ui.building.CoinGenInProgress = true;
        ui.building.CoinGenCompleted = false;
        ui.building.CoinGenTimeLeft = 30;
        ui.building.IsCoinsReady = false;
        ui.building.allowPickup = true;
        ui.IsShowCoinGenTimeText(true);
        Singleton<RewardAnimation>.Instance.EnableRewardAnimation(this.ui,3,false);
        // The save runs after every state change above, so the restarted cycle is what gets
        // stored.
        Singleton<DataControl> .Instance.SaveGame();
        Singleton<SoundController>.Instance.CoinsCollectSound();
    }
}
