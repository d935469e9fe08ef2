// Stand-in for Unity's art assets UnityEngine.Texture, Texture2D, Sprite and Font: blank placeholders with no pixels.
namespace UnityEngine
{
    /// <summary>
    /// An image asset (blank).
    /// </summary>
    public class Texture : Object
    {
        /// <summary>
        /// A blank texture (used by the scene loader).
        /// </summary>
        public Texture()
        {
        }
    }

    /// <summary>
    /// A 2D image asset (blank).
    /// </summary>
    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// A blank texture (used by the scene loader).
        /// </summary>
        public Texture2D()
        {
        }
    }

    /// <summary>
    /// A 2D picture cut from a texture (blank).
    /// </summary>
    public sealed class Sprite : Object
    {
        /// <summary>
        /// A blank sprite with a blank texture (used by the scene loader).
        /// </summary>
        public Sprite()
        {
            texture = new Texture2D();
        }

        /// <summary>The texture the sprite is cut from.</summary>
        public Texture2D texture { get; }
    }

    /// <summary>
    /// A font asset (blank).
    /// </summary>
    public sealed class Font : Object
    {
        /// <summary>
        /// A blank font (used by the scene loader).
        /// </summary>
        public Font()
        {
        }
    }
}
