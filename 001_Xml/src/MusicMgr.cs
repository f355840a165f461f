/*
 * Plays the background music and the sounds. audioClipsUI and audioClipsFight are indexed by
 * MusicClipUI and MusicClipFight; audioSource[0] plays the looping BGM and audioSource[1] the
 * sounds. The two switches are kept with LPlayerUtils and survive a restart.
 */
using UnityEngine;

public class MusicMgr : MonoBehaviour
{
    public static MusicMgr instance;

    /// <summary>
    /// 音效编号，值为audioClipsFight中的下标
    /// </summary>
    public enum ClipEffect
    {
        Hurt = (int)MusicClipFight.SoundPlayerHurt
    }

    public AudioClip[] audioClipsUI;
    public AudioClip[] audioClipsFight;
    /// <summary>
    /// [0]背景音乐，[1]音效
    /// </summary>
    public AudioSource[] audioSource;

    public bool isBGMOpen = true;
    public bool isSoundOpen = true;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        isBGMOpen = LPlayerUtils.GetInt("isBGMOpen", 1) == 1;
        isSoundOpen = LPlayerUtils.GetInt("isSoundOpen", 1) == 1;
    }

    /// <summary>
    /// 播放背景音乐或音效
    /// </summary>
    public void SetPlayMusic(AudioClip clip, MusicType type, bool isLoop = false)
    {
        if (type == MusicType.BGM)
        {
            audioSource[0].clip = clip;
            audioSource[0].loop = true;
            if (isBGMOpen)
            {
                audioSource[0].Play();
            }
        }
        else if (isSoundOpen)
        {
            if (isLoop)
            {
                audioSource[1].clip = clip;
                audioSource[1].loop = true;
                audioSource[1].Play();
            }
            else
            {
                audioSource[1].PlayOneShot(clip);
            }
        }
    }

    /// <summary>
    /// 开关背景音乐或音效
    /// </summary>
    public void SetSwitch(MusicType type, bool isOpen)
    {
        if (type == MusicType.BGM)
        {
            isBGMOpen = isOpen;
            LPlayerUtils.Save("isBGMOpen", isOpen ? 1 : 0);
            if (isOpen)
            {
                audioSource[0].Play();
            }
            else
            {
                audioSource[0].Stop();
            }
        }
        else
        {
            isSoundOpen = isOpen;
            LPlayerUtils.Save("isSoundOpen", isOpen ? 1 : 0);
            if (!isOpen)
            {
                audioSource[1].Stop();
            }
        }
    }
}
