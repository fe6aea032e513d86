/*
 * Plays a clip on the music source or the sound source, chosen by type. Each call replaces that
 * source's clip and loop setting and restarts it, so a new sound cuts off whatever that source was
 * playing.
 */
using System.Collections.Generic;
using UnityEngine;

public enum MusicType
{
    Music,
    Sound
}

/// <summary>
/// 音乐管理: background music and sounds on their own sources.
/// </summary>
public class MusicMgr : MonoBehaviour
{
    public static MusicMgr instance;

    // 战斗音效
    public List<AudioClip> audioClipsFight;
    public AudioSource soundSource;
    public AudioSource musicSource;

    void Awake()
    {
        instance = this;
    }

    public void SetPlayMusic(AudioClip clip, MusicType type, bool loop)
    {
        AudioSource source = type == MusicType.Music ? musicSource : soundSource;
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }
}
