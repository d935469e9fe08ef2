using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Package.CustomLibrary;
using Package.CustomLibrary.Implementation.UtilitiesGen;
using Package.EventManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Script that manages the implementation of <see cref="GameSparks"/> data saving service.
/// </summary>
public class ManagerGameSparks : ManagerBaseClass
{
    /// <summary>
    /// Repository container for fields relative to the credentials input UI.
    /// </summary>
    [Serializable]
    public class RepoGameSparks
    {
        public GameSparksRegistration registration;
        public GameSparksLogin login;
        
        public GameSparksFields fields;

        public CanvasGroup conflict;
        public Button backConflict;
    }

    [Serializable]
    public class GameSparksRegistration
    {
        public InputField email;
        public InputField password;
        public InputField confirmPassword;

        public Button signUp;
    }

    [Serializable]
    public class GameSparksLogin
    {
        public InputField email;
        public InputField password;

        public Button signIn;
    }

    [Serializable]
    public class GameSparksFields
    {
        // ================= Public Variables ==================

        [Range(0.1f, 5f)] public float connectionEvaluationTime = 2f;
        /// <summary>
        /// Minimum length of password in registration.
        /// </summary>
        public int minPasswordLength = 6;
        /// <summary>
        /// Total pull data time.
        /// </summary>
        public float totalPullTime = 10f;

        // ========================= End ==========================
    }

    /// <summary>
    /// Reference to <see cref="RepoGameSparks"/>.
    /// </summary>
    public RepoGameSparks repo;

    // ======================== Private Variables ==========================

    /// <summary>
    /// Used to know whether user is logged in or not.
    /// </summary>
    private static bool? isLogged = null;

    /// <summary>
    /// Used to know whether user input some errors.
    /// </summary>
    private static bool isThereAnInputError = false;

    private static bool otherDeviceIsConnected = false;

    /// <summary>
    /// Player remote saved datas.
    /// </summary>
    private string[] remoteContent;
    private string[] loadedData;

    // ======================= End ===========================



    // ======================== Private Methods ============================

    /// <summary>
    /// Add events.
    /// </summary>
    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<string, int>(GameSparksTopics.GetSaveSlotRequest, TopicType.Function, true);
        EventManager.AddEvent(GameSparksTopics.LoadSlotData, true);

        EventManager.AddEvent<Coroutine, string, string>(GameSparksTopics.LoginRequest, TopicType.Function, true);

