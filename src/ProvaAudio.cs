/*
 * On start, requests an intro track followed by its loop and plays a broken-shield effect. Four
 * seconds later, it asks for the music to fade out.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

using static Package.CustomLibrary.UtilitiesGen;

public class ProvaAudio : MonoBehaviour
{

    private void Start() 
    {
        
        EventManager.Invoke<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest, AudioClipName.DungeonGame_Intro, AudioClipName.DungeonGame_Loop);
        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.BrokenShield);

        UtilitiesGen.CallMethod(4.0f, () => EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest));

    }

}
