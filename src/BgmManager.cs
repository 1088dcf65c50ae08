using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BGM管理クラス
/// </summary>
public class BgmManager : MonoBehaviour
{
    /// <summary>
    /// BGMの種類
    /// </summary>
    public enum BGM
    {
        NONE = -1,

        /// <summary>
        /// タイトルBGM
        /// </summary>
        TITLE,

        /// <summary>
        /// ゲームBGM
        /// </summary>
        GAME,

        /// <summary>
        /// リザルトBGM
        /// </summary>
        RESULT,
    };

    /// <summary>
    /// 再生
    /// </summary>
    private static AudioSource mAudioSource;

    /// <summary>
    /// 音量
    /// </summary>
    private static float mVolume;

    /// <summary>
    /// BGMリスト
    /// </summary>
    private List<AudioClip> mListBgmAudioClip;

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake()
	{
        mListBgmAudioClip = new List<AudioClip>();
        mListBgmAudioClip.Add(Resources.Load("Sounds/Bgm/BgmTitle", typeof(AudioClip)) as AudioClip);   // BGM_TITLE
        mListBgmAudioClip.Add(Resources.Load("Sounds/Bgm/BgmGame", typeof(AudioClip)) as AudioClip);    // BGM_GAME
        mListBgmAudioClip.Add(Resources.Load("Sounds/Bgm/BgmResult", typeof(AudioClip)) as AudioClip);  // BGM_RESULT

        // AudioSource初期化
        mAudioSource = gameObject.AddComponent<AudioSource>();
        mAudioSource.clip = null;

        // シーン切り替わっても破棄しない
        DontDestroyOnLoad(this);
	}

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        mVolume = GameData.BgmVolume;
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
	{
	
	}

    /// <summary>
    /// BGM再生
    /// </summary>
    public void Play(BGM bgm, bool isLoop = true)
    {
        if (mAudioSource != null)
        {
            if (bgm != BGM.NONE)
            {
                mAudioSource.clip = mListBgmAudioClip[(int)bgm];
                mAudioSource.loop = isLoop;
                mAudioSource.Play();
            }
        }
    }

    /// <summary>
    /// BGM再生
    /// </summary>
    public void Play(AudioClip clip, bool isLoop = true)
    {
        if (mAudioSource != null)
        {
            if (clip != null)
            {
                mAudioSource.clip = clip;
                mAudioSource.loop = isLoop;
                mAudioSource.Play();
            }
        }
    }

    /// <summary>
    /// BGM停止
    /// </summary>
    public void Stop()
    {
        if (mAudioSource != null)
        {
            mAudioSource.Stop();
        }
    }

    /// <summary>
    /// BGM音量の設定
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume(float volume)
    {
        GameData.BgmVolume = volume;
        mVolume = volume;

        if (mAudioSource != null)
        {
            mAudioSource.volume = mVolume;
        }
    }
}
