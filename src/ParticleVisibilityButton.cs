/*
 * Hooks the Button on this object so that each click, after waitTime seconds, acts on every listed
 * particle system. Depending on playIt it either activates and plays all of them or deactivates
 * all of them.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class ParticleVisibilityButton : ManagerBaseClass
{
    [SerializeField] private ParticleSystem[] particleSystems;
    [SerializeField] private bool playIt;
    [SerializeField] private float waitTime;

    protected override void Initialization()
    {
        PreInitialization();
        var button = GetComponent<Button>();

        // Without a Button on this object it logs an error and adds no listener.
        if (button == null)
        {
            Debug.LogError($"There's no button on '{gameObject.name}'\n");
            return;
        }

        // playIt is read only when the listener is added, so changing it later does not change
        // what a click does.
        if (playIt)
        {
            button.onClick.AddListener(() =>
            {
                UtilitiesGen.CallMethod(waitTime, () =>
                {

                    for (int x = 0; x < particleSystems.Length; x++)
                    {
                        // The object is activated before Play, since a particle system on an
                        // inactive object does not emit.
                        particleSystems[x].gameObject.SetActive(true);
                        particleSystems[x].Play();
                    }
                });

            });
        }
        else
        {
            button.onClick.AddListener(() =>
            {
                UtilitiesGen.CallMethod(waitTime, () =>
                {
                    for (int x = 0; x < particleSystems.Length; x++)
                    {
                        // Deactivating the objects hides their particles at once, without calling
                        // Stop.
                        particleSystems[x].gameObject.SetActive(false);
                    }
                });

            });
        }
    }
}
