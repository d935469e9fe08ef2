// Stand-in for DOTween's plugin option structs (DG.Tweening.Plugins.Options).
namespace DG.Tweening.Plugins.Options
{
    /// <summary>Options of a vector tween (none are used).</summary>
    public struct VectorOptions
    {
    }

    /// <summary>Options of a colour tween (none are used).</summary>
    public struct ColorOptions
    {
    }

    /// <summary>Options of a rotation tween.</summary>
    public struct QuaternionOptions
    {
        /// <summary>How the rotation turns.</summary>
        public RotateMode rotateMode;
    }

    /// <summary>Options of a path tween.</summary>
    public struct PathOptions
    {
        /// <summary>Orientation mode.</summary>
        public PathMode mode;

        /// <summary>Whether the path goes back to its start.</summary>
        public bool isClosedPath;

        /// <summary>How far ahead the target looks along the path (kept, no rotation is applied).</summary>
        public float lookAhead;
    }
}
