public enum BossSlidesEnum
{
    /// <summary>
    /// Holds one value, StartBossSlides, explicitly numbered 0.
    /// </summary>
    StartBossSlides = 0,
}
