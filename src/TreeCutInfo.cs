/*
 * Each time this tree-cutting panel is shown, it displays the player's chainsaw count and colours
 * the cost text by whether that count covers a cost of 1, with brown as the base colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreeCutInfo : MonoBehaviour
{
    public Text chainsawCountText;
    public Text cutCostText;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnEnable()
    {
        chainsawCountText.text = LevelManager.Instance.ChainsawCount.ToString();
        LevelManager.Instance.ChangeColorOnCurrencyAvailibility(LevelManager.Instance.ChainsawCount, 1, new Color32(120, 69, 32, 255), cutCostText);
    }
}
