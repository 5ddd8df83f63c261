/*
 * Settings panel with sliders bound to GameData.MusicVolume and VoiceVolume. initUI caches the
 * sliders and percentage labels and loads the stored values; the change handlers write slider
 * values back. Music changes also go to Sound at once, while voice changes are only stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    /// <summary>
    /// Assigned in initUI; the handlers check them for null because they may be called before all
    /// four are set.
    /// </summary>
    Slider musicSlider;
    Slider audioSlider;
    Text musicVolume;
    Text audioVolume;

    // Use this for initialization
    void Start()
    {
        initData();
        initUI();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void initData()
    {
    }

    public void initUI()
    {
        musicSlider = transform.Find("bg").Find("SliderMusic").GetComponent<Slider>();
        musicSlider.value = GameData.Instance.MusicVolume;
        audioSlider = transform.Find("bg").Find("SliderAudio").GetComponent<Slider>();
        audioSlider.value = GameData.Instance.VoiceVolume;
        musicVolume = transform.Find("bg").Find("music").GetComponent<Text>();
        audioVolume = transform.Find("bg").Find("audio").GetComponent<Text>();
        // Labels show whole percents, truncated: 0.756 shows 75%.
        musicVolume.text = ((int)(GameData.Instance.MusicVolume * 100)).ToString() + "%";
        audioVolume.text = ((int)(GameData.Instance.VoiceVolume * 100)).ToString() +"%";
    }

    public void back()
    {
        Sound.Instance.PlayEffect("click");
        GameObject.Destroy(gameObject);
    }

    public void onMusicChange()
    {
        if (musicSlider != null && musicVolume != null)
        {
            musicVolume.text = ((int)(musicSlider.value * 100)).ToString() + "%";
            GameData.Instance.MusicVolume = musicSlider.value;
            Sound.Instance.setBgmVolume(GameData.Instance.MusicVolume);
        }
    }

    public void onVoiceChange()
    {
        if (audioSlider != null && audioVolume != null)
        {
            audioVolume.text = ((int)(audioSlider.value * 100)).ToString() + "%";
            GameData.Instance.VoiceVolume = audioSlider.value;
        }
    }
}
