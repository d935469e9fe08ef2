public enum CanvasGroupVisibilityTopics
{
    /// <summary>
    /// Names the two event topics for showing or hiding a canvas.
    /// </summary>
    ShowCanvas,
    HideCanvas
}
