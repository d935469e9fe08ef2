using System;
using System.Collections;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// Plays the game's music and effects through the two sources of SoundRepo. It lives under the
/// persistent DoNotDestroy object, so its topics stay for the whole game. Clips are found in the
/// repo's clip lists by name: a clip named as the AudioClipName member.
/// </summary>
public class SoundManager : ManagerBaseClass
{
    [SerializeField] private SoundRepo repo;

    /// <summary>
    /// Seconds of the music fade in.
    /// </summary>
    [SerializeField] private float fadeInTime = 1f;

    /// <summary>
    /// Seconds of the music fade out; callers wait FADE_OUT_SWITCH_SCENE plus a little before a scene switch.
    /// </summary>
    [SerializeField] private float fadeOutTime = 0.8f;

    /// <summary>
    /// The music volume that fades reach, taken from the music source at start.
    /// </summary>
    private float musicVolume;

    /// <summary>
    /// The running music change (fade or intro-and-loop); a new request stops it first.
    /// </summary>
    private Coroutine musicCoroutine;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        musicVolume = repo.music.source.volume;
    }

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<AudioClipName>(SoundManagerTopics.PlayEffect);
        EventManager.AddEvent(SoundManagerTopics.Mute);
        EventManager.AddEvent(SoundManagerTopics.Unmute);
        EventManager.AddEvent<Coroutine, AudioClipName>(SoundManagerTopics.FadeInMusicRequest, TopicType.Function);
        EventManager.AddEvent<Coroutine>(SoundManagerTopics.FadeOutMusicRequest, TopicType.Function);
        EventManager.AddEvent<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest, TopicType.Function);
        EventManager.AddEvent<AudioSource>(SoundManagerTopics.GetMusicSourceRequest, TopicType.Function);
        EventManager.AddEvent<AudioSource>(SoundManagerTopics.GetEffectSourceRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // Effects overlap: each one is played once over whatever the effect source is playing.
        EventManager.AddListener<AudioClipName>(SoundManagerTopics.PlayEffect, (_clipName) =>
        {
            AudioClip clip = FindClip(repo.effect, _clipName);
            if (clip != null)
            {
                repo.effect.source.PlayOneShot(clip);
            }
        });

        EventManager.AddListener(SoundManagerTopics.Mute, () => SetMute(true));
        EventManager.AddListener(SoundManagerTopics.Unmute, () => SetMute(false));

        EventManager.AddListener<Coroutine, AudioClipName>(SoundManagerTopics.FadeInMusicRequest, (_clipName) => StartMusic(FadeInMusicCO(_clipName)));
        EventManager.AddListener<Coroutine>(SoundManagerTopics.FadeOutMusicRequest, () => StartMusic(FadeOutMusicCO()));
        EventManager.AddListener<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest, (_intro, _loop) => StartMusic(PlayIntroAndLoopCO(_intro, _loop)));

        EventManager.AddListener<AudioSource>(SoundManagerTopics.GetMusicSourceRequest, () => repo.music.source);
        EventManager.AddListener<AudioSource>(SoundManagerTopics.GetEffectSourceRequest, () => repo.effect.source);
    }

    #endregion

    /// <summary>
    /// The clip of the list whose name is the enum member's name, or null with an error.
    /// </summary>
    private AudioClip FindClip(SoundRepo.SoundClass _sound, AudioClipName _clipName)
    {
        AudioClip clip = Array.Find(_sound.clips, _clip => _clip != null && _clip.name == _clipName.ToString());
        if (clip == null)
        {
            Debug.LogError("SoundManager: no clip named " + _clipName + "\n");
        }
        return clip;
    }

    private void SetMute(bool _mute)
    {
        repo.music.source.mute = _mute;
        repo.effect.source.mute = _mute;
    }

    /// <summary>
    /// Stops the music change in progress and starts the new one.
    /// </summary>
    private Coroutine StartMusic(IEnumerator _routine)
    {
        if (musicCoroutine != null)
        {
            StopCoroutine(musicCoroutine);
        }
        musicCoroutine = StartCoroutine(_routine);
        return musicCoroutine;
    }

    /// <summary>
    /// Starts the clip looping from silence and raises the volume to the music volume.
    /// </summary>
    private IEnumerator FadeInMusicCO(AudioClipName _clipName)
    {
        AudioSource source = repo.music.source;
        source.clip = FindClip(repo.music, _clipName);
        source.loop = true;
        source.volume = 0f;
        source.Play();
        yield return FadeVolumeCO(source, musicVolume, fadeInTime);
    }

    /// <summary>
    /// Lowers the music to silence and stops it.
    /// </summary>
    private IEnumerator FadeOutMusicCO()
    {
        AudioSource source = repo.music.source;
        yield return FadeVolumeCO(source, 0f, fadeOutTime);
        source.Stop();
    }

    /// <summary>
    /// Plays the intro once at the music volume, then the loop clip looping.
    /// </summary>
    private IEnumerator PlayIntroAndLoopCO(AudioClipName _intro, AudioClipName _loop)
    {
        AudioSource source = repo.music.source;
        source.clip = FindClip(repo.music, _intro);
        source.loop = false;
        source.volume = musicVolume;
        source.Play();
        if (source.clip != null)
        {
            yield return new WaitForSecondsRealtime(source.clip.length);
        }

        source.clip = FindClip(repo.music, _loop);
        source.loop = true;
        source.Play();
    }

    /// <summary>
    /// Moves the source's volume to the target over the time, in real time.
    /// </summary>
    private IEnumerator FadeVolumeCO(AudioSource _source, float _target, float _time)
    {
        float from = _source.volume;
        for (float elapsed = 0f; elapsed < _time; elapsed += Time.unscaledDeltaTime)
        {
            _source.volume = Mathf.Lerp(from, _target, elapsed / _time);
            yield return null;
        }
        _source.volume = _target;
    }
}
