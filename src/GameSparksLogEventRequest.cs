/*
 * Uploads the player's local save files to GameSparks and logs the player out. The Push extension
 * reads each named JSON file from the current save slot folder, decrypts it and attaches it as an
 * event attribute; PushAllSaveData builds a SAVE_DATA event with a save counter and slot number,
 * sends it and waits until the response callback sets the shared pushed flag. LogoutPlayerCO first
 * runs a regular push, reads pushed to decide whether to continue, then sends LOG_OUT and, on
 * success, deletes local saves and returns to the authentication scene. Three event topics start
 * these coroutines.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Package.EventManager;
using Package.EventManager.Implementation;
using Package.CustomLibrary;
using Package.CustomLibrary.Implementation;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public static class LogEventRequestAdditionalFunctions
{
    /// <summary>
    /// Chainable: returns the same request. Each code maps to
    /// persistentDataPath/Save/Data_&lt;slot&gt;/&lt;code&gt;.json, and codes whose file does not
    /// exist are skipped without notice.
    /// </summary>
    public static LogEventRequest Push(this LogEventRequest _request, params string[] _shortCodes)
    {
        for (int i = 0; i < _shortCodes.Length; i++)
        {
            string path = Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) + "/" + _shortCodes[i] + ".json";
            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path, System.Text.Encoding.UTF8);
                string jsonString = EncryptionHelper.Decrypt(sr.ReadToEnd());
                sr.Close();
                
                // The attribute name is the code with every "Data" removed, so DeckBuilderData
                // becomes DeckBuilder while PlayerStats stays PlayerStats.
                _request.SetEventAttribute(_shortCodes[i].Replace("Data", string.Empty), jsonString);
            }
        }
        return _request;
    }
}

public class GameSparksLogEventRequest : ManagerBaseClass
{
    /// <summary>
    /// Null while a SAVE_DATA request is in flight, then true or false from the response;
    /// LogoutPlayerCO reads it after its push.
    /// </summary>
    bool? pushed;

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(GameSparksPersistentTopics.PushAllSaveData, false);
        EventManager.AddEvent<Coroutine>(GameSparksPersistentTopics.InitializationPush, TopicType.Function, false);
        EventManager.AddEvent<Coroutine>(GameSparksPersistentTopics.LogoutRequest, TopicType.Function, false);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(GameSparksPersistentTopics.PushAllSaveData, () => StartCoroutine(PushAllSaveData(false)));
        // Returns the started Coroutine so the caller can yield until the initialization push
        // finishes.
        EventManager.AddListener<Coroutine>(GameSparksPersistentTopics.InitializationPush, () => StartCoroutine(PushAllSaveData(true)));
        EventManager.AddListener<Coroutine>(GameSparksPersistentTopics.LogoutRequest, LogoutPlayer);
    }

    IEnumerator PushAllSaveData(bool _isInitialization)
    {
        if (!_isInitialization)
        {
            // A regular push bumps the local save counter first, so it grows even when the upload
            // below is skipped for being offline or unauthenticated.
            long counter = 0;
            TryToParse(EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).LocalSaveCounter, out counter);
            counter++;
            EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).LocalSaveCounter = counter.ToString();
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            EventManager.Invoke(OfflineModeTopics.ShowOfflineFeedback);
            yield break;
        }

        // Without authentication the coroutine ends silently, and pushed keeps whatever value it
        // already held.
        if(GS.Authenticated == false)
        {
            yield break;
        }

        pushed = null;
        string temp_remoteCounter = string.Empty;

        if (!_isInitialization)
        {
            // The count sent is the stored remote counter plus one, so "7" sends "8"; it is
            // written back to RemoteSaveCounter only in the success callback.
            long counter = 0;
            TryToParse(EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).RemoteSaveCounter, out counter);
            counter++;
            temp_remoteCounter = counter.ToString();
        }
        else
        {
            // On initialization the count is the LocalSaveCounter read from this slot's
            // PlayerStats.json on disk, or "0" when the file is missing.
            string path = Application.persistentDataPath + "/Save/Data_" + EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion) + "/" + "PlayerStats.json";
            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path, System.Text.Encoding.UTF8);
                string jsonString = EncryptionHelper.Decrypt(sr.ReadToEnd());
                sr.Close();

                temp_remoteCounter = Package.CustomLibrary.Implementation.UtilitiesGen.JsonHelper.FromJson<PlayerStats>(jsonString).LocalSaveCounter;
            }
            else
            {
                temp_remoteCounter = "0";
            }
        }


        LogEventRequest request = new LogEventRequest();
        request.SetEventKey("SAVE_DATA");
        request.SetEventAttribute("Count", temp_remoteCounter);
		request.SetEventAttribute("Slot", EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion).ToString());
        request.Push(new string[] { "DeckBuilderData", "DungeonChooseData", "DungeonGameData", "InnData", "InventoryShopData", "PlayerAbilities", "PlayerEconomy", "PlayerStats", "DungeonSettings", "SecretDungeonSettings" });
        // Regular pushes include Achievements only on platforms other than Android and iPhone.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            request.Push(new string[] { "Achievements" });
        }

        request.Send((response) =>
        {
            pushed = !response.HasErrors;
            if (response.HasErrors)
            {
                // Failures of the initialization's first request are not shown to the player; the
                // second request reports its own failures.
                if (!_isInitialization)
                {
                    EventManager.Invoke(OfflineModeTopics.ShowOfflineFeedback);

                    Debug.LogError("[GameSparks] error saving player data:\n" + response.Errors.JSON);
                }
            }
            else
            {
                if (!_isInitialization)
                {
					EventManager.Invoke(OfflineModeTopics.HideOfflineFeedback);

                    Debug.Log("GameSparks: save data has been pushed successfully." + "\n");

                    EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).RemoteSaveCounter = temp_remoteCounter;
                }
            }
        });

        // Suspends until the callback fires; if it never does, this coroutine and any logout
        // waiting on it stay suspended.
        yield return new WaitWhile(() => pushed == null);

        if (_isInitialization)
        {
            // Initialization sends a second SAVE_DATA event with the same count, and this one
            // always includes Achievements whatever the platform.
            pushed = null;
            request = new LogEventRequest();
            request.SetEventKey("SAVE_DATA");
            request.SetEventAttribute("Count", temp_remoteCounter);
			request.SetEventAttribute("Slot", EventManager.Invoke<int>(SaveVersionTopics.GetSaveVersion).ToString());
            request.Push(new string[] { "DeckBuilderData", "DungeonChooseData", "DungeonGameData", "InnData", "InventoryShopData", "PlayerAbilities", "PlayerEconomy", "PlayerStats", "DungeonSettings", "SecretDungeonSettings", "Achievements" });
            request.Send((response) =>
            {
                pushed = !response.HasErrors;
                if (response.HasErrors)
                {
                    EventManager.Invoke(OfflineModeTopics.ShowOfflineFeedback);

                    Debug.LogError("[GameSparks] error saving player data:\n" + response.Errors.JSON);
                }
                else
                {
					EventManager.Invoke(OfflineModeTopics.HideOfflineFeedback);

					Debug.Log("GameSparks: save data has been pushed successfully." + "\n");
                }
            });

            yield return new WaitWhile(() => pushed == null);
        }

        // Short pause before the coroutine completes, so anything yielding on it resumes 0.2
        // seconds after the last response.
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Yields 0 and logs an error when value is null or not a valid long, so a bad counter restarts
    /// from 1 after the caller's increment.
    /// </summary>
    static void TryToParse(string value, out long number)
    {
        bool result = long.TryParse(value, out number);
        if (!result || value == null)
        {
            Debug.LogError("NON RIESCO A PARSARLO" + "\n");
            number = 0;
        }
    }

    #region LOGOUT

    /// <summary>
    /// Returns the Coroutine so a LogoutRequest caller can yield on the whole logout.
    /// </summary>
    Coroutine LogoutPlayer()
	{
		return StartCoroutine(LogoutPlayerCO());
	}

	IEnumerator LogoutPlayerCO()
	{
        EventManager.Invoke(Topic.DisableUiInteractions);

        yield return StartCoroutine(PushAllSaveData(false));

        // Stops with the UI re-enabled and an error feedback when offline or when the push
        // reported an error.
        if (Application.internetReachability.Equals(NetworkReachability.NotReachable) || pushed == false)
        {
            EventManager.Invoke(Topic.EnableUiInteractions);
            EventManager.Invoke(LoadingCard_Topics.HideFeedback);
            EventManager.Invoke(InnErrorQuitFeedbackTopics.LogoutErrorFeedback);
            Debug.Log("Cannot disconnect user, check your connection" + "\n");
            yield break;
        }

        bool? isLoggedOut = null;
        new LogEventRequest().SetEventKey("LOG_OUT").Send((response) =>
        {
            isLoggedOut = !response.HasErrors;
        });
        yield return new WaitWhile(() => isLoggedOut == null);
        if (isLoggedOut == true)
        {
            // Deletes the whole Save folder with every slot's data, not only the current slot.
            string path = Application.persistentDataPath + "/Save";
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

            EventManager.Invoke(LoadingCard_Topics.ShowCardFeedback);
            UtilitiesGen.LoadScene(SceneName.Authentication, UnityEngine.SceneManagement.LoadSceneMode.Single, 2f);

            EventManager.Invoke(Topic.ResetAllLocalSaveData);

            // The music fade is scheduled 2 seconds later.
            UtilitiesGen.CallMethod(2f, () => EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest));

            Debug.Log("User logged out." + "\n");
        }
        else
        {
            // A failed LOG_OUT leaves local saves in place and restores the UI.
            EventManager.Invoke(Topic.EnableUiInteractions);
            EventManager.Invoke(LoadingCard_Topics.HideFeedback);
            EventManager.Invoke(InnErrorQuitFeedbackTopics.LogoutErrorFeedback);
        }
	}
	#endregion
}
