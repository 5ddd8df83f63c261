/*
 * Holds the current theme, the level of each theme, the expected answer and the coins won for this
 * level, which live only as long as this object. Coins, unlocked levels and both volumes go
 * straight to PlayerPrefs on every get and set. Awake copies the saved levels into the cur fields
 * so play resumes from saved progress; this class never writes the cur fields back. The ad methods
 * pass straight through to the static Ads class.
 */
using UnityEngine;

public class GameData : MonoSingleton<GameData> {
    public int curModel = 0;//0 成语，1 名人，2 动物
    public int curLevel;
    public int curHeadLevel;
    public int curAnimalLevel;
    public string curAnswer;
    public int curCoin = 0;//这一关赢得的金币
    public int enterLevelCount = 0;

    public int Coin
    {
        // Before anything is saved, coins and all three levels read as 0 and both volumes as 1.
        get { return PlayerPrefs.GetInt("Coin", 0); }
        set { PlayerPrefs.SetInt("Coin", value); }
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 0); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int LevelHead
    {
        get { return PlayerPrefs.GetInt("LevelHead", 0); }
        set { PlayerPrefs.SetInt("LevelHead", value); }
    }

    public int LevelAnimal
    {
        get { return PlayerPrefs.GetInt("LevelAnimal", 0); }
        set { PlayerPrefs.SetInt("LevelAnimal", value); }
    }

    public float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1); }
        set { PlayerPrefs.SetFloat("MusicVolume", value); }
    }

    public float VoiceVolume
    {
        get { return PlayerPrefs.GetFloat("VoiceVolume", 1); }
        set { PlayerPrefs.SetFloat("VoiceVolume", value); }
    }

    protected override void Awake()
    {
        base.Awake();
        //从保存的进度开始
        curLevel = Level;
        curHeadLevel = LevelHead;
        curAnimalLevel = LevelAnimal;
    }

    public bool getAdOpen()
    {
        return Ads.open;
    }

    public bool getAdCache()
    {
        return Ads.loaded;
    }

    public void showInterstitial(string id)
    {
        Ads.showInterstitial(id);
    }
}
