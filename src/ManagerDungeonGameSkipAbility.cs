/*
 * Toggles PlayerStats.AbilityStop from a button and shows spriteOn while it is true and spriteOff
 * while it is false. The PlayerStats reference is fetched once and kept. If that lookup fails, no
 * click handler is attached and the button does nothing.
 */
using Package.CustomLibrary;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;

public class ManagerDungeonGameSkipAbility : ManagerBaseClass
{
    #region Repo
    [SerializeField] private RepoDungeonGameSkipAbility repoDungeonGameSkipAbility;

    [SerializeField] private Sprite spriteOn;
    [SerializeField] private Sprite spriteOff;
    
    private PlayerStats playerStats;
    #endregion

    protected override void PreInitialization()
    {
        base.PreInitialization();
        
        playerStats = EventManager.EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest);

        if (playerStats == null)
        {
            Debug.LogError("Skip Ability Manager didn't found PlayerStats\n");
            return;
        }
        
        // Sets the starting sprite from the current flag, so the image matches the stored value
        // before any click.
        if (playerStats.AbilityStop)
        {
            repoDungeonGameSkipAbility.image.sprite = spriteOn;
        }
        else
        {
            repoDungeonGameSkipAbility.image.sprite = spriteOff;
        }
        
        // Each click flips the flag and swaps the sprite together, so the two stay in step.
        repoDungeonGameSkipAbility.button.onClick.AddListener(() =>
        {
            if (playerStats.AbilityStop)
            {
                playerStats.AbilityStop = false;
                repoDungeonGameSkipAbility.image.sprite = spriteOff;
            }
            else
            {
                playerStats.AbilityStop = true;
                repoDungeonGameSkipAbility.image.sprite = spriteOn;
            }
        });
    }
}