        EventManager.AddEvent(GameSparksTopics.DeleteAllLocalFiles, true);
    }

    /// <summary>
    /// Add listeners.
    /// </summary>
    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<string, int>(GameSparksTopics.GetSaveSlotRequest, delegate (int _slotIndex) {
            return remoteContent[_slotIndex];
        });

        EventManager.AddListener(GameSparksTopics.LoadSlotData, OnClickSlotButton);

        EventManager.AddListener<Coroutine, string, string>(GameSparksTopics.LoginRequest, delegate (string _username, string _password) {
            return StartCoroutine(RecoveryLogin(_username, _password));
        });

        EventManager.AddListener(GameSparksTopics.DeleteAllLocalFiles, DeleteAllLocalFiles);
    }

    /// <summary>
    /// Start function.
    /// </summary>
    private IEnumerator Start()
    {
        // Conflict panel button - back
        repo.backConflict.onClick.AddListener(delegate () {
            UtilitiesUI.ObjectDeactivation(repo.conflict, 0f, ConstantValues.FADEOUTTIME);
            if (EventManager.Invoke<int>(AuthenticationFeedbackTopics.GetPhaseRequest) != 0)
            {
                EventManager.Invoke(AuthenticationFeedbackTopics.ResetPasswordResetPhase);
                UtilitiesGen.CallMethod(0.3f, delegate () {
                    EventManager.Invoke(AuthenticationFeedbackTopics.ShowLoginPanel);
                });
            }
            else
            {
                EventManager.Invoke(AuthenticationFeedbackTopics.ManageMainPanel, true);
                UtilitiesGen.CallMethod(0.3f, delegate () {
                    EventManager.Invoke(AuthenticationFeedbackTopics.ShowRegistrationPanel);
                });
            }
        });

        loadedData = new string[] { string.Empty, string.Empty, string.Empty };

        EventManager.Invoke(Topic.EnableUiInteractions);

        if (repo.registration.email == null || repo.registration.password == null || repo.registration.confirmPassword == null
            || repo.registration.signUp == null || repo.login.email == null || repo.login.password == null || repo.login.signIn == null)
        {
            Debug.LogError("A public reference is null, please fix it.\n");

            yield break;
        }

        // Registration button:
        repo.registration.signUp.onClick.AddListener(delegate () {
            RegisterPlayer();
        });

        // Login button:
        repo.login.signIn.onClick.AddListener(delegate () {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Connection lost.");
                return;
            }

            repo.login.signIn.interactable = false;

            StartCoroutine(AutoLogin(repo.login.email.text, repo.login.password.text, LoginType.Manual));
        });

        // If credentials file already exists:
        if (FileExists("Credentials", "txt"))
        {
            yield return StartCoroutine(AutoLogin("empty", "empty", LoginType.Auto));
        }
        else
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ManageMainPanel, true);
            UtilitiesGen.CallMethod(0.3f, delegate () {
                EventManager.Invoke(AuthenticationFeedbackTopics.ShowRegistrationPanel);
            });
        }
    }

    private IEnumerator RecoveryLogin(string _username, string _password)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Connection lost.");
            yield break;
        }

        yield return StartCoroutine(AutoLogin(_username, _password));
    }

    /// <summary>
    /// Manages login process passing credentials.
    /// </summary>
    /// <param name="_username">Player e-mail.</param>
    /// <param name="_password">Player password.</param>
    /// <param name="_type">If manual, user had clicked on "Log In" button, else is auto login.</param>
    /// <returns></returns>
    private IEnumerator AutoLogin(string _username = "empty", string _password = "empty", LoginType _type = LoginType.Auto)
    {
        bool credentialsFileAlreadyExists = _username.Equals("empty") && _password.Equals("empty");

        isThereAnInputError = false;

        CredentialsClass credentials = credentialsFileAlreadyExists ? GetLocalCredentials() : new CredentialsClass(_username, _password);

        // Waiting comprehensive login process...
        yield return LoginPlayer(credentials.username, credentials.password, _type);

        // In case of error:
        if (isLogged == false && isThereAnInputError)
        {
            if (_type == LoginType.Auto)
            {
                DeleteAllLocalFiles();

                EventManager.Invoke(AuthenticationFeedbackTopics.ManageMainPanel, true);
                UtilitiesGen.CallMethod(0.3f, delegate () {
                    EventManager.Invoke(AuthenticationFeedbackTopics.ShowRegistrationPanel);
                });
                Debug.Log("Auto-login: password has been changed from other device.\n");
            }

            repo.login.signIn.interactable = true;
            repo.registration.signUp.interactable = true;

            yield break;
        }

        // We awaiting for checking the current online status of this saved account:
        yield return CheckOnlineStatus();

        // If credentials file does not already exist:
        if (!credentialsFileAlreadyExists)
        {
            // We create credentials local file:
            CreateLocalCredentialsFile(credentials.username, credentials.password);
        }

        // If another devices is already connected...
        if (otherDeviceIsConnected)
        {
            EventManager.Invoke(Topic.DisableUiInteractions);
            otherDeviceIsConnected = false;
            yield return new WaitForSecondsRealtime(1f);
            UtilitiesUI.ObjectActivation(repo.conflict, ConstantValues.FADEINTIME, 0f, 0f);
            EventManager.Invoke(Topic.EnableUiInteractions);
            repo.login.signIn.interactable = true;
            repo.registration.signUp.interactable = true;
            yield break;
        }

        yield return LoginPlayer(credentials.username, credentials.password, _type);

        // Awaiting of data being pulled...
        yield return PullSaveData();

        // If successfully logged:
        if (isLogged == true && Application.internetReachability != NetworkReachability.NotReachable)
        {
            File.WriteAllText(Application.persistentDataPath + "/Email.txt", credentials.username);

            // We write online files into local ones:
            yield return StartCoroutine(CompareRemoteToLocalSaveData());
        }

        EventManager.Invoke(SaveSlotsTopics.SlotsInitialization); // When the button is created, it sets the listener to save game
        EventManager.Invoke(SaveSlotsTopics.ShowSlotsPanel); // We show slots panel
    }

    private void OnClickSlotButton()
    {
        UtilitiesGen.CallMethod(0.5f, EndNode);
    }

    /// <summary>
    /// Manages login operation on <see cref="GameSparks"/> server side.
    /// </summary>
    /// <param name="_email">Saved email.</param>
    /// <param name="_password">Saved password.</param>
    /// <param name="_type">Is this operation manual (used 'Log In' button or auto)?.</param>
    /// <returns></returns>
    private IEnumerator LoginPlayer(string _email, string _password, LoginType _type)
    {
        isThereAnInputError = false;

        // If the login is manual and the credentials are empty...
        if (_type == LoginType.Manual && (repo.login.email.text == string.Empty || repo.login.password.text == string.Empty
            || _email == string.Empty || _password == string.Empty))
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "You must fill in all fields.");
            isLogged = false;
            isThereAnInputError = true;

            yield break;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isLogged = false;
            yield break;
        }

        isLogged = null;
        AuthenticationRequest request = new AuthenticationRequest();
        request
            .SetUserName(_email)
            .SetPassword(_password)
            .Send(delegate (AuthenticationResponse _response)
            {
                isLogged = !_response.HasErrors;
                // If login fails...
                if (_response.HasErrors)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Connection lost.");
                        return;
                    }

                    EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Credentials are wrong.");
                    isThereAnInputError = true;
                    return;
                }

                SaveNewUser(_email, _password);

                EventManager.Invoke(AuthenticationFeedbackTopics.ConfirmSignUp);
            });

        yield return new WaitWhile(() => isLogged == null);
    }

    /// <summary>
    /// Manages online status checking of player but does not starts couroutine.
    /// </summary>
    /// <returns></returns>
    private Coroutine CheckOnlineStatus()
    {
        return StartCoroutine(CheckOnlineStatusCO());
    }

    /// <summary>
    /// Checks player online status in his save cloud collection.
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckOnlineStatusCO()
    {
        otherDeviceIsConnected = false;

        string playerId = GS.Instance.GSPlatform.UserId;
        bool? temp_isOnline = false;
        bool? temp_isLogged = null;

        // We create a request to server for acting with deafult credentials:
        AuthenticationRequest logInRequest = new AuthenticationRequest();
        logInRequest
            .SetUserName("noreply@service.example")
            .SetPassword(EncryptionHelper.Decrypt(""))
            .Send(delegate (AuthenticationResponse _response) {
                temp_isLogged = !_response.HasErrors;
            });

        // We await for the response to return:
        yield return new WaitWhile(() => temp_isLogged == null);

        // If credentials are wrong:
        if (temp_isLogged == false)
        {
            isLogged = false;
            yield break;
        }

        temp_isLogged = null;

        // We create a request to server in order to know whether the player is online or not:
        LogEventRequest checkRequest = new LogEventRequest();
        checkRequest
            .SetEventKey("GET_ONLINE_STATUS")
            .SetEventAttribute("PLAYER_ID", playerId)
            .Send(delegate (LogEventResponse _response) {
                temp_isLogged = !_response.HasErrors;
                temp_isOnline = _response.ScriptData.GetBoolean("isOnline");
            });

        // We await for the response to return:
        yield return new WaitWhile(() => temp_isLogged == null);
        // If there is a problem with the authentication...
        if (temp_isLogged == false)
        {
            isLogged = false;
            yield break;
        }

        if (temp_isOnline == null)
        {
            Debug.LogError("Cloud variable 'isOnline' not found.\n");
            isLogged = false;
            yield break;
        }

        Debug.Log("Online status: " + temp_isOnline.ToString().ToLower() + "\n");

        if (temp_isOnline == true)
        {
            otherDeviceIsConnected = true;
        }
    }

    /// <summary>
    /// Manage register process on <see cref="GameSparks"/> server side.
    /// </summary>
    private void RegisterPlayer()
    {
        // Check integrity of fields:
        if (repo.registration.email.text.Equals(string.Empty) || repo.registration.password.text.Equals(string.Empty) || repo.registration.confirmPassword.text.Equals(string.Empty))
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "You must fill in all fields.");
            return;
        }
        
        // We create a regex for email format
        Regex emailRegex = new Regex("^[\\w.-]+@(?=[a-z\\d][^.]*\\.)[a-z\\d.-]*(?<![.-])$", RegexOptions.IgnoreCase);
        // We check if input email respects the regex
        if (!emailRegex.IsMatch(repo.registration.email.text))
        {
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "E-mail not valid.");
            return;
        }

        if (repo.registration.password.text.Length < repo.fields.minPasswordLength)
        {
            // Print of feedback:
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Your password must be at least " + repo.fields.minPasswordLength + " characters long.");
            return;
        }

        if (!repo.registration.password.text.Equals(repo.registration.confirmPassword.text))
        {
            // Print of feedback:
            EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "Passwords do not match.");
            return;
        }

        repo.registration.signUp.interactable = false;

        RegistrationRequest request = new RegistrationRequest();
        request
            .SetDisplayName("Unavailable")
            .SetUserName(repo.registration.email.text)
            .SetPassword(repo.registration.password.text)
            .Send(delegate (RegistrationResponse _response)
            {
                if (_response.NewPlayer == null)
                {
                    Debug.LogError("GameSparks: '_response.NewPlayer' is null.\n");
                    repo.registration.signUp.interactable = true;
                    return;
                }

                // If success:
                if (_response.NewPlayer == true)
                {
                    EventManager.Invoke(AuthenticationFeedbackTopics.ConfirmSignUp);

                    DeleteAllLocalFiles();
                    SaveNewUser(repo.registration.email.text, repo.registration.password.text);
                    CreateLocalCredentialsFile(repo.registration.email.text, repo.registration.password.text);

                    StartCoroutine(AutoLogin());
                    return;
                }
                
                repo.registration.signUp.interactable = true;
                EventManager.Invoke(AuthenticationFeedbackTopics.ShowErrorText, "This user already exists.");
            });
    }

    /// <summary>
    /// Deletes all local files in directory: "Application.persistentDataPath/Save".
    /// </summary>
    private void DeleteAllLocalFiles()
    {
        string path = Application.persistentDataPath + "/Save";

        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }

    /// <summary>
    /// Manages request to server side for saving in a collection player e-mail and password.
    /// </summary>
    /// <param name="_username">Player e-mail.</param>
    /// <param name="_password">Player password.</param>
    private void SaveNewUser(string _username, string _password)
    {
        LogEventRequest request = new LogEventRequest();
        request
            .SetEventKey("SAVE_USER")
            .SetEventAttribute("Username", _username == string.Empty ? "null" : _username)
            .SetEventAttribute("Password", _password == string.Empty ? "null" : EncryptionHelper.Encrypt(_password))
            .Send(delegate (LogEventResponse _response)
            {
                if (_response.HasErrors)
                {
                    Debug.LogError("Credentials cannot be saved on GameSparks collection, check your connection\n");
                    return;
                }

                Debug.Log("Credentials has been saved on GameSparks collection\n");
            });
    }

    /// <summary>
    /// Gets user email and password from 'Save/Data_n/Credentials.txt' directory file.
    /// </summary>
    /// <returns>Returns a class of credentials.</returns>
    private CredentialsClass GetLocalCredentials()
    {
        string localCredentials = File.ReadAllText(Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) +
            "/Credentials.txt");
        localCredentials = EncryptionHelper.Decrypt(localCredentials);
        string email = string.Empty;
        string password = string.Empty;
        byte passwordIndex = 0;

        for (int i = 0; i < localCredentials.Length; i++)
        {
            if (localCredentials[i].Equals(' '))
            {
                passwordIndex = (byte)++i;
                break;
            }

            email += localCredentials[i];
        }

        for (int i = passwordIndex; !i.Equals(localCredentials.Length); i++)
        {
            password += localCredentials[i];
        }

        return new CredentialsClass(email, password);
    }

    /// <summary>
    /// Manages creation of credentials file in .txt format.
    /// </summary>
    /// <param name="_username">Player e-mail.</param>
    /// <param name="_password">Player password.</param>
    private void CreateLocalCredentialsFile(string _username, string _password)
    {
        for (int i = 0; i < 3; i++)
        {
            DirectoryInfo downloadDirectory = new DirectoryInfo(Application.persistentDataPath + "/Save/Data_" + i);

            if (!downloadDirectory.Exists)
            {
                Debug.Log("Creating subdirectory\n");
                downloadDirectory.Create();
            }

            File.WriteAllText(Application.persistentDataPath + "/Save/Data_" + i + "/Credentials.txt",
                EncryptionHelper.Encrypt(_username + " " + _password));
        }
    }

    /// <summary>
    /// Pulls player save data from <see cref="GameSparks"/> collections.
    /// </summary>
    private Coroutine PullSaveData()
    {
        return StartCoroutine(PullSaveDataCO());
    }

    /// <summary>
    /// Pulls player save data from <see cref="GameSparks"/> collections.
    /// </summary>
    private IEnumerator PullSaveDataCO()
    {
        remoteContent = new string[3];
        string globalContent = string.Empty;

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            LogEventRequest pullRequest = new LogEventRequest();
            pullRequest
                .SetEventKey("LOAD_DATA")
                .Send(delegate (LogEventResponse _response) {
                    if (_response.HasErrors)
                    {
                        Debug.LogError("Pulling errors: \n" + _response.Errors.JSON);
                        globalContent = "ERROR";
                        return;
                    }

                    if (!globalContent.Equals("ERROR"))
                    {
                        globalContent = _response.ScriptData.JSON;
                    }
                });

            float seconds = 0f;

            while (seconds < repo.fields.totalPullTime && globalContent == string.Empty)
            {
                seconds += Time.deltaTime;
                yield return null;
            }

            if (seconds >= repo.fields.totalPullTime)
            {
                globalContent = "ERROR";
            }
        } 
        else
        {
            globalContent = "ERROR";
        }

        Action<int> SetRemoteContent = delegate { };
        if (globalContent.Equals("ERROR"))
        {
            SetRemoteContent += delegate (int _index) {
                remoteContent[_index] = string.Empty;
            };
        }
        else
        {
            // Sets the content for distinct save slots.
            SetRemoteContent += delegate (int _index) {
                remoteContent[_index] = GetSlotContent(_index, globalContent);
                if (!remoteContent[_index].Equals("\"Test\":\"Pull\""))
                {
                    Debug.Log("Slot_" + _index + ":\n" + remoteContent[_index] + "\n");
                }
            };
        }

        // We set content for save slots.
        foreach (byte index in new byte[] { 0, 1, 2 })
        {
            SetRemoteContent(index);
        }
    }

    /// <summary>
    /// Gets slot content passing as parameters the save slot index and the global content.
    /// </summary>
    /// <param name="_slotIndex">Save slot index.</param>
    /// <param name="_globalContent">Global remote content.</param>
    /// <returns>Returns a string value of slot content.</returns>
    private string GetSlotContent(int _slotIndex, string _globalContent)
    {
        string remoteKeyword = "Slot_" + _slotIndex + "\":{";
        int index = _globalContent.IndexOf(remoteKeyword, StringComparison.Ordinal) + remoteKeyword.Length;
        int bracketIndex = 0;
        string slotContent = string.Empty;

        // We check every char from the brace after "{" to the brace after "}".
        for (int i = index; i < _globalContent.Length; i++)
        {
            // If the char is "{", we increment the brace counter.
            if (_globalContent[i].Equals('{'))
            {
                bracketIndex++;
            }
            else if (_globalContent[i].Equals('}'))
            {
                bracketIndex--;
            }

            // Closing condition, we already got the whole slot content.
            if (bracketIndex < 0)
            {
                break;
            }

            // We add the char to the string content
            slotContent += _globalContent[i];
        }

        // We return the string content.
        return slotContent;
    }

    /// <summary>
    /// Write all remote json file into local ones.
    /// </summary>
    private void WriteRemoteDatasIntoLocalFiles()
    {
        PlayerDataFileName[] playerEnumArray = UtilitiesGen.GetEnumValues<PlayerDataFileName>();
        for (int i = 0; i < playerEnumArray.Length; i++)
        {
            if (playerEnumArray[i].Equals(PlayerDataFileName.Credentials))
            {
                continue;
            }
            WriteSpecificRemoteData(playerEnumArray[i], GetSaveContent(playerEnumArray[i].ToString()));
        }

        GameDataFileName[] gameEnumArray = UtilitiesGen.GetEnumValues<GameDataFileName>();
        for (int i = 0; i < gameEnumArray.Length; i++)
        {
            WriteSpecificRemoteData(gameEnumArray[i], GetSaveContent(gameEnumArray[i].ToString().Replace("Data", string.Empty)));
        }
        
        loadedData[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)] = "REMOTE";
    }

    /// <summary>
    /// Writes remote data in specified file.
    /// </summary>
    /// <param name="_fileName">Name of the file.</param>
    /// <param name="_remoteData">Remote content.</param>
    private void WriteSpecificRemoteData(Enum _fileName, string _remoteData)
    {
        if (_remoteData == string.Empty)
        {
            Debug.LogWarning(_fileName + " non ha un salvataggio remoto?\n" + _remoteData);
            return;
        }
        string path = Application.persistentDataPath + "/Save/Data_" + (EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion));
        DirectoryInfo info = new DirectoryInfo(path);
        if (!info.Exists)
        {
            info.Create();
        }

        string encrypter = EncryptionHelper.Encrypt(_remoteData);
        StreamWriter writer = new StreamWriter(path + "/" + _fileName + ".json", false, Encoding.UTF8, 65536);
        writer.Write(encrypter);
        writer.Close();
    }

    /// <summary>
    /// Compares remote data to local files, takes the correct one.
    /// </summary>
    /// <returns>Returns "null".</returns>
    private IEnumerator CompareRemoteToLocalSaveData()
    {
        for (int slotIndex = 0; slotIndex < 3; slotIndex++)
        {
            EventManager.Invoke(SaveVersionTopics.SetSaveVersion, slotIndex);

            // In remote data is loaded dungeon progress
            if (remoteContent[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)].Contains(nameof(PlayerDataFileName.DungeonSettings)))
            {
                Debug.Log("Slot_" + slotIndex + ": Remote " + nameof(PlayerDataFileName.DungeonSettings) + " data exists\n");

                // In local data is loaded dungeon progress
                if (FileExists(nameof(PlayerDataFileName.DungeonSettings), "json"))
                {
                    Debug.Log("Slot_" + slotIndex + ": Local " + nameof(PlayerDataFileName.DungeonSettings) + " data exists\n");

                    DungeonStatistic[] localDungeons = UtilitiesGen.ReadingByFile<DungeonStatistic[]>(PlayerDataFileName.DungeonSettings);
                    DungeonStatistic[] remoteDungeons = JsonHelper.FromJson<DungeonStatistic[]>(GetSaveContent(nameof(PlayerDataFileName.DungeonSettings)));

                    int valueLocalProgress = 0;
                    int valueRemoteProgress = 0;

                    if (localDungeons.Length == remoteDungeons.Length)
                    {
                        Debug.Log("Number remote dungeons = number local dungeons\n");

                        valueLocalProgress = localDungeons.Sum(t => t.CompletionPercent);
                        valueRemoteProgress = remoteDungeons.Sum(t => t.CompletionPercent);

                        if (valueRemoteProgress > valueLocalProgress)
                        {
                            Debug.Log("Remote progress > local progress\n" + nameof(WriteRemoteDatasIntoLocalFiles) + "();");

                            WriteRemoteDatasIntoLocalFiles();
                        }
                        else if (valueRemoteProgress < valueLocalProgress)
                        {
                            Debug.Log("Remote progress < local progress\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush);");

                            // Puts local content on remote data collection.
                            yield return InitializationPush();
                        }
                        else
                        {
                            PlayerStats localPlayerStats = null;
                            string filePath = Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) + "/PlayerStats.json";

                            // In local data is loaded player statistic data
                            if (File.Exists(filePath))
                            {
                                StreamReader reader = new StreamReader(filePath, Encoding.UTF8);
                                string content = EncryptionHelper.Decrypt(reader.ReadToEnd());

                                reader.Close();

                                localPlayerStats = JsonHelper.FromJson<PlayerStats>(content);
                            }
                            else
                            {
                                localPlayerStats = null;
                            }

                            // In remote data is loaded player statistic data and remote counter is greater or equal to local counter
                            if (remoteContent[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)].Contains("Count") &&
                                localPlayerStats != null && int.Parse(GetSaveContent("Count")) >= int.Parse(localPlayerStats.LocalSaveCounter))
                            {
                                Debug.Log("C remote >= C local\n" + nameof(WriteRemoteDatasIntoLocalFiles) + "();");

                                WriteRemoteDatasIntoLocalFiles();
                            }
                            else
                            {
                                Debug.Log("C remote < C local\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush);");

                                yield return InitializationPush();
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Number remote dungeons != local dungeons\n");

                        // Loops only for the least length array
                        for (int i = 0; i < Mathf.Min(localDungeons.Length, remoteDungeons.Length); i++)
                        {
                            valueLocalProgress += localDungeons[i].CompletionPercent;
                            valueRemoteProgress += remoteDungeons[i].CompletionPercent;
                        }

                        if (valueRemoteProgress > valueLocalProgress)
                        {
                            Debug.Log("Remote progress > local progress\n" + nameof(WriteRemoteDatasIntoLocalFiles) + "();");

                            WriteRemoteDatasIntoLocalFiles();
                        }
                        else if (valueRemoteProgress < valueLocalProgress)
                        {
                            Debug.Log("Remote progress < local progress\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush);");

                            // Puts local content on remote data collection.
                            yield return InitializationPush();
                        }
                        else if (remoteDungeons.Length > localDungeons.Length)
                        {
                            Debug.Log("Remote progress = local progress\n" + nameof(WriteRemoteDatasIntoLocalFiles) + "();");

                            WriteRemoteDatasIntoLocalFiles();
                        }
                        else
                        {
                            Debug.Log("Remote progress = local progress\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush);");

                            // Puts local content on remote data collection.
                            yield return InitializationPush();
                        }
                    }
                }
                else
                {
                    Debug.Log("Slot_" + slotIndex + ": Local " + nameof(PlayerDataFileName.DungeonSettings) + " data NOT exists\n");

                    WriteRemoteDatasIntoLocalFiles();
                }
            }
            // In remote data is NOT loaded dungeon progress
            else
            {
                // In local data is loaded dungeon progress
                if (FileExists(nameof(PlayerDataFileName.DungeonSettings), "json"))
                {
                    Debug.Log("Local " + nameof(PlayerDataFileName.DungeonSettings) + " data exists\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush");
                    
                    // Puts local content on remote data collection.
                    yield return InitializationPush();
                }
                else
                {
                    PlayerStats localPlayerStats = null;
                    string filePath = Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) + "/PlayerStats.json";

                    // In local data is loaded player statistic data
                    if (File.Exists(filePath))
                    {
                        StreamReader reader = new StreamReader(filePath, Encoding.UTF8);
                        string content = EncryptionHelper.Decrypt(reader.ReadToEnd());

                        reader.Close();

                        localPlayerStats = JsonHelper.FromJson<PlayerStats>(content);
                    }
                    else
                    {
                        localPlayerStats = new PlayerStats();
                    }

                    // In remote data is loaded player statistic data
                    if (remoteContent[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)].Contains("Count"))
                    {
                        Debug.Log("(Remote Counter) " + int.Parse(GetSaveContent("Count")) + " .. " + int.Parse(localPlayerStats.LocalSaveCounter) + " (Local Counter)\n");

                        // If remote counter is greater or equal to local counter
                        if (int.Parse(GetSaveContent("Count")) >= int.Parse(localPlayerStats.LocalSaveCounter))
                        {
                            // Writes remote file into local.
                            Debug.Log("Remote progress = local progress\n" + nameof(WriteRemoteDatasIntoLocalFiles) + "();");

                            WriteRemoteDatasIntoLocalFiles();
                        }
                        else
                        {
                            // Puts local content on remote data collection.
                            yield return InitializationPush();

                            Debug.Log("Remote progress = local progress\nEventManager.Invoke(GameSparksPersistentTopics.InitializationPush);");
                        }
                    }
                }
            }
        }

        yield return new WaitForSecondsRealtime(0.4f);
    }

    private Coroutine InitializationPush()
    {
        return StartCoroutine(InitializationPushCO());
    }

    private IEnumerator InitializationPushCO()
    {
        loadedData[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)] = "LOCAL";
        
        yield return EventManager.Invoke<Coroutine>(GameSparksPersistentTopics.InitializationPush);

        EventManager.Invoke(SaveSlotsTopics.ShowLocalProgress, EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion));
    }

    /// <summary>
    /// Verifies if a file already exists.
    /// </summary>
    /// <param name="_fileName">Name of the file.</param>
    /// <param name="_extension">Extension of the file.</param>
    /// <returns>Returns a bool value of existing.</returns>
    private bool FileExists(string _fileName, string _extension)
    {
        return File.Exists(Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) + "/" + _fileName + "." + _extension);
    }

    /// <summary>
    /// Gets remote save content by passing the shortcode.
    /// </summary>
    /// <param name="_shortCode">Name of the remote file.</param>
    /// <returns>Returns a string in Json format.</returns>
    private string GetSaveContent(string _shortCode)
    {
        string globalCodeContent = remoteContent[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)];
        if (!globalCodeContent.Contains(_shortCode))
        {
            return string.Empty;
        }

        string auxReturn = string.Empty;

        if (_shortCode.Equals("Count"))
        {
            auxReturn = globalCodeContent.Substring(globalCodeContent.IndexOf(_shortCode + "\"", StringComparison.Ordinal) + _shortCode.Length + "\":\"".Length);

            return auxReturn.Substring(0, auxReturn.IndexOf("\"", StringComparison.Ordinal));
        }

        auxReturn = globalCodeContent.Substring(globalCodeContent.IndexOf(_shortCode, StringComparison.Ordinal) + _shortCode.Length + "\":\"".Length);
        return auxReturn.Substring(0, auxReturn.IndexOf("}\"", StringComparison.Ordinal) + 1).Replace("\\\"", "\"");
    }

    /// <summary>
    /// Load scene "Loading".
    /// </summary>
    private void EndNode()
    {
        Debug.Log("End node\n");

        EventManager.Invoke(Topic.LoadAllData);

        // Remote data equal to local
        if (loadedData[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)].Equals("REMOTE"))
        {
            EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).LocalSaveCounter = GetSaveContent("Count");
            EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).RemoteSaveCounter =
                EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).LocalSaveCounter;
        }
        else if (loadedData[EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion)].Equals("LOCAL"))
        {
            EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).RemoteSaveCounter =
                EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).LocalSaveCounter;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EventManager.Invoke(OfflineModeTopics.ShowOfflineFeedback);
        }

        UtilitiesGen.LoadScene(SceneName.Preloading);
    }

    // ======================= End ===========================

    #region Utilities

    /// <summary>
    /// Login mode.
    /// </summary>
    private enum LoginType
    {
        Auto,
        Manual,
    }

    /// <summary>
    /// Subclass for storing credentials.
    /// </summary>
    public class CredentialsClass
    {
        public string username;
        public string password;

        public CredentialsClass(string _username, string _password)
        {
            username = _username;
            password = _password;
        }
    }

    #endregion
}
