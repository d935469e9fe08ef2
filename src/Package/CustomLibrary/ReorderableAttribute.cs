using System;
using UnityEngine;

namespace Package.CustomLibrary
{
    /// <summary>
    /// Marks an array or list field to be shown as a reorderable list in the inspector; it has no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableAttribute : PropertyAttribute
    {
    }
}
