// Stand-in for UnityEngine.Animator (Unity animation): plays nothing, keeps the parameters, layer weights and state it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An animation state machine that only keeps its parameters.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        /// <summary>Playback speed (kept only).</summary>
        public float speed { get; set; } = 1f;

        /// <summary>The state last passed to Play.</summary>
        internal string stateName;

        /// <summary>Sets a bool parameter.</summary>
        public void SetBool(string _name, bool _value) => bools[_name] = _value;

        /// <summary>A bool parameter (false if never set).</summary>
        public bool GetBool(string _name) => bools.TryGetValue(_name, out bool v) && v;

        /// <summary>Sets an int parameter.</summary>
        public void SetInteger(string _name, int _value) => integers[_name] = _value;

        /// <summary>An int parameter (0 if never set).</summary>
        public int GetInteger(string _name) => integers.TryGetValue(_name, out int v) ? v : 0;

        /// <summary>Sets a float parameter.</summary>
        public void SetFloat(string _name, float _value) => floats[_name] = _value;

        /// <summary>A float parameter (0 if never set).</summary>
        public float GetFloat(string _name) => floats.TryGetValue(_name, out float v) ? v : 0f;

        /// <summary>Sets a trigger.</summary>
        public void SetTrigger(string _name) => triggers.Add(_name);

        /// <summary>Clears a trigger.</summary>
        public void ResetTrigger(string _name) => triggers.Remove(_name);

        /// <summary>Jumps to a state (kept only).</summary>
        public void Play(string _stateName) => stateName = _stateName;

        /// <summary>Sets a layer's weight.</summary>
        public void SetLayerWeight(int _layerIndex, float _weight) => layerWeights[_layerIndex] = _weight;

        /// <summary>A layer's weight (1 for layer 0, else 0, if never set).</summary>
        public float GetLayerWeight(int _layerIndex) => layerWeights.TryGetValue(_layerIndex, out float v) ? v : (_layerIndex == 0 ? 1f : 0f);
    }
}
