/*
 * Adds two AudioSources to its own object at Awake: a looping one for background music and one for
 * effects. Start applies the saved music volume and starts the bg clip. Effects can overlap, each
 * played at the voice volume read fresh on every call.
 */
using UnityEngine;

public class Sound : MonoSingleton<Sound> {
    AudioSource bgSource;//背景音乐
    AudioSource effectSource;//音效

    protected override void Awake()
    {
        base.Awake();
        bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.loop = true;
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    void Start()
    {
        setBgmVolume(GameData.Instance.MusicVolume);
        PlayBG("bg");
    }

    public void PlayBG(string name)
    {
        bgSource.clip = (AudioClip)Resources.Load("sound/" + name, typeof(AudioClip));
        bgSource.Play();
    }

    public void stopBg()
    {
        bgSource.Stop();
    }

    public void setBgmVolume(float v)
    {
        bgSource.volume = v;
    }

    public void PlayEffect(string name)
    {
        effectSource.PlayOneShot((AudioClip)Resources.Load("sound/" + name, typeof(AudioClip)), GameData.Instance.VoiceVolume);
    }
}
