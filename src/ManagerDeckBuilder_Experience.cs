/*
 * Reads the shared PlayerStats once at initialization and shows the permanent level as text and
 * the level progress as a shader fill.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerDeckBuilder_Experience : ManagerBaseClass
{
    public Image experienceBar;
    public Text levelText;

    protected override void Initialization ()
    {
        base.Initialization ();

        PlayerStats playerStats = EventManager.Invoke<PlayerStats> (Topic.PlayerStatsReferenceRequest);

        // Progress is mapped into 0.15–0.68 of the bar: 50 of 100 exp gives 0.15 + 0.53 × 0.5 =
        // 0.415, and Mathf.Lerp clamps ratios outside 0–1.
        experienceBar.material.SetFloat ("_FillAmount", Mathf.Lerp (0.15f, 0.68f,//min 0.15f - max 0.68f
            (float)playerStats.PlayerExperience.CurrentPermanentExp / (float)playerStats.PlayerExperience.ExpNeededToNextPermanentLevel));

        levelText.text = playerStats.PlayerExperience.CurrentPermanentLevel.ToString ();
    }
}
