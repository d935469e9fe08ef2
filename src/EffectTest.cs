/*
 * Publishes a PlayEffectRequest event carrying the assigned GenerateEffect array whenever the A
 * key goes down, or whenever PlayMe is called directly.
 */
using UnityEngine;
using Package.EventManager;

public class EffectTest : MonoBehaviour
{
    public GenerateEffect[] effectTest;
    void Update()
    {
        if (Input.GetKeyDown("a"))
        {
            PlayMe();
        }
    }

    public void PlayMe() {
        // The Coroutine value returned by the invoke is discarded.
        EventManager.Invoke<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, effectTest);
    }


}
