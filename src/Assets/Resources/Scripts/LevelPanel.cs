/*
 * Level-select panel. Start adds the coin layer and counts entries in GameData.enterLevelCount,
 * and back returns to the theme panel.
 */
using UnityEngine;

public class LevelPanel : BasePanel {

    // Use this for initialization
    void Start () {
        initUI();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void back()
    {
        Sound.Instance.PlayEffect("click");
        GameObject.Destroy(gameObject);
        PanelUtil.showPanel(PanelUtil.panel_theme);
    }

    public new void initUI()
    {
        base.initUI();
        GameData.Instance.enterLevelCount++;
        // The counts 1, 2 and 3 pass; the fourth entry reaches 4, resets the count to 0 and shows
        // an interstitial.
        if (GameData.Instance.enterLevelCount > 3)
        {
            GameData.Instance.enterLevelCount = 0;
            GameData.Instance.showInterstitial("2");
        }
    }    
}
