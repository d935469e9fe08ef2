/*
 * Shows a counter badge that stays hidden while its value is zero. It starts hidden with text "0"
 * and registers an int topic chosen in the inspector. On each update it reads the old value back
 * from the text and animates the text to the new value. When the value drops to zero it fades the
 * badge out and stops its animator; when the value leaves zero it fades the badge in and starts
 * the animator.
 */
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine.UI;

public class ManagerDungeonGameMarker : ManagerBaseClass {

	#region Variables
	[SerializeField] private RepoDungeonGameMarker repoDungeonGameMarker;
	/// <summary>
	/// Set per instance in the inspector; the int payload is the new value.
	/// </summary>
	[SerializeField] private DungeonGameTopics textTypeUpdate;
	#endregion

	//Awake
	#region Pre Init
	// Here we will subscribe all the methods to the corresponding events, turn off objects and protect elements before initialization
	protected override void PreInitialization(){

		base.PreInitialization();

		UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameMarker.canvasGroup, 1f, 0f, 0f, 0f);

		// The text also serves as the stored value: the listener parses it back, so it must stay
		// an integer.
		repoDungeonGameMarker.text.text = "0";

	}

	#endregion

	// All events should be added here when creating new bridges between files
	#region Setting Events
	protected override void AddEvents(){

		base.AddEvents();

		EventManager.AddEvent<int>(textTypeUpdate, TopicType.Event, true);

	}

	#endregion

	#region Adding Listeners
	protected override void AddListeners(){

		base.AddListeners();

		EventManager.AddListener<int>(textTypeUpdate, (_textValue) => {

			int value;
			// Non-numeric text leaves the old value unknown, so the update is dropped entirely.
			if (!int.TryParse(repoDungeonGameMarker.text.text, out value)){

				Debug.LogError("Not Being able to parse " + gameObject.name + " text value to int value\n");
				return;
			}

			UtilitiesUI.SmoothVariation(repoDungeonGameMarker.text, _textValue, ConstantValues.PRIMARYSTATVARIATIONTIME, 1, 0);

			// Visibility changes only when the value crosses zero: 0 to 3 fades in, while 3 to 5
			// only animates the text.
			if (_textValue == 0 && value != 0){
				UtilitiesUI.ObjectEnhancedDeactivation(repoDungeonGameMarker.canvasGroup, 1f, 0f, ConstantValues.FADEOUTTIME, 0f);
				repoDungeonGameMarker.animator.enabled = false;
			}else if (_textValue != 0 && value == 0){
				UtilitiesUI.ObjectEnhancedActivation(repoDungeonGameMarker.canvasGroup, 1f, ConstantValues.FADEOUTTIME, 0f, 0f, 0f);
				repoDungeonGameMarker.animator.enabled = true;
			}
		
		});
	}
	#endregion
}
