using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A primary-stat widget shown as a fill gauge with particles, such as health.
/// </summary>
public class RepoDungeonGameContainerStat : RepoDungeonGamePrimaryStat
{
    /// <summary>
    /// The maximum value; optional, left empty when the widget shows none.
    /// </summary>
    public Text maxStat;
    /// <summary>
    /// The gauge, filled from 0 to 1.
    /// </summary>
    public Image image;
    /// <summary>
    /// Plays while the gauge is above 10%.
    /// </summary>
    public ParticleSystem particleSystem;
}
