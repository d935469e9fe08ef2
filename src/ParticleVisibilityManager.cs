/*
 * Registers a play topic and a stop topic named after particleName, so each instance answers only
 * to its own name. Play activates and plays every listed system; stop deactivates them all.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ParticleVisibilityManager : ManagerBaseClass
{
    [SerializeField] private ParticleName particleName;
    [SerializeField] private ParticleSystem[] particleSys ;

    protected override void AddEvents()
    {
        base.AddEvents();

        // Each topic is the base topic followed by particleName's enum name, so two instances with
        // the same particleName register the same topics.
        EventManager.AddEvent(ParticleVisibilityTopics.PlayParticle + particleName.ToString());
        EventManager.AddEvent(ParticleVisibilityTopics.StopParticle + particleName.ToString());
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(ParticleVisibilityTopics.PlayParticle + particleName.ToString(), () =>
        {
            for (int x = 0; x < particleSys.Length; x++)
            {
                particleSys[x].gameObject.SetActive(true);
                particleSys[x].Play();
            }
        });


        EventManager.AddListener(ParticleVisibilityTopics.StopParticle + particleName.ToString(), () =>
        {
            for (int x = 0; x < particleSys.Length; x++)
            {
                // Stop only deactivates the objects; the play listener reactivates them before
                // playing.
                particleSys[x].gameObject.SetActive(false);
            }
        });
    }

}
