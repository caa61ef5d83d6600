/*
 * Plays music on one source and effects on a fixed pool of sources on this object, and keeps
 * separate on/off states for music and effects in PlayerPrefs. Awake creates the sources and keeps
 * the object across scene loads. Start, which runs after Awake, reads the stored states and mutes
 * or unmutes the sources. Effects go to the first idle source, and muting only sets each source's
 * mute flag, so clips still play silently.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 音效管理类
/// </summary>
public class SoundManager : Singleton<SoundManager> {

    /// <summary>
    /// Values stored under the keys "SoundSelvilin" and "MusicKey" to mark the on and off states.
    /// </summary>
    public static int SOUND_OPEN = 1;
    public static int SOUND_MUTE = 2;

    /// <summary>
    /// 通道音效列表
    /// </summary>
    public List<AudioSource> audioChannels;

    /// <summary>
    /// 通道个数
    /// </summary>
    public int audioChannelCount = 10;

    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioSource musicChannel;

    /// <summary>
    /// 音效是否打开
    /// true 打开
    /// false 关闭
    /// </summary>
    private bool soundOpen = true;
    public bool SoundOpen {
        get {
            return soundOpen;
        }
    }

    /// <summary>
    /// 音乐是否打开
    /// true 打开
    /// false 关闭
    /// </summary>
    private bool musicOpen = true;
    public bool MusicOpen {
        get {
            return musicOpen;
        }
    }

    private void Start() {
        // Both keys default to on. A stored value other than these two constants leaves the mute
        // flags and the matching open fields as they were.
        if (PlayerPrefs.GetInt("SoundSelvilin", SOUND_OPEN) == SOUND_OPEN)
        {
            ResumeSound();
        }
        else if (PlayerPrefs.GetInt("SoundSelvilin", SOUND_OPEN) == SOUND_MUTE)
        {
            StopSound();
        }

        if (PlayerPrefs.GetInt("MusicKey", SOUND_OPEN) == SOUND_OPEN)
        {
            ResumeMusic();
        }
        else if (PlayerPrefs.GetInt("MusicKey", SOUND_OPEN) == SOUND_MUTE)
        {
            StopMusic();
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
        audioChannels = new List<AudioSource>();

        // audioChannelCount is read here, so a change to it only has effect if made before Awake
        // runs.
        for (int i = 0; i < this.audioChannelCount; i++)
        {
            audioChannels.Add(this.gameObject.AddComponent<AudioSource>());
        }
        musicChannel = this.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="path"></param>
    /// <param name="loop"></param>
    public void PlayMusic(string path, bool loop, float vol = 1f) {
        if (musicChannel == null) {
            return;
        }
        // A clip missing under Resources/Sound makes the cast null, and the source then has
        // nothing to play.
        musicChannel.clip = Resources.Load("Sound/" + path) as AudioClip;
        musicChannel.loop = loop;
        musicChannel.volume = vol;
        musicChannel.Play();
    }

    /// <summary>
    /// 停止播放音乐
    /// </summary>
    public void StopMusic() {
        // Muting instead of stopping keeps the music playing silently, so ResumeMusic brings it
        // back at its current position.
        musicChannel.mute = true;
        musicOpen = false;
        PlayerPrefs.SetInt("MusicKey", SOUND_MUTE);
    }

    /// <summary>
    /// 恢复音乐
    /// </summary>
    public void ResumeMusic()
    {
        musicChannel.mute = false;
        musicOpen = true;
        PlayerPrefs.SetInt("MusicKey", SOUND_OPEN);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="path"></param>
    /// <param name="loop"></param>
    /// <param name="vol"></param>
    public AudioSource PlayAudio(string path, bool loop, float vol = 1f) {

        AudioSource audioSource = FindAudioChannel();
        // With every effect source busy, no sound is played and null is returned.
        if (null == audioSource) {
            Debug.LogError("null == audio source");
            return null;
        }

        audioSource.clip = Resources.Load("Sound/" + path) as AudioClip;
        audioSource.loop = loop;
        audioSource.volume = vol;
        audioSource.Play();
        return audioSource;
    }

    /// <summary>
    /// 寻找空闲的音效通道
    /// </summary>
    /// <returns></returns>
    public AudioSource FindAudioChannel() {
        foreach (AudioSource audioSource in audioChannels) {
            // Looping effects keep playing, so each one holds its source until the caller stops it
            // through the returned AudioSource.
            if (audioSource.isPlaying == false) {
                return audioSource; 
            }
        }
        return null;
    }

    /// <summary>
    /// 停止播放声音
    /// </summary>
    public void StopSound()
    {
        foreach (AudioSource audioSource in audioChannels)
        {
            audioSource.mute = true;
        }
        soundOpen = false;
        PlayerPrefs.SetInt("SoundSelvilin", SOUND_MUTE);
    }

    /// <summary>
    /// 恢复声音
    /// </summary>
    public void ResumeSound()
    {
        foreach (AudioSource audioSource in audioChannels)
        {
            audioSource.mute = false;
        }
        PlayerPrefs.SetInt("SoundSelvilin", SOUND_OPEN);
        soundOpen = true;
    }

    /// <summary>
    /// 改变音效
    /// </summary>
    public void ChangePitch()
    {
        foreach (AudioSource audioSource in audioChannels)
        {
            // Only sources that are playing now are slowed to 0.7. A source that finishes keeps
            // that pitch when it is reused, until ResumePitch resets every source to 1.
            if (audioSource.isPlaying == true)
            {
                audioSource.pitch = 0.7f;
            }
        }
    }

    /// <summary>
    /// 恢复音效
    /// </summary>
    public void ResumePitch()
    {
        foreach (AudioSource audioSource in audioChannels)
        {
            audioSource.pitch = 1f;
        }
    }

    /// <summary>
    /// 清空音频片段
    /// </summary>
    public void ClearAllAudioClip() {
        // Only effect sources are cleared; the music source keeps its clip.
        foreach (AudioSource audioSource in audioChannels) {
            audioSource.clip = null;
        }
    }
}
