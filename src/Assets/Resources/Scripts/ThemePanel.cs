/*
 * Theme picker. Each button sets GameData.curModel to 0, 1 or 2 and opens a GamePanel in place of
 * this one. Mode 1 needs Level of at least 10, and mode 2 needs Level or LevelHead of at least 20;
 * otherwise a toast is shown and the panel stays.
 */
using UnityEngine;

public class ThemePanel : BasePanel {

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
        PanelUtil.showPanel(PanelUtil.panel_home);
    }

    //选成语主题
    public void gotoChengyu()
    {
        Sound.Instance.PlayEffect("click");
        GameData.Instance.curModel = 0;
        PanelUtil.showPanel(PanelUtil.panel_game);
        GameObject.Destroy(gameObject);
    }

    //选猜名人主题
    public void gotoHead()
    {
        Sound.Instance.PlayEffect("click");
        if (GameData.Instance.Level >= 10)
        {
            GameData.Instance.curModel = 1;
            PanelUtil.showPanel(PanelUtil.panel_game);
            GameObject.Destroy(gameObject);
        }else{
            PanelUtil.showToast("成功通过十个关卡可以解锁");
        }
    }

    //选猜动物主题
    public void gotoAnimal()
    {
        Sound.Instance.PlayEffect("click");
        // Either counter is enough, and LevelAnimal has no part in unlocking.
        if (GameData.Instance.Level >= 20 || GameData.Instance.LevelHead >= 20 )
        {
            GameData.Instance.curModel = 2;
            PanelUtil.showPanel(PanelUtil.panel_game);
            GameObject.Destroy(gameObject);
        }else{
            PanelUtil.showToast("任意主题成功通过二十个关卡可以解锁");
        }
    }
}
