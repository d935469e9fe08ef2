/*
 * Runs a three-phase password reset screen. Phase 0 checks the typed email, signs in a fixed
 * service account and asks the backend whether an account exists. If one does, it creates a random
 * code, saves it encrypted on disk and emails it. Phase 1 compares the typed code with that stored
 * code. Phase 2 fetches the account's stored encrypted password, logs out the service session and
 * signs in as the user. It then sets the new password, saves a new encrypted copy and logs out.
 * Phases advance through the IncreasePasswordResetPhase event, and every network step disables UI
 * interactions until it finishes or fails.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using DG.Tweening;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Package.CustomLibrary;
using Package.CustomLibrary.Implementation.UtilitiesGen;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PasswordResetFeedbackManager : ManagerBaseClass
{
    /// <summary>
    /// ShowError shakes the text and vibrates only for errorColor, so messages shown with
    /// confirmColor appear without feedback.
    /// </summary>
    private static readonly Color errorColor = new Color(0.5f, 0f, 0f);
    private static readonly Color confirmColor = new Color(0.114f, 0.4f, 0f);
    
    [SerializeField] private PasswordResetRepo repo;
    /// <summary>
    /// Each assignment removes every confirm-button listener before adding the new phase's handler,
    /// so one click runs exactly one handler. A value outside 0–2 leaves the button with no
    /// listener and the panels unchanged.
    /// </summary>
    private int Phase
    {
        get => phase;
        set
        {
            phase = value;
            //Reset Button method
            repo.confirmButton.onClick.RemoveAllListeners();
            //Text Error reset
            repo.errorText.text = string.Empty;
            switch (phase)
            {
                case 0:
                    repo.confirmButton.onClick.AddListener(() => { StartCoroutine(CheckEmailCO()); });
                    ActivatePanel(repo.mailField, repo.buttonText1, repo.textPhase0);
                    break;
                
                case 1:
                    repo.confirmButton.onClick.AddListener(() =>
                    {
                        // With no saved code, code is empty, and an empty input is caught here
                        // first. No input can then match, so phase 1 cannot be passed.
                        if (repo.codeInputField.text == string.Empty)
                        {
                            ShowError("Empty field.", errorColor);
                            return; 
                        }
                        
                        if (!repo.codeInputField.text.Equals(code))
                        {
                            ShowError("Invalid code.", errorColor);
                            return;
                        }
                    
                        // Advances through the event instead of ++Phase, which reaches the same
                        // listener registered in AddListeners.
                        EventManager.Invoke(AuthenticationFeedbackTopics.IncreasePasswordResetPhase);
                    });
                    
                    ActivatePanel(repo.codeField, repo.buttonText2, repo.textPhase1);
                    break;
                
                case 2:
                    repo.confirmButton.onClick.AddListener(() =>
                    {
                        string pass = repo.newPasswordInputField.text;
                        
                        if (pass == string.Empty)
                        {
                            ShowError("Empty field.", errorColor);
                            return; 
                        }

                        // For example, "abc12" has 5 characters and is rejected; "abc123" passes.
                        if (pass.Length < 6)
                        {
                            ShowError("Your password must be at least 6 characters long", errorColor);
                            return;
                        }

                        StartCoroutine(ChangePasswordCO(pass));
                    });
                    
                    ActivatePanel(repo.newPasswordField, repo.buttonText3, repo.textPhase2);
                    break;
                
                default: break;
            }
            
            repo.errorText.text = string.Empty;
        }
    }
    /// <summary>
    /// Backing field for Phase. Writing it directly skips the button rewiring and panel switch, so
    /// code should assign Phase instead.
    /// </summary>
    [SerializeField] private int phase;

    /// <summary>
    /// Scene references set in the inspector. buttonText1–3 and textPhase0–2 pair with phases 0–2
    /// in that order.
    /// </summary>
    [Serializable] protected class PasswordResetRepo
    {
        public CanvasGroup mailField, codeField, newPasswordField;
        public Text errorText, buttonText, headerText;
        public Button confirmButton, backToLogin;
        public InputField emailInputField, codeInputField, newPasswordInputField;
        [Header("Text to display as a header in each phase")]
        [TextArea] public string textPhase0, textPhase1, textPhase2;
        [Header("Text that will be displayed in the confirm button in each phase")]
        public string buttonText1, buttonText2, buttonText3;
    }
    
    /// <summary>
    /// Current verification code, loaded from disk in Initialization or replaced by
    /// GenerateRandomCode. It is empty when no file exists.
    /// </summary>
    private string code;
    
    /// <summary>
    /// Set by CheckEmailCO and later used as the username throughout ChangePasswordCO.
    /// </summary>
    private string emailToResetPassword;

    #region Initialization
    protected override void AddEvents()
    {
        base.AddEvents();
        
        EventManager.AddEvent(AuthenticationFeedbackTopics.IncreasePasswordResetPhase, true);
        EventManager.AddEvent(AuthenticationFeedbackTopics.ResetPasswordResetPhase, true);
        
        // Registered as a Function topic so other components can ask for the current phase and get
        // an int back.
        EventManager.AddEvent<int>(AuthenticationFeedbackTopics.GetPhaseRequest, TopicType.Function, true);
    }
    
    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(AuthenticationFeedbackTopics.IncreasePasswordResetPhase, delegate { ++Phase; });
        
        EventManager.AddListener(AuthenticationFeedbackTopics.ResetPasswordResetPhase, delegate { Phase = 0; });

        EventManager.AddListener<int>(AuthenticationFeedbackTopics.GetPhaseRequest, delegate { return Phase; });
    }

    protected override void Initialization()
    {
        base.Initialization();
        
        // Assigning through the property wires the phase-0 handler and shows the email panel.
        Phase = 0;

        // Hides the reset panel, shows the login panel 0.3 s later, and resets to phase 0 a
        // further 0.4 s after that, when the reset panel is already hidden.
        repo.backToLogin.onClick.AddListener(delegate
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.HidePasswordResetPanel);
            
            UtilitiesGen.CallMethod(0.3f, delegate
            {
                EventManager.Invoke(AuthenticationFeedbackTopics.ShowLoginPanel);
                
                UtilitiesGen.CallMethod(0.4f, delegate { Phase = 0; });
            });
        });
        
        // Same path GenerateRandomCode writes, so a code sent earlier still validates after the
        // app restarts.
        string path = $"{Application.persistentDataPath}/Save/RecoveryPasswordCode.json";

        if (!File.Exists(path))
        {
            code = string.Empty;
            return;
        }

        using StreamReader jsonReader = new(path, Encoding.UTF8);
        // Reverses the write in GenerateRandomCode: decrypt the file text, then parse it as a JSON
        // string.
        string json = EncryptionHelper.Decrypt(jsonReader.ReadToEnd());
        jsonReader.Close();
            
        code = JsonHelper.FromJson<string>(json);
    }
    #endregion

    #region Customs
    private void ActivatePanel(CanvasGroup _toActivate, string _buttonText, string _headerText)
    {
        // The panel matching _toActivate fades in over 0.3 s and the other two fade out. If
        // _toActivate is none of the three, all of them fade out.
        var other = new[] { repo.codeField, repo.mailField, repo.newPasswordField };
        for (int i = 0; i < other.Length; i++)
        {
            if (_toActivate.Equals(other[i])) UtilitiesUI.ObjectActivation(other[i], 0.3f, 0f, 0f);
            else UtilitiesUI.ObjectDeactivation(other[i], 0f, 0.2f);
        }
        
        repo.buttonText.text = _buttonText;
        repo.headerText.text = _headerText;
    }

    private void ShowError(string _text, Color _color)
    {
        repo.errorText.color = _color;
        repo.errorText.text = _text;
        
        // Shake the error text
        if (_color == errorColor)
        {
            repo.errorText.gameObject.transform.DOShakePosition(.5f, 8f);
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// Encrypts and saves the code as a JSON file
    /// </summary>
    /// <param name="_length">Length of the code</param>
    private void GenerateRandomCode(int _length = 6)
    {
        string valid = "0123456789abcdefghijklmnopqrstuvwxyz"; 
        StringBuilder res = new();
        
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < _length; i++)
            {
                rng.GetBytes(buffer);
                // Four random bytes become a uint whose remainder by 36 picks a character. A value
                // of 100 gives 100 % 36 = 28, which is 's'.
                res.Append(valid[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)valid.Length)]);
            }
        }

        code = res.ToString();
        
        // The Save directory is created if missing. The file is opened with append set to false,
        // so each new code overwrites the previous one.
        DirectoryInfo dataDir = new($"{Application.persistentDataPath}/Save");

        if (!dataDir.Exists)
        {
            Directory.CreateDirectory(dataDir.FullName);
        }
        
        using StreamWriter writer = new($"{Application.persistentDataPath}/Save/RecoveryPasswordCode.json", false, Encoding.UTF8, 65536);
        writer.Write(EncryptionHelper.Encrypt(JsonHelper.ToJson<string>(code)));
        writer.Close();
    }

    private Coroutine SendEmail(string _to) => StartCoroutine(SendEmailCO(_to));
    
    /// <summary>
    /// Sends a SEND_EMAIL event carrying the subject, an HTML body containing the code and the
    /// recipient. The coroutine stays suspended until the response callback runs. Only a successful
    /// response moves on to phase 1.
    /// </summary>
    private IEnumerator SendEmailCO(string _to)
    {
        LogEventRequest emailRequest = new();
        emailRequest.SetEventKey("SEND_EMAIL");
        emailRequest.SetEventAttribute("SUB", "Your verification code");
        emailRequest.SetEventAttribute("BODY", $"<p>Having troubles with the innkeeper?</p>" +
                                               $" <p>Here's your verification code: <b>{code}</b></p>" +
                                               $" <p>Enter it inside the app to reset your password.</p>");
        emailRequest.SetEventAttribute("TO", _to);
        
        // null means the request is still pending; true or false is the callback's result.
        bool? success = null;
        emailRequest.Send(_response => { success = !_response.HasErrors; });

        yield return new WaitWhile(() => !success.HasValue);

        if (success == false)
        {
            ShowError("Connection lost.", errorColor);
            yield break;
        }
        
        EventManager.Invoke(AuthenticationFeedbackTopics.IncreasePasswordResetPhase);
    }

    private IEnumerator CheckEmailCO()
    {
        // Input checks run before UI interactions are disabled, so a rejected email never leaves
        // the interface locked.
        if (repo.emailInputField.text == string.Empty)
        {
            ShowError("Empty field.", errorColor);
            yield break;
        }
        
        if (!new Regex("^[\\w.-]+@(?=[a-z\\d][^.]*\\.)[a-z\\d.-]*(?<![.-])$", RegexOptions.IgnoreCase).IsMatch(repo.emailInputField.text))
        {
            ShowError("Invalid email.", errorColor);
            yield break;
        }

        EventManager.Invoke(Topic.DisableUiInteractions);

        emailToResetPassword = repo.emailInputField.text;
        
        bool? isLogged = null;

        // Signs in the fixed service account, which CHECK_EMAIL is sent under and which
        // ChangePasswordCO logs out before signing in as the user.
        AuthenticationRequest logInRequest = new();
        logInRequest.SetUserName("service@account-help.example");
        logInRequest.SetPassword(EncryptionHelper.Decrypt("Vû×K¾qƒ¨—·çÅÑÁ  â"));
        logInRequest.Send(_response => { isLogged = !_response.HasErrors; });

        yield return new WaitWhile(() => !isLogged.HasValue);

        if (isLogged == false)
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        LogEventRequest checkEmail = new();
        checkEmail.SetEventKey("CHECK_EMAIL");
        checkEmail.SetEventAttribute("Username", emailToResetPassword);

        //to check the response of userdata
        string temp_response = string.Empty;
        // Maps the reply to three markers. An error, or a missing Found flag, counts as "ERROR".
        // The empty string stays as the pending state that the wait below checks.
        checkEmail.Send(_response =>
        {
            if (_response.HasErrors || _response.ScriptData.GetBoolean("Found") == null)
            {
                temp_response = "ERROR";
            }
            else
            {
                if (_response.ScriptData.GetBoolean("Found") == true)
                    temp_response = "Found";
                else temp_response = "Not found";
            }
        });

        yield return new WaitWhile(() => temp_response == string.Empty);
        Debug.Log("cuisadnaijbn");

        isLogged = null;
        switch (temp_response)
        {
            case "ERROR":
                ShowError("Connection lost.", errorColor);
                break;

            case "Found":
                // The code is generated and emailed 0.5 s later, and only for a matching account.
                // UI interactions are re-enabled below before this delayed call runs.
                UtilitiesGen.CallMethod(0.5f, () =>
                {
                    GenerateRandomCode();
                    SendEmail(emailToResetPassword);
                });
                break;

            case "Not found":
                ShowError("There are no accounts registered with this email.", errorColor);
                break;
        }

        EventManager.Invoke(Topic.EnableUiInteractions);
    }
    
    private IEnumerator ChangePasswordCO(string _newPassword)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        string globalContent = string.Empty;

        //this request get the user password, saved inside the scriptData
        LogEventRequest passwordRequest = new();
        passwordRequest.SetEventKey("RECOVERY_PASSWORD");
        passwordRequest.SetEventAttribute("Username", emailToResetPassword);
        passwordRequest.Send(_response =>
        {
            // On success this holds the raw ScriptData JSON text, which is parsed by hand below.
            globalContent = _response.HasErrors ? "ERROR" : _response.ScriptData.JSON;
        });

        yield return new WaitWhile(() => globalContent == string.Empty);

        if (globalContent == "ERROR")
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        string temp = string.Empty;
        string outPassword = string.Empty;

        //get encrypted password from the ScriptData json
        temp = globalContent.Substring(globalContent.IndexOf("Password\"", System.StringComparison.Ordinal) + "Password".Length + "\":\"".Length);
        outPassword = temp.Substring(0, temp.IndexOf("\"", System.StringComparison.Ordinal));

        Debug.Log("Crypted password retrieved\n");

        //if the account is in a authenticate state, the request will logout
        bool? isLogged = null;
        LogEventRequest logOut = new();
        logOut.SetEventKey("LOG_OUT");
        // Ends the service-account session from CheckEmailCO before signing in as the user.
        logOut.Send(_response => { isLogged = !_response.HasErrors; });

        yield return new WaitWhile(() => isLogged.HasValue == false);

        if (isLogged.HasValue && isLogged.Value == false)
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        Debug.Log("Shared recovery password account is logged out\n");
        isLogged = null;

        //authentication (needed in order to call the changeuserdetailsrequest)
        bool otherDeviceIsConnected = false;
        AuthenticationRequest logInRecovery = new();
        logInRecovery.SetUserName(emailToResetPassword);
        // The stored value is decrypted and used as the user's current password for this sign-in.
        logInRecovery.SetPassword(EncryptionHelper.Decrypt(outPassword));

        logInRecovery.Send(_response =>
        {
            isLogged = !_response.HasErrors;

            // An ALREADY_LOGGED_IN error is reported separately through the ShowErrorText event
            // rather than the local error text.
            if (_response.HasErrors && _response.Errors.JSON.Contains("ALREADY_LOGGED_IN"))
                otherDeviceIsConnected = true;
        });

        yield return new WaitWhile(() => isLogged.HasValue == false);

        if (otherDeviceIsConnected)
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "You need to log out from other connected devices to reset your password.");
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        if (isLogged.HasValue && isLogged.Value == false)
        {
            // A failed sign-in is reported as a lost connection only when the device has no
            // network; otherwise a generic message is shown.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Connection lost.");
                EventManager.Invoke(Topic.EnableUiInteractions);
                yield break;
            }

            ShowError("Password cannot be reset.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        isLogged = null;
        bool? passwordChanged = null;

        //this request changes the password of the authentication request done before
        ChangeUserDetailsRequest changePassword = new();
        // Applies to the session just opened as the user, which is why that sign-in has to succeed
        // first.
        changePassword.SetNewPassword(_newPassword);

        changePassword.Send((_response) =>
        {
            passwordChanged = !_response.HasErrors;
        });

        yield return new WaitWhile(() => passwordChanged.HasValue == false);

        if (passwordChanged.HasValue && passwordChanged.Value == false)
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        passwordChanged = null;

        Debug.Log($"{emailToResetPassword} has changed password\n");

        //Backup password saved in ScriptData
        LogEventRequest emailBackupPass = new LogEventRequest();
        // Saves the new password encrypted with the same helper whose Decrypt is applied to the
        // RECOVERY_PASSWORD value above.
        emailBackupPass.SetEventKey("SAVE_USER");
        emailBackupPass.SetEventAttribute("Username", emailToResetPassword).SetEventAttribute("Password", EncryptionHelper.Encrypt(_newPassword));

        emailBackupPass.Send((_response) =>
        {
            passwordChanged = !_response.HasErrors;
        });

        yield return new WaitWhile(() => passwordChanged.HasValue == false);

        if (passwordChanged.HasValue && passwordChanged.Value == false)
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        passwordChanged = null;

        // this request logout the new authenticated request
        LogEventRequest logOut2 = new();
        logOut2.SetEventKey("LOG_OUT");
        logOut2.Send((_response) =>
        {
            passwordChanged = !_response.HasErrors;
        });

        yield return new WaitUntil(() => passwordChanged.HasValue);

        if (passwordChanged.HasValue && passwordChanged.Value == false)
        {
            ShowError("Connection lost.", errorColor);
            EventManager.Invoke(Topic.EnableUiInteractions);
            yield break;
        }

        // Shown in confirmColor, so there is no shake or vibration.
        ShowError("Password has been reset. ✓", confirmColor);

        // Local files are deleted first. The 1.5 s wait uses real time, so it is unaffected by
        // timeScale. The phase resets 0.4 s after the login panel is shown.
        EventManager.Invoke(GameSparksTopics.DeleteAllLocalFiles);
        yield return new WaitForSecondsRealtime(1.5f);

        EventManager.Invoke(AuthenticationFeedbackTopics.ShowLoginPanel);
        UtilitiesGen.CallMethod(0.4f, delegate { Phase = 0; });

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    #endregion
}
