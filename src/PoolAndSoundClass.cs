using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One EffectsRepo pool of effect objects together with the sound that plays with them.
/// </summary>
public class PoolAndSoundClass
{
    /// <summary>
    /// The pool list itself, shared with EffectsRepo, so objects it grows by show up here too.
    /// </summary>
    public List<GameObject> pool;
    /// <summary>
    /// The clip played with an effect from this pool.
    /// </summary>
    public AudioClipName audioClip;

    /// <summary>
    /// Pairs a pool with its clip.
    /// </summary>
    public PoolAndSoundClass(List<GameObject> _pool, AudioClipName _audioClip)
    {
        pool = _pool;
        audioClip = _audioClip;
    }
}
