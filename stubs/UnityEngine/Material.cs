// Stand-in for UnityEngine.Material (Unity rendering): renders nothing; keeps the properties it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A material that only keeps its properties.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        /// <summary>
        /// A blank material (used by the scene loader).
        /// </summary>
        public Material()
        {
        }

        /// <summary>
        /// A copy of another material: its name and properties.
        /// </summary>
        public Material(Material _source)
        {
            name = _source.name;
            floats = new Dictionary<string, float>(_source.floats);
            textures = new Dictionary<string, Texture>(_source.textures);
            colors = new Dictionary<string, Color>(_source.colors);
        }

        /// <summary>The main colour ("_Color"; white if never set).</summary>
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        /// <summary>Sets a float property.</summary>
        public void SetFloat(string _name, float _value) => floats[_name] = _value;

        /// <summary>A float property (0 if never set).</summary>
        public float GetFloat(string _name) => floats.TryGetValue(_name, out float v) ? v : 0f;

        /// <summary>Sets a texture property.</summary>
        public void SetTexture(string _name, Texture _value) => textures[_name] = _value;

        /// <summary>A texture property (null if never set).</summary>
        public Texture GetTexture(string _name) => textures.TryGetValue(_name, out Texture v) ? v : null;

        /// <summary>Sets a colour property.</summary>
        public void SetColor(string _name, Color _value) => colors[_name] = _value;

        /// <summary>A colour property (white if never set).</summary>
        public Color GetColor(string _name) => colors.TryGetValue(_name, out Color v) ? v : Color.white;
    }
}
