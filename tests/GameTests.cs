using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Without this, coins and unlocked levels saved by an earlier test would carry into this
        // one.
        File.Delete("PlayerPrefs.txt");
        Ads.open = true;
        Ads.loaded = true;
        // Redirecting before start puts every sound and ad this test prints into output, which
        // interstitials() and the sound asserts search.
        Console.SetOut(output);
        Player.start();
    }

    static void run(params string[] lines)
    {
        foreach (string line in lines) { Player.run(line); }
    }

    /// <summary>
    /// The first name is found among all active objects, each later name as a direct child of the
    /// previous one; the stub Transform.Find creates a missing child instead of failing.
    /// </summary>
    static Transform find(string path)
    {
        string[] names = path.Split('/');
        Transform t = GameObject.Find(names[0]).transform;
        foreach (string name in names.Skip(1)) { t = t.Find(name); }
        return t;
    }

    static string text(string path) { return find(path).GetComponent<Text>().text; }

    /// <summary>
    /// Reads activeSelf only, so an object under a hidden parent still counts as shown.
    /// </summary>
    static bool shown(string path) { return find(path).gameObject.activeSelf; }

    static string face() { return GameObject.Find("NPC").GetComponent<Image>().sprite.name; }

    /// <summary>
    /// Index i of the result is the label of key i, so an index found in it maps straight to a key
    /// name.
    /// </summary>
    static string[] keyboard() { return Enumerable.Range(0, 24).Select(i => text("key" + i + "/Text")).ToArray(); }

    static void answer(string word)
    {
        foreach (char c in word)
        {
            // Takes the lowest-numbered active key showing this character; GameObject.Find skips a
            // hidden key, and First throws if no active key shows it.
            string key = Enumerable.Range(0, 24).Select(i => "key" + i).First(k => GameObject.Find(k) != null && text(k + "/Text") == c.ToString());
            run("keyClick " + key);
        }
    }

    /// <summary>
    /// Counts interstitials shown with id 2: splitting on the marker gives one more piece than it
    /// has matches, so two ads give three pieces and a count of 2.
    /// </summary>
    int interstitials() { return output.ToString().Split("[interstitial ad 2]").Length - 1; }

    [Fact]
    public void splashLoadsTheGameAfterThreeSecondsWithMusic()
    {
        // Reloading the splash restarts its timer here; the checks at 2.5 s and 3.5 s bracket the
        // three-second switch to the game scene.
        Player.loadScene(0);
        run("wait 2.5");
        Assert.Null(GameObject.Find("GameCanvas"));
        run("wait 1");
        Assert.NotNull(GameObject.Find("HomePanel(Clone)"));
        AudioSource bg = Sound.Instance.GetComponent<AudioSource>();
        Assert.True(bg.isPlaying && bg.loop);
        Assert.Equal("bg", bg.clip.name);
    }

    [Fact]
    public void settingsSetMusicAndEffectVolume()
    {
        // A slide only sets the slider's value; the onMusicChange or onVoiceChange tap after it
        // applies the value, because the stub Slider raises no change event.
        run("gotoSetting", "slide SliderMusic 0.5", "onMusicChange", "slide SliderAudio 0.2", "onVoiceChange");
        Assert.Equal("50%", text("SettingPanel(Clone)/bg/music"));
        Assert.Equal("20%", text("SettingPanel(Clone)/bg/audio"));
        // GetComponent returns the first AudioSource on the Sound object, which is the music
        // source because Awake adds it first.
        Assert.Equal(0.5f, Sound.Instance.GetComponent<AudioSource>().volume);
        run("back");
        Assert.Null(GameObject.Find("SettingPanel(Clone)"));
        // The effect source keeps volume 1, so the click plays at 1 × 0.2 = 0.2.
        Assert.Contains("♪ click at 0.2", output.ToString());
    }

    [Fact]
    public void lockedThemesToastForOneSecond()
    {
        run("startGame", "gotoHead");
        Assert.Equal("成功通过十个关卡可以解锁", text("ToastPanel(Clone)/bg/Text"));
        // One check falls just before one second and the next just after it, so the toast expires
        // at about one second.
        run("wait 0.7");
        Assert.NotNull(GameObject.Find("ToastPanel(Clone)"));
        run("wait 0.3");
        Assert.Null(GameObject.Find("ToastPanel(Clone)"));
        run("gotoAnimal");
        Assert.Equal("任意主题成功通过二十个关卡可以解锁", text("ToastPanel(Clone)/bg/Text"));
        // A locked theme opens no game panel, so a single back from the theme screen reaches home.
        Assert.Null(GameObject.Find("GamePanel(Clone)"));
        run("back");
        Assert.NotNull(GameObject.Find("HomePanel(Clone)"));
    }

    [Fact]
    public void rightIdiomWinsCoinsAndShowsItsResult()
    {
        run("startGame", "gotoChengyu");
        // Level index 0 is titled 1.
        Assert.Equal("1", text("GamePanel(Clone)/title"));
        Assert.Equal("画蛇添足", find("GamePanel(Clone)/bg/paint").GetComponent<Image>().sprite.name);
        Assert.All("画蛇添足", c => Assert.Contains(c.ToString(), keyboard()));
        answer("画蛇添足");
        Assert.True(shown("GamePanel(Clone)/success"));
        Assert.Equal("right", face());
        // A first win of level 0 pays 3 coins and saves Level as 1, the next level to play.
        Assert.Equal(3, GameData.Instance.Coin);
        Assert.Equal(1, GameData.Instance.Level);
        run("wait 2");
        Assert.Equal("画蛇添足", text("ResultPanel(Clone)/bg/title"));
        Assert.Equal("huà shé tiān zú", text("ResultPanel(Clone)/bg/yin"));
        Assert.Equal("《战国策·齐策二》", text("ResultPanel(Clone)/bg/source"));
        Assert.Equal("X3", text("ResultPanel(Clone)/coin"));
        Assert.True(shown("ResultPanel(Clone)/triple"));
        run("next");
        Assert.Equal("2", text("GamePanel(Clone)/title"));
        // By this point exactly one interstitial has been printed.
        Assert.Equal(1, interstitials());
    }

    [Fact]
    public void wrongAnswerFailsAndATappedCellGivesItsKeyBack()
    {
        run("startGame", "gotoChengyu");
        // The wrong order fills all four cells and shows fail. answerClick1 empties answer0, so
        // the tap numbers start at 1 and the cell names at 0. Clearing the first two cells hides
        // fail, and typing 画蛇 then completes the right answer.
        answer("蛇画添足");
        Assert.True(shown("GamePanel(Clone)/fail"));
        Assert.Equal("wrong", face());
        run("answerClick1");
        Assert.Equal(string.Empty, text("GamePanel(Clone)/answer0/Text"));
        Assert.False(shown("GamePanel(Clone)/fail"));
        run("answerClick2");
        answer("画蛇");
        Assert.True(shown("GamePanel(Clone)/success"));
    }

    [Fact]
    public void hintCostsThirtyCoinsElseOffersAnAdOrToasts()
    {
        // 30 coins buy one hint, which puts 画 in answer0 and leaves 0 coins. The next prompt, with
        // too few coins, opens the ad panel while ads are on; once they are off it only shows a
        // toast.
        GameData.Instance.Coin = 30;
        run("startGame", "gotoChengyu", "prompt");
        Assert.Equal("画", text("GamePanel(Clone)/answer0/Text"));
        Assert.Equal("0", text("CoinLayer(Clone)/num"));
        run("prompt");
        Assert.NotNull(GameObject.Find("AdPanel(Clone)"));
        run("close");
        Ads.open = false;
        run("prompt");
        Assert.Null(GameObject.Find("AdPanel(Clone)"));
        Assert.Equal("金币不足", text("ToastPanel(Clone)/bg/Text"));
    }

    [Fact]
    public void tripleCoinsNeedsAnAd()
    {
        run("startGame", "gotoChengyu");
        answer("画蛇添足");
        run("wait 2");
        Ads.loaded = false;
        // With no ad loaded, the triple tap only shows a toast and coins stay at 3.
        run("tripleCoin");
        Assert.Equal("广告加载失败", text("ToastPanel(Clone)/bg/Text"));
        Ads.loaded = true;
        run("wait 1", "tripleCoin");
        // The 3 coins already won plus 9 extra makes 12, three times the level's reward, and the
        // triple button is then disabled.
        Assert.Equal(12, GameData.Instance.Coin);
        Assert.Equal("额外获得9金币", text("ToastPanel(Clone)/bg/Text"));
        Assert.False(find("ResultPanel(Clone)/triple").GetComponent<Button>().interactable);
        run("back");
        Assert.NotNull(GameObject.Find("LevelPanel(Clone)"));
        Assert.Equal(2, interstitials());
    }

    [Fact]
    public void coinBarAdPanelGivesTenCoinsWithAnAd()
    {
        run("startGame");
        Assert.True(shown("CoinLayer(Clone)/add"));
        // addCoin opens the ad panel, and sure, with an ad loaded, grants 10 coins, updates the
        // coin bar label and closes the panel.
        run("addCoin", "sure");
        Assert.Equal(10, GameData.Instance.Coin);
        Assert.Equal("10", text("CoinLayer(Clone)/num"));
        Assert.Null(GameObject.Find("AdPanel(Clone)"));
        Ads.loaded = false;
        run("addCoin", "sure");
        Assert.Equal("广告加载失败", text("ToastPanel(Clone)/bg/Text"));
        Assert.Equal(10, GameData.Instance.Coin);
        Ads.open = false;
        // With ads off, the coin bar reopened by startGame hides its add button.
        run("back", "startGame");
        Assert.False(shown("CoinLayer(Clone)/add"));
    }

    [Fact]
    public void famousPeopleAndAnimalLevelsUnlockAndShowTheirResults()
    {
        // Saving Level as 10 unlocks the famous-people theme; LevelHead 20 later unlocks animals.
        GameData.Instance.Level = 10;
        run("startGame", "gotoHead");
        Assert.Equal("《论语》记录了他和弟子的言行", text("GamePanel(Clone)/bg/title"));
        // Famous-people levels show a text clue in title and hide the picture.
        Assert.False(shown("GamePanel(Clone)/bg/paint"));
        // Picks a key whose label is not in 孔子. It is tapped while 子孔 fills both cells, so there
        // is no empty cell and the key must stay shown. The two clears that follow let 孔子 be
        // typed.
        string other = "key" + Array.FindIndex(keyboard(), k => !"孔子".Contains(k));
        answer("子孔");
        run("keyClick " + other);
        Assert.True(shown("GamePanel(Clone)/keyboard/" + other));
        run("answerClick1", "answerClick2");
        answer("孔子");
        run("wait 2");
        Assert.Equal("孔子", text("ResultPanel(Clone)/bg/title"));
        Assert.Equal("春秋末期的思想家和教育家，儒家学派的创始人。", text("ResultPanel(Clone)/bg/single"));
        GameData.Instance.LevelHead = 20;
        run("back", "back", "gotoAnimal");
        Assert.Equal("panda", find("GamePanel(Clone)/bg/paint").GetComponent<Image>().sprite.name);
        answer("大熊猫");
        run("wait 2");
        Assert.Equal("dà xióng māo", text("ResultPanel(Clone)/bg/yin"));
        Assert.Equal("中国特有的珍稀动物，最爱吃竹子。", text("ResultPanel(Clone)/bg/single"));
    }

    [Fact]
    public void npcThinksAfterThreeSecondsWithoutATap()
    {
        // With no tap for three seconds the NPC switches to thinking: still idle after the first
        // 2.5 s wait plus the frames each run adds, thinking after 0.5 s more, and one key tap
        // resets it to idle.
        run("startGame", "gotoChengyu", "wait 2.5");
        Assert.Equal("idle", face());
        run("wait 0.5");
        Assert.Equal("thinking", face());
        answer("画");
        Assert.Equal("idle", face());
    }

    [Fact]
    public void levelPanelShowsAnInterstitialEveryFourthVisit()
    {
        run("startGame", "gotoChengyu");
        for (int visit = 1; visit <= 4; visit++)
        {
            // Only after the fourth back from a game has an interstitial been printed, so the ad
            // comes on every fourth visit to the level panel.
            run("back");
            Assert.Equal(visit == 4 ? 1 : 0, interstitials());
            run("back", visit < 4 ? "gotoChengyu" : "startGame");
        }
        Assert.NotNull(GameObject.Find("ThemePanel(Clone)"));
    }

    [Fact]
    public void progressAndVolumesLastToTheNextRun()
    {
        run("gotoSetting", "slide SliderMusic 0.3", "onMusicChange", "back", "startGame", "gotoChengyu");
        answer("画蛇添足");
        // start rebuilds both scenes as a fresh launch would, but PlayerPrefs.txt is kept. Coins,
        // music volume and the saved level therefore survive, and play resumes at title 2.
        Player.start();
        Assert.Equal(3, GameData.Instance.Coin);
        Assert.Equal(0.3f, Sound.Instance.GetComponent<AudioSource>().volume);
        run("startGame", "gotoChengyu");
        Assert.Equal("2", text("GamePanel(Clone)/title"));
    }

    [Fact]
    public void replayedLevelWinsNoCoinsAndTheLastLevelStaysLast()
    {
        run("startGame", "gotoChengyu");
        answer("画蛇添足");
        run("wait 2", "next");
        // With Level saved as 20, level index 1 is a replay. Winning it leaves coins at 3 and
        // hides the coin and triple views.
        GameData.Instance.Level = 20;
        answer("守株待兔");
        run("wait 2");
        Assert.Equal(3, GameData.Instance.Coin);
        Assert.False(shown("ResultPanel(Clone)/coin"));
        Assert.False(shown("ResultPanel(Clone)/triple"));
        // Pointing curLevel at index 20 makes next open it. After that win, next stays on index 20
        // (title 21) and Level is not raised past 20.
        GameData.Instance.curLevel = 20;
        run("next");
        answer("愚公移山");
        run("wait 2", "next");
        Assert.Equal(20, GameData.Instance.Level);
        Assert.Equal("21", text("GamePanel(Clone)/title"));
    }

    [Fact]
    public void everyLevelFillsItsKeyboardWithItsAnswer()
    {
        for (int model = 0; model < 3; model++)
        {
            // Walks every row of all three tables and opens the game panel directly for each.
            // Every level must have 24 non-empty keys that cover its answer, and a clue: title
            // text for model 1, a picture for the others.
            string[][] rows = new[] { Data.Instance.Array, Data.Instance.HeadArray, Data.Instance.AnimalArray }[model];
            for (int level = 0; level < rows.Length; level++)
            {
                GameData.Instance.curModel = model;
                // All three level fields are set, so whichever one the panel reads for this model
                // points at the row.
                GameData.Instance.curLevel = GameData.Instance.curHeadLevel = GameData.Instance.curAnimalLevel = level;
                PanelUtil.showPanel(PanelUtil.panel_game);
                // One frame runs Start on the new panel's scripts before the checks read it.
                Time.step(0.1f);
                string[] keys = keyboard();
                Assert.All(keys, k => Assert.False(string.IsNullOrEmpty(k)));
                Assert.All(GameData.Instance.curAnswer, c => Assert.Contains(c.ToString(), keys));
                Assert.True(model == 1 ? text("GamePanel(Clone)/bg/title").Length > 0 : find("GamePanel(Clone)/bg/paint").GetComponent<Image>().sprite != null);
                // Destroy removes the panel at once in the stub, so the next Find gets the next
                // panel rather than this one.
                GameObject.Destroy(GameObject.Find("GamePanel(Clone)"));
            }
        }
    }
}
