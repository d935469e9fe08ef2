/*
 * Shows or hides the main authentication canvas group when the ManageMainPanel event arrives: true
 * fades it in and false fades it out, using the shared fade times.
 */
using UnityEngine;
using UnityEngine.UI;

using Package.EventManager;
using Package.CustomLibrary;

public class GeneralAuthenticationFeedbackManager : ManagerBaseClass {
	public CanvasGroup mainCanvasGroup;

	protected override void AddEvents() {
		base.AddEvents();

		EventManager.AddEvent<bool>(AuthenticationFeedbackTopics.ManageMainPanel, TopicType.Event, true);
	}

	protected override void AddListeners() {
		base.AddListeners();
		EventManager.AddListener<bool>(AuthenticationFeedbackTopics.ManageMainPanel, (_goToState) => {
			if (_goToState) {
				UtilitiesUI.ObjectActivation(mainCanvasGroup, ConstantValues.FADEINTIME, 0.0f, 0.0f);
			} else {
				UtilitiesUI.ObjectDeactivation(mainCanvasGroup, 0.0f, ConstantValues.FADEOUTTIME);
			}
		});
	}

	protected override void PreInitialization() {
		base.PreInitialization();

		// The panel is hidden here, so it stays hidden until a ManageMainPanel event with true
		// arrives.
		UtilitiesUI.ObjectDeactivation(mainCanvasGroup, 0.0f, 0.0f);
	}
}
