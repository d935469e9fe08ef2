// Stand-in for UnityEngine.AndroidJavaProxy (Unity's Android bridge): the base of a Java interface implemented in C#;
// there is no Java side here.
namespace UnityEngine
{
    /// <summary>
    /// A C# implementation of a Java interface (no Java side).
    /// </summary>
    public class AndroidJavaProxy
    {
        /// <summary>
        /// Names the Java interface implemented.
        /// </summary>
        public AndroidJavaProxy(string _javaInterface)
        {
        }
    }
}
