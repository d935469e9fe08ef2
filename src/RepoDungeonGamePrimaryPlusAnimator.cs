using UnityEngine;

/// <summary>
/// A primary-stat widget whose animator shows the state of the stat (the shield's "DefenseState").
/// </summary>
public class RepoDungeonGamePrimaryPlusAnimator : RepoDungeonGamePrimaryStat
{
    /// <summary>
    /// Takes the ShieldState as the "DefenseState" integer.
    /// </summary>
    public Animator animator;
}
