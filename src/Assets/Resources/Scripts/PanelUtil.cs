/*
 * Static helpers that open panels by prefab name. Each constant names a prefab under
 * Resources/Prefabs, which is instantiated as a child of the GameObject named GameCanvas.
 */
using UnityEngine;

public class PanelUtil {
    public const string panel_home = "HomePanel";
    public const string panel_setting = "SettingPanel";
    public const string panel_theme = "ThemePanel";
    public const string panel_game = "GamePanel";
    public const string panel_result = "ResultPanel";
    public const string panel_level = "LevelPanel";
    public const string panel_ad = "AdPanel";
    public const string panel_toast = "ToastPanel";

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Adds a new instance on each call without removing any panel, so callers destroy their own
    /// panel themselves.
    /// </summary>
    public static void showPanel(string name)
    {
        Transform canvas = GameObject.Find("GameCanvas").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/" + name);
        Object.Instantiate(prefab, canvas);
    }

    /// <summary>
    /// The message is set right after instantiation, before the toast's Start schedules its removal
    /// one second later.
    /// </summary>
    public static void showToast(string msg)
    {
            Transform canvas = GameObject.Find("GameCanvas").transform;
            GameObject prefab = (GameObject)Resources.Load("Prefabs/" + panel_toast);
             GameObject ob = Object.Instantiate(prefab, canvas);
            ob.GetComponent<ToastPanel>().setMessage(msg);   
    }
}
