/*
 * Holds the inspector-assigned audio for music and effects, each pairing one AudioSource with a
 * reorderable array of clips.
 */
using System;
using Package.CustomLibrary;
using UnityEngine;
using Package.EventManager;
using EventManager = Package.EventManager.EventManager;


public class SoundRepo : MonoBehaviour
{
   
    #region Variables

    [Serializable]
    public struct SoundClass
    {

        public AudioSource source;

        [Reorderable]
        public AudioClip[] clips;

    }

    public SoundClass music;
    public SoundClass effect;

    #endregion

}
