using UnityEngine;

/// <summary>
/// サウンド管理(シーンをまたいで保持)
/// </summary>
public class SoundManagerSingleton : MonoBehaviour
{
    private static SoundManagerSingleton mInstance;

    private BgmManager mBgmManager;
    private SeManager mSeManager;
    private AudioSource mSeAudioSource;

    public static SoundManagerSingleton Instance
    {
        get
        {
            if (null == mInstance)
            {
                GameObject obj = new GameObject("SoundManagerSingleton");
                DontDestroyOnLoad(obj);
                mInstance = obj.AddComponent<SoundManagerSingleton>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        mBgmManager = gameObject.AddComponent<BgmManager>();
        mSeManager = gameObject.AddComponent<SeManager>();
        mSeAudioSource = gameObject.AddComponent<AudioSource>();
        mSeAudioSource.volume = GameData.SeVolume;
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    public void PlayBgm(BgmManager.BGM bgm)
    {
        mBgmManager.Play(bgm);
    }

    /// <summary>
    /// BGM音量の設定(保存)
    /// </summary>
    public void SetBgmVolume(float volume)
    {
        mBgmManager.SetVolume(volume);
        GameData.SaveBgmVolume();
    }

    /// <summary>
    /// SE音量の設定(保存)
    /// </summary>
    public void SetSeVolume(float volume)
    {
        GameData.SeVolume = volume;
        mSeAudioSource.volume = volume;
        GameData.SaveSeVolume();
    }

    /// <summary>
    /// SE再生
    /// </summary>
    public void PlaySe(AudioClip clip)
    {
        mSeAudioSource.PlayOneShot(clip);
    }

    /// <summary>
    /// SE再生
    /// </summary>
    public void PlaySe(SeManager.SE se)
    {
        PlaySe(mSeManager.GetClip(se));
    }
}
