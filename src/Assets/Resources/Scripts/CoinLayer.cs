/*
 * Coin counter placed on panels by BasePanel. It mirrors GameData.Instance.Coin in its num text
 * and shows the add button only when GameData reports ads as open.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinLayer : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        initData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initData()
    {
        transform.Find("num").GetComponent<Text>().text = GameData.Instance.Coin + string.Empty;
        if (GameData.Instance.getAdOpen())
        {
            transform.Find("add").gameObject.SetActive(true);
        } else
        {
            transform.Find("add").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds num to the stored total and redraws the label, so a negative num spends coins.
    /// updateCoinWithSound does the same and also plays the coin sound.
    /// </summary>
    public void updateCoin(int num)
    {
        GameData.Instance.Coin += num;
        transform.Find("num").GetComponent<Text>().text = GameData.Instance.Coin + string.Empty;
    }

    public void updateCoinWithSound(int num)
    {
        Sound.Instance.PlayEffect("coin");
        GameData.Instance.Coin += num;
        transform.Find("num").GetComponent<Text>().text = GameData.Instance.Coin + string.Empty;
    }

    /// <summary>
    /// Opens the ad offer panel, whose confirm path calls updateCoinWithSound(10) on this layer.
    /// </summary>
    public void addCoin()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_ad);
    }
}
