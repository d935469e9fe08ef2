using UnityEngine;

namespace Package.EventManager.Implementation
{
    /// <summary>
    /// Define the Topics intern of the package that can not be created by this one
    /// </summary>
    public enum InternalTopics
    {
        /// <summary>
        /// Reserved for the package itself; user code cannot create topics with these names.
        /// </summary>
        RemoveTopics, RemoveListenersFromTopics
    }
}
