using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

using Package.EventManager;
using Package.CustomLibrary;

/// <summary>
/// Deals with the display of the entire canvas related to the authentication process.
/// </summary>
public class AuthenticationFeedbackManager : ManagerBaseClass {
	private static readonly Color confirmColor = new Color(0.114f, 0.4f, 0.0f);
	private static readonly Color errorColor = new Color(0.5f, 0.0f, 0.0f);

	[SerializeField] private AuthenticationFeedbackRepo repo = null;

	[System.Serializable]
	protected class AuthenticationFeedbackRepo {
		public Animator animator;

		public Text errorTextReg;

		public Text errorTextLogin;

		public Button toLoginButton;
		public Button toRegistrationButton;
		public Button privacyPolicyButtonReg;
		public Button privacyPolicyButtonLog;
		public Button escapePrivacyPolicyButton;
		public Button passwordForgotButton;

		public CanvasGroup policyCanvasGroup;
		public CanvasGroup registrationCanvasGroup;
		public CanvasGroup loginCanvasGroup;
		public CanvasGroup passwordResetCanvasGroup;

		public Scrollbar scrollBar;
	}

	private string localLoggedEmail = string.Empty;
	private bool isRegistrationPanel = true;

	#region Functionality
	protected override void AddEvents() {
		base.AddEvents();

		EventManager.AddEvent(AuthenticationFeedbackTopics.ShowRegistrationPanel, true);

		EventManager.AddEvent(AuthenticationFeedbackTopics.ShowLoginPanel, true);

		EventManager.AddEvent(AuthenticationFeedbackTopics.ShowPasswordResetPanel, true);

		EventManager.AddEvent<string>(AuthenticationFeedbackTopics.ShowErrorText, TopicType.Event, true);

		EventManager.AddEvent(AuthenticationFeedbackTopics.ConfirmSignUp, true);

		EventManager.AddEvent(AuthenticationFeedbackTopics.HidePasswordResetPanel, true);
	}

	protected override void AddListeners() {
		base.AddListeners();

		EventManager.AddListener(AuthenticationFeedbackTopics.ShowRegistrationPanel, () => {
			UtilitiesGen.CallMethod(0.4f, () => {
				EventManager.Invoke(LoadingCard_Topics.HideFeedback);
			});

			ShowPanel(1, true);
		});

		EventManager.AddListener(AuthenticationFeedbackTopics.ShowLoginPanel, () => {
			ShowPanel(2, false);
		});

		EventManager.AddListener(AuthenticationFeedbackTopics.ShowPasswordResetPanel, () => {
			ShowPanel(3, false);
		});

		EventManager.AddListener<string>(AuthenticationFeedbackTopics.ShowErrorText, ShowErrorText);

		EventManager.AddListener(AuthenticationFeedbackTopics.ConfirmSignUp, ConfirmSignUp);

		EventManager.AddListener(AuthenticationFeedbackTopics.HidePasswordResetPanel, () => {

		});
	}

	protected override void PreInitialization() {
		base.PreInitialization();

		UtilitiesUI.ObjectDeactivation(repo.registrationCanvasGroup, 0.0f, 0.0f);
		UtilitiesUI.ObjectDeactivation(repo.loginCanvasGroup, 0.0f, 0.0f);
		UtilitiesUI.ObjectDeactivation(repo.passwordResetCanvasGroup, 0.0f, 0.0f);
	}

	protected override void Initialization() {
		base.Initialization();

		repo.toLoginButton.onClick.AddListener(() => {
			EventManager.Invoke(AuthenticationFeedbackTopics.ShowLoginPanel);
		});

		repo.toRegistrationButton.onClick.AddListener(() => {
			EventManager.Invoke(AuthenticationFeedbackTopics.ShowRegistrationPanel);
		});

		repo.privacyPolicyButtonReg.onClick.AddListener(() => {
			UtilitiesUI.ObjectActivation(repo.policyCanvasGroup, 0.3f, 0.0f, 0.0f);
		});
		repo.privacyPolicyButtonLog.onClick.AddListener(() => {
			UtilitiesUI.ObjectActivation(repo.policyCanvasGroup, 0.3f, 0.0f, 0.0f);
		});
		repo.escapePrivacyPolicyButton.onClick.AddListener(() => {
			UtilitiesUI.ObjectDeactivation(repo.policyCanvasGroup, 0.0f, 0.2f);

			UtilitiesGen.CallMethod(0.18f, () => {
				repo.scrollBar.value = 1.0f;
			});
		});

		repo.passwordForgotButton.onClick.AddListener(() => {
			EventManager.Invoke(AuthenticationFeedbackTopics.ShowPasswordResetPanel);
		});
	}

	/// <summary>
	/// Displays an error message from various possible sources.
	/// </summary>
	/// <param name="_errorText">Error message to be shown.</param>
	private void ShowErrorText(string _errorText) {
		if (isRegistrationPanel) {
			repo.errorTextReg.color = errorColor;
			repo.errorTextReg.text = _errorText;

			repo.errorTextReg.gameObject.GetComponent<Transform>().DOShakePosition(0.5f, 8.0f);
		} else {
			repo.errorTextLogin.color = errorColor;
			repo.errorTextLogin.text = _errorText;

			repo.errorTextLogin.gameObject.GetComponent<Transform>().DOShakePosition(0.5f, 8.0f);
		}

#if !UNITY_EDITOR
		Handheld.Vibrate();
#endif
	}

	/// <summary>
	/// Clears both texts associated to error messages.
	/// </summary>
	private void ClearText() {
		repo.errorTextReg.text = string.Empty;
		repo.errorTextLogin.text = string.Empty;
	}

	/// <summary>
	/// Shows confirmation message when a certain task is successfull.
	/// </summary>
	private void ConfirmSignUp() {
		if (isRegistrationPanel) {
			repo.errorTextReg.color = confirmColor;
			repo.errorTextReg.text = "Registered. ✓";
		} else {
			repo.errorTextLogin.color = confirmColor;
			repo.errorTextLogin.text = "Valid credentials. ✓";
		}
	}
	#endregion

	#region Help Methods
	/// <summary>
	/// Manages which panel is shown as a part of the authentication process.
	/// </summary>
	/// <param name="_panelState">Value that refers to the panel reference inside the animator component.</param>
	/// <param name="_isRegistration">Flag that informs whether the registration panel is active for providing error feedback.</param>
	private void ShowPanel(int _panelState, bool _isRegistration) {
		if (_panelState < 3) {
			ResetInputFields();
		}

		repo.animator.SetInteger("panelState", _panelState);

		isRegistrationPanel = _isRegistration;

		ClearText();

		if (_panelState == 2) {
			string file = Application.persistentDataPath + @"/Email.txt";
			if (File.Exists(file)) {
				string email = File.ReadAllText(file);
				UtilitiesGen.CallMethod(0.5f, () => {
					Object.FindObjectOfType<ManagerGameSparks>().repo.login.email.text = email;
					localLoggedEmail = email;
				});
			}
		}
	}

	/// <summary>
	/// Clears all text from the entire text fields <see cref="InputField"/>.
	/// </summary>
	private void ResetInputFields() {
		InputField[] fields = GameObject.FindObjectsOfType<InputField>();
		UtilitiesGen.CallMethod(0.3f, () => {
			for (int i = 0; i < fields.Length; i++) {
				if (fields[i].transform.parent.parent.name == "Login Panel") {
					continue;
				}

				fields[i].text = string.Empty;
			}
		});
	}
	#endregion
}
