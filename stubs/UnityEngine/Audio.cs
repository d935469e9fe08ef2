// Stand-in for UnityEngine.AudioSource and AudioClip (Unity audio): no sound is output; the source keeps its settings
// and whether it is playing.
namespace UnityEngine
{
    /// <summary>
    /// A sound asset (a blank placeholder: length 0 unless set).
    /// </summary>
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// A blank clip (used by the scene loader).
        /// </summary>
        public AudioClip()
        {
        }

        /// <summary>Length in seconds.</summary>
        public float length { get; internal set; }
    }

    /// <summary>
    /// A sound player that keeps its settings and playing state.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        /// <summary>The clip that Play plays.</summary>
        public AudioClip clip { get; set; }

        /// <summary>Volume 0..1.</summary>
        public float volume { get; set; } = 1f;

        /// <summary>Pitch.</summary>
        public float pitch { get; set; } = 1f;

        /// <summary>Whether the clip loops.</summary>
        public bool loop { get; set; }

        /// <summary>Whether the output is muted (playing goes on).</summary>
        public bool mute { get; set; }

        /// <summary>True after Play with a clip, until Stop or Pause.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>Plays the clip.</summary>
        public void Play() => isPlaying = clip != null;

        /// <summary>Stops playing.</summary>
        public void Stop() => isPlaying = false;

        /// <summary>Pauses playing.</summary>
        public void Pause() => isPlaying = false;

        /// <summary>Plays a clip once over the current one (no state).</summary>
        public void PlayOneShot(AudioClip _clip)
        {
        }

        /// <summary>Plays a clip once at a volume scale (no state).</summary>
        public void PlayOneShot(AudioClip _clip, float _volumeScale)
        {
        }
    }
}
