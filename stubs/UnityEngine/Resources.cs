// Stand-in for UnityEngine.Resources (Unity engine core): loads the game's shipped assets under Assets/Resources.
namespace UnityEngine
{
    /// <summary>
    /// Assets loaded by path.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The asset at a path under Resources, or null.
        /// </summary>
        public static T Load<T>(string _path) where T : Object
        {
            return (T)ShippedAssets.Load(_path, typeof(T));
        }
    }
}
