using UnityEngine;

namespace Package.CustomLibrary.Implementation
{
    /// <summary>
    /// The one hidden, persistent object on which UtilitiesGen and UtilitiesUI run their coroutines.
    /// Made at first use, kept across scene loads, made again if it was destroyed.
    /// </summary>
    internal class CoroutineHost : MonoBehaviour
    {
        private const string HOST_NAME = "[CustomLibrary]";

        private static CoroutineHost instance;

        /// <summary>
        /// The live host, made when there is none.
        /// </summary>
        public static CoroutineHost Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject hostObject = new GameObject(HOST_NAME);
                    DontDestroyOnLoad(hostObject);
                    instance = hostObject.AddComponent<CoroutineHost>();
                }
                return instance;
            }
        }
    }
}
