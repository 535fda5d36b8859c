/*
 * Creates on first use one object, kept across scenes, with two AudioSources. One loops the
 * background music that PlayBgm swaps in; the other replays the fixed click sound.
 */
using UnityEngine;

/// <summary>
/// 声音管理：背景音乐和按键音，第一次使用时创建，切换场景时保留
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("SoundManager");
                _instance = go.AddComponent<SoundManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    private AudioSource _bgmSource;
    private AudioSource _clickSource;

    private void Awake()
    {
        // Awake runs inside AddComponent in the Instance getter, so both sources exist before
        // Instance returns.
        _bgmSource = gameObject.AddComponent<AudioSource>();
        _bgmSource.loop = true;
        _clickSource = gameObject.AddComponent<AudioSource>();
        _clickSource.clip = ALNOZO.LoadResource<AudioClip>(ResPath.ClickSound);
    }

    public void ClickSound()
    {
        _clickSource.Play();
    }

    /// <summary>
    /// 循环播放名字为name的背景音乐
    /// </summary>
    public void PlayBgm(string name, float volume)
    {
        // Setting the clip and calling Play restarts the music from its start, even when the same
        // music is already playing.
        _bgmSource.clip = ALNOZO.LoadResource<AudioClip>(name);
        _bgmSource.volume = volume;
        _bgmSource.Play();
    }
}
