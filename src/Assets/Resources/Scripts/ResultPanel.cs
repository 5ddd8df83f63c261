/*
 * Shows the answer details after a correct round, the coins earned, and buttons to go back,
 * continue to the next level or triple the reward through an ad. initUI fills the texts per mode
 * and then advances the current level index, so next() only needs to open a fresh GamePanel.
 * curCoin carries the reward from GamePanel and is reset to 0 on leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : BasePanel {

	// Use this for initialization
	void Start () {
        initUI();
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    public void initUI()
    {
        base.initUI();
        // Mode 0 fills title, yin, explain and source from columns 1 to 4 of the idiom row and
        // hides single. Mode 1 shows the answer and head column 2 in single and hides the other
        // three. Mode 2 shows the answer, animal column 2 in yin and column 3 in single.
        if (GameData.Instance.curModel == 0)
        {
            transform.Find("bg").Find("title").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][1];
            transform.Find("bg").Find("yin").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][2];
            transform.Find("bg").Find("explain").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][3];
            transform.Find("bg").Find("source").GetComponent<Text>().text = Data.Instance.Array[GameData.Instance.curLevel][4];
            transform.Find("bg").Find("single").gameObject.SetActive(false);
        }
        else if (GameData.Instance.curModel == 1)
        {
            transform.Find("bg").Find("title").GetComponent<Text>().text = GameData.Instance.curAnswer;
            transform.Find("bg").Find("yin").gameObject.SetActive(false);
            transform.Find("bg").Find("explain").gameObject.SetActive(false);
            transform.Find("bg").Find("source").gameObject.SetActive(false);
           transform.Find("bg").Find("single").GetComponent<Text>().text = Data.Instance.HeadArray[GameData.Instance.curHeadLevel][2];
        }
        else if (GameData.Instance.curModel == 2)
        {
            transform.Find("bg").Find("title").GetComponent<Text>().text = GameData.Instance.curAnswer;
            transform.Find("bg").Find("yin").GetComponent<Text>().text = Data.Instance.AnimalArray[GameData.Instance.curAnimalLevel][2];
            transform.Find("bg").Find("explain").gameObject.SetActive(false);
            transform.Find("bg").Find("source").gameObject.SetActive(false);
            transform.Find("bg").Find("single").GetComponent<Text>().text = Data.Instance.AnimalArray[GameData.Instance.curAnimalLevel][3];
        }


        // curCoin is 3 only after a first clear; otherwise the reward images, count and triple
        // button are hidden, and back and next move up 100 units.
        if (GameData.Instance.curCoin > 0)
        {
            transform.Find("coin").GetComponent<Text>().text = "X" + GameData.Instance.curCoin;
            // Tripling is offered only when GameData reports ads as open.
            if (GameData.Instance.getAdOpen()) { transform.Find("triple").gameObject.SetActive(true); }
            else { transform.Find("triple").gameObject.SetActive(false); }
        }
        else
        {
            transform.Find("Image").gameObject.SetActive(false);
            transform.Find("Image2").gameObject.SetActive(false);
            transform.Find("coin").gameObject.SetActive(false);
            transform.Find("triple").gameObject.SetActive(false);
            Vector3 v = transform.Find("back").transform.localPosition;
            v.y += 100;
            transform.Find("back").transform.localPosition = v;
            Vector3 v2 = transform.Find("next").transform.localPosition;
            v2.y += 100;
            transform.Find("next").transform.localPosition = v2;
        }

        // Advances the current level so that next() starts the following one; at the last index it
        // stays put, so next replays the final level.
        if (GameData.Instance.curModel == 0)
        {
            if (GameData.Instance.curLevel < Data.idioms.Length - 1)
            {
                GameData.Instance.curLevel++;
            }
        }else if (GameData.Instance.curModel == 1)
        {
            if (GameData.Instance.curHeadLevel < Data.Instance.HeadArray.Length - 1)
            {
                GameData.Instance.curHeadLevel++;
            }
        }else if (GameData.Instance.curModel == 2)
        {
            if (GameData.Instance.curAnimalLevel < Data.animals.Length - 1)
            {
                GameData.Instance.curAnimalLevel++;
            }
        }
    }

    /// <summary>
    /// Clears the reward and restores the background music that GamePanel stopped, then opens level
    /// select and shows an interstitial.
    /// </summary>
    public void back()
    {
        GameData.Instance.curCoin = 0;
        Sound.Instance.PlayEffect("click");
        Sound.Instance.PlayBG("bg");
        GameObject.Destroy(gameObject);
        PanelUtil.showPanel(PanelUtil.panel_level);
        GameData.Instance.showInterstitial("2");
    }

    /// <summary>
    /// The new GamePanel reads the level index already advanced in initUI.
    /// </summary>
    public void next()
    {
        GameData.Instance.curCoin = 0;
        Sound.Instance.PlayEffect("click");
        GameObject.Destroy(gameObject);
        PanelUtil.showPanel(PanelUtil.panel_game);
        GameData.Instance.showInterstitial("2");
    }

    /// <summary>
    /// With a cached ad, adds three times curCoin, an extra 9 on top of the 3 already granted, then
    /// disables the button so it pays only once. Without one, only a toast is shown and the button
    /// stays usable.
    /// </summary>
    public void tripleCoin()
    {
        Sound.Instance.PlayEffect("click");
        if(GameData.Instance.getAdCache()){
            GameObject.FindGameObjectWithTag("CoinLayer").GetComponent<CoinLayer>().updateCoinWithSound(GameData.Instance.curCoin * 3);
            GameData.Instance.showInterstitial("2");
            PanelUtil.showToast("额外获得" + GameData.Instance.curCoin * 3 + "金币");
            transform.Find("triple").GetComponent<Button>().interactable = false;
        }else{
            PanelUtil.showToast("广告加载失败");
        }
    }
}
