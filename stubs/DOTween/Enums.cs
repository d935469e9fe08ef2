// Stand-in for DOTween's enums (DG.Tweening): Ease, LoopType, PathType, PathMode, RotateMode, AxisConstraint, LogBehaviour.
namespace DG.Tweening
{
    /// <summary>Easing curves; the stand-in computes the ones the game names, with DOTween's numbering.</summary>
    public enum Ease
    {
        /// <summary>Constant speed.</summary>
        Linear = 1,
        /// <summary>Sine ease in and out.</summary>
        InOutSine = 4,
        /// <summary>Quadratic ease out (DOTween's default).</summary>
        OutQuad = 6,
        /// <summary>Cubic ease in and out.</summary>
        InOutCubic = 10
    }

    /// <summary>How a looping tween repeats.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart = 0,
        /// <summary>Loops go forward and backward in turn.</summary>
        Yoyo = 1
    }

    /// <summary>Kind of path through the waypoints (both are followed piecewise-linearly here).</summary>
    public enum PathType
    {
        /// <summary>Straight segments.</summary>
        Linear = 0,
        /// <summary>A curve through the points.</summary>
        CatmullRom = 1
    }

    /// <summary>Orientation mode of a path tween.</summary>
    public enum PathMode
    {
        /// <summary>Full 3D orientation.</summary>
        Full3D = 1,
        /// <summary>Top-down 2D orientation.</summary>
        TopDown2D = 2
    }

    /// <summary>How a rotation tween turns.</summary>
    public enum RotateMode
    {
        /// <summary>The shortest way, never beyond 360 degrees.</summary>
        Fast = 0
    }

    /// <summary>Axes a tween may lock.</summary>
    public enum AxisConstraint
    {
        /// <summary>No axis locked.</summary>
        None = 0
    }

    /// <summary>How much DOTween logs (the stand-in logs nothing).</summary>
    public enum LogBehaviour
    {
        /// <summary>Only errors.</summary>
        ErrorsOnly = 2
    }
}
