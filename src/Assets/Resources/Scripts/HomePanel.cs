/*
 * Title screen. Settings opens the settings panel on top, and start opens the theme panel and
 * destroys this one. initData and initUI are empty and hide BasePanel's, and Start calls neither,
 * so no coin layer is added.
 */
using UnityEngine;

public class HomePanel : BasePanel {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

     public void initData()
    {
    }

    public void initUI()
    {
    }



    public void gotoSetting()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_setting);
    }
    public void startGame()
    {
        Sound.Instance.PlayEffect("click");
        PanelUtil.showPanel(PanelUtil.panel_theme);
        GameObject.Destroy(gameObject);
    }
}
