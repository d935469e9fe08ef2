/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class RepoDungeonGameCardEffects : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
