using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;

public class ManagerDungeonGameMuteSound : ManagerBaseClass {

	[SerializeField] private RepoDungeonGameMuteSound repoDungeonGameMuteSound;

	[SerializeField] private Sprite spriteOn;
	[SerializeField] private Sprite spriteOff;

	private PlayerStats playerStats;

	#region Pre Init
	// Here we will subscribe all the methods to the corresponding events, turn off objects and protect elements before initialization
	protected override void PreInitialization(){

		base.PreInitialization();

		// Without player stats the icon and button stay unset and clicking does nothing.
		playerStats = EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest);

        if (playerStats == null){

			Debug.LogError("Mute Sound Manager didn't find playerStats\n");
			return;
		}

        if (playerStats.SoundEnabled){
			repoDungeonGameMuteSound.image.sprite = spriteOn;
		}else{
			repoDungeonGameMuteSound.image.sprite = spriteOff;
		}

		// Each click flips SoundEnabled and swaps the icon to match.
		repoDungeonGameMuteSound.button.onClick.AddListener(() => {

			if(playerStats.SoundEnabled){

				playerStats.SoundEnabled = false;
				repoDungeonGameMuteSound.image.sprite = spriteOff;

			}else{

				playerStats.SoundEnabled = true;
				repoDungeonGameMuteSound.image.sprite = spriteOn;

			}

		});
	
	}

	#endregion

	// All events should be added here when creating new bridges between files
	#region Setting Events
	protected override void AddEvents(){

		base.AddEvents();

	}

	#endregion

	#region Adding Listeners
	protected override void AddListeners(){

		base.AddListeners();



	}
	#endregion
}
