/*
 * Makes the attached button play a chosen sound effect through the event system when clicked. An
 * overlappable clip plays on every click. Otherwise a click is ignored while the shared effect
 * AudioSource is still playing.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using static Package.CustomLibrary.UtilitiesGen;
using UnityEngine.UI;
using EventManager = Package.EventManager.EventManager;

public class SoundButton : ManagerBaseClass
{   

    [SerializeField]
    private AudioClipName clip;
    [SerializeField]
    private bool isOverlappable = true;

    protected override void Initialization()
    {
        
        base.Initialization();

        Button btn = GetComponent<Button>();

        if(btn == null)
        {

            Debug.LogError("There's no button on '" + gameObject.name + "'\n");
            return;

        }

        if (isOverlappable)
        {

            btn.onClick.AddListener(() => EventManager.Invoke(SoundManagerTopics.PlayEffect, clip));

        }

        else
        {

            btn.onClick.AddListener
            (() => 
                {

                    // The effect source is fetched on each click, so the check reflects whatever
                    // effect is playing at that moment, not only this button's clip.
                    var isPlaying = EventManager.Invoke<AudioSource>(SoundManagerTopics.GetEffectSourceRequest).isPlaying;
                    
                    if(isPlaying)
                        return;

                    EventManager.Invoke(SoundManagerTopics.PlayEffect, clip);

                }
            );
            
        }

    }

}
