/*
 * Starts one assigned particle system, chosen by the index passed to PlayParticleEffect.
 */
using UnityEngine;

public class ChestAnimationEvents : MonoBehaviour
{
    public int particleSystemIndex;
    public ParticleSystem[] particleSystems;

    public void PlayParticleEffect(int _particleSystemIndex) {
        // The index must fall within particleSystems; otherwise the array access throws
        // IndexOutOfRangeException.
        particleSystems[_particleSystemIndex].Play();
    }
}
