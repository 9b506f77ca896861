using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and the effects, with clips from the sounds bundle; silent while the
/// saved sound switch is off.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource m_BGMSource;
    public AudioSource m_EffectSource;

    private Dictionary<SoundName, AudioClip> m_Clips = new Dictionary<SoundName, AudioClip>();

    void Awake()
    {
        Instance = this;
        m_BGMSource = gameObject.AddComponent<AudioSource>();
        m_BGMSource.loop = true;
        m_EffectSource = gameObject.AddComponent<AudioSource>();
        m_EffectSource.loop = false;
    }

    AudioClip GetClip(SoundName soundName)
    {
        AudioClip tClip;
        if (!m_Clips.TryGetValue(soundName, out tClip) || tClip == null)
        {
            tClip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, soundName.ToString());
            m_Clips[soundName] = tClip;
        }
        return tClip;
    }

    public void PlayEffect(SoundName soundName)
    {
        if (!GameDataManager.IsOpenSound)
        {
            return;
        }
        m_EffectSource.PlayOneShot(GetClip(soundName));
    }

    public void StopEffect()
    {
        m_EffectSource.Stop();
    }

    /// <summary>
    /// Sets the background music; it plays only while the sound is on.
    /// </summary>
    public void PlayBGM(SoundName soundName)
    {
        m_BGMSource.clip = GetClip(soundName);
        PlayBGM();
    }

    /// <summary>
    /// Plays the background music set last (the bgm clip if none was set), when the sound is on.
    /// </summary>
    public void PlayBGM()
    {
        if (!GameDataManager.IsOpenSound)
        {
            return;
        }
        if (m_BGMSource.clip == null)
        {
            m_BGMSource.clip = GetClip(SoundName.bgm);
        }
        if (!m_BGMSource.isPlaying)
        {
            m_BGMSource.Play();
        }
    }

    public void PauseBGM()
    {
        m_BGMSource.Pause();
    }
}
