/*
 * On Awake, mutes the music and effect sources when sound is disabled in the player's stats, then
 * starts the dungeon intro clip followed by its loop.
 */
using Package.EventManager;
using UnityEngine;

public class ManagerDungeonGame_Audio : MonoBehaviour
{
   private void Awake()
   {
      if(!EventManager.Invoke<PlayerData>(Topic.PlayerDataReferenceRequest.ToString()).playerStats.SoundEnabled)
      {
         EventManager.Invoke<AudioSource>(SoundManagerTopics.GetMusicSourceRequest.ToString()).mute=true;
         EventManager.Invoke<AudioSource>(SoundManagerTopics.GetEffectSourceRequest.ToString()).mute=true;

      }
      EventManager.Invoke<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest.ToString(), AudioClipName.DungeonGame_Intro, AudioClipName.DungeonGame_Loop);
   }
}
