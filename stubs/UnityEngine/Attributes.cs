// Stand-in for Unity's script attributes (UnityEngine: SerializeField, HideInInspector, PropertyAttribute, Header, Space,
// Range, TextArea, RequireComponent, DisallowMultipleComponent, ExecuteInEditMode, CreateAssetMenu).
// SerializeField is read by JsonUtility and the scene loader; the others only mark code for the editor.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Makes a private field serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Hides a serialized field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Base of the attributes that change how the inspector draws a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// A header above fields in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>The header text.</summary>
        public readonly string header;

        /// <summary>
        /// Makes a header.
        /// </summary>
        public HeaderAttribute(string _header)
        {
            header = _header;
        }
    }

    /// <summary>
    /// Space above a field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        /// <summary>The space in pixels.</summary>
        public readonly float height;

        /// <summary>
        /// Makes a space.
        /// </summary>
        public SpaceAttribute(float _height)
        {
            height = _height;
        }
    }

    /// <summary>
    /// Limits a number field to a range in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>Smallest value.</summary>
        public readonly float min;

        /// <summary>Largest value.</summary>
        public readonly float max;

        /// <summary>
        /// Makes a range.
        /// </summary>
        public RangeAttribute(float _min, float _max)
        {
            min = _min;
            max = _max;
        }
    }

    /// <summary>
    /// A multi-line text box for a string field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class TextAreaAttribute : PropertyAttribute
    {
        /// <summary>Fewest lines shown.</summary>
        public readonly int minLines;

        /// <summary>Most lines shown.</summary>
        public readonly int maxLines;

        /// <summary>
        /// Makes a text area of 3 to 3 lines.
        /// </summary>
        public TextAreaAttribute()
        {
            minLines = 3;
            maxLines = 3;
        }

        /// <summary>
        /// Makes a text area of the given lines.
        /// </summary>
        public TextAreaAttribute(int _minLines, int _maxLines)
        {
            minLines = _minLines;
            maxLines = _maxLines;
        }
    }

    /// <summary>
    /// Declares a component that this one needs on the same object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>The needed component type.</summary>
        public Type m_Type0;

        /// <summary>
        /// Needs one component type.
        /// </summary>
        public RequireComponent(Type _requiredComponent)
        {
            m_Type0 = _requiredComponent;
        }
    }

    /// <summary>
    /// Allows only one component of this type per object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    /// <summary>
    /// Runs the script's messages in the editor as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// Lists a ScriptableObject type in the editor's Create menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>The menu entry.</summary>
        public string menuName { get; set; }

        /// <summary>The new asset's file name.</summary>
        public string fileName { get; set; }
    }
}
