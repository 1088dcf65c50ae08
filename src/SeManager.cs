using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SE管理クラス
/// </summary>
public class SeManager : MonoBehaviour
{
    /// <summary>
    /// SEの種類
    /// </summary>
    public enum SE
    {
        /// <summary>
        /// 弾切れ
        /// </summary>
        AIM_01,
    };

    /// <summary>
    /// SEリスト
    /// </summary>
    private List<AudioClip> mListSeAudioClip;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        mListSeAudioClip = new List<AudioClip>();
        mListSeAudioClip.Add(Resources.Load("Sounds/Se/SeAim01", typeof(AudioClip)) as AudioClip);  // SE_AIM_01
    }

    public AudioClip GetClip(SE se)
    {
        return mListSeAudioClip[(int)se];
    }
}
