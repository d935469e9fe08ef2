public enum AspectRatio
{
    /// <summary>
    /// Lists the two screen ratios; the leading underscore lets each name begin with a digit.
    /// </summary>
    _16x9,
    _4x3
}
