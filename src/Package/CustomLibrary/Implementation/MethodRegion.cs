using UnityEngine;

namespace Package.CustomLibrary.Implementation
{
    /// <summary>
    /// Each methode alowed to be in the region
    /// </summary>
    public enum MethodRegion
    {
        /// <summary>
        /// Only these members are valid regions; methods outside them are not allowed in a region.
        /// </summary>
        Activation,
        Moving,
        Scale,
        SmoothVariationText, SmoothVariationImage,
    }
}
