/*
 * Adds the enemy ability material and the fire and poison post-effect animators to the slot repo.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameEnemySlot : RepoDungeonGameSlot
{
    public Material enemyAbilityCardMaterial;

    public Animator postEffectFireAnimator;
    public Animator postEffectPoisonAnimator;
}
