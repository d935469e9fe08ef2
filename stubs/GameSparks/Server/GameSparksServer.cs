// Stand-in for the GameSparks game server (shut down; not rebuilt) with the game's cloud scripts: it answers each
// request in-process from what GameSparksStore keeps, as the game's callers read the answers.
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Server
{
    /// <summary>
    /// The server: sign-in, registration, password change and the game's events (SAVE_USER, SAVE_DATA, LOAD_DATA,
    /// GET_ONLINE_STATUS, LOG_OUT, CHECK_EMAIL, SEND_EMAIL, RECOVERY_PASSWORD).
    /// </summary>
    internal static class GameSparksServer
    {
        /// <summary>
        /// The id of the player signed in on this device, or null.
        /// </summary>
        public static string SignedInPlayerId()
        {
            GameSparksAccount account = GameSparksStore.Load().SignedIn();
            return account == null ? null : account.PlayerId;
        }

        /// <summary>
        /// Answers a request: reads the store, acts, writes the store, and returns the response object, whose "error"
        /// entry holds the errors by field and whose "scriptData" entry holds what an event's script sent back.
        /// </summary>
        public static GSObject Answer(GSRequest _request)
        {
            string type = _request.Type;
            GSObject response = new GSObject(type.Replace("Request", "Response"));

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return Fail(response, "error", "timeout");
            }

            GameSparksStore store = GameSparksStore.Load();
            GameSparksAccount player = store.SignedIn();

            switch (type)
            {
                case "AuthenticationRequest":
                    SignIn(store, _request, response);
                    break;

                case "RegistrationRequest":
                    Register(store, _request, response);
                    break;

                case "ChangeUserDetailsRequest":
                    if (player == null)
                    {
                        return Fail(response, "authentication", "NOTAUTHORIZED");
                    }
                    // Only the password changes, and the old password is not checked. The
                    // GameSparks request can also change the display name and user name, and it
                    // checks oldPassword before it sets a new password.
                    player.Password = _request.GetString("newPassword");
                    break;

                case "LogEventRequest":
                case "LogChallengeEventRequest":
                    if (player == null)
                    {
                        return Fail(response, "authentication", "NOTAUTHORIZED");
                    }
                    LogEvent(store, player, _request, response);
                    break;

                default:
                    return Fail(response, "@class", "UNKNOWN");
            }

            store.Save();
            return response;
        }

        private static void SignIn(GameSparksStore _store, GSRequest _request, GSObject _response)
        {
            string password = _request.GetString("password");
            GameSparksAccount account = _store.Find(_request.GetString("userName"));
            if (account != null && account.Password == null)
            {
                // A service account's first sign-in records the password the game sends.
                account.Password = password;
            }
            if (account == null || account.Password != password)
            {
                Fail(_response, "DETAILS", "UNRECOGNISED");
                return;
            }

            _store.Devices[GameSparksStore.Device] = account.PlayerId;
            _response.Set("userId", account.PlayerId).Set("displayName", account.DisplayName).Set("newPlayer", false);
        }

        private static void Register(GameSparksStore _store, GSRequest _request, GSObject _response)
        {
            string userName = _request.GetString("userName");
            if (_store.Find(userName) != null)
            {
                Fail(_response, "USERNAME", "TAKEN");
                _response.Set("newPlayer", false);
                return;
            }

            GameSparksAccount account = new GameSparksAccount
            {
                PlayerId = GameSparksStore.NewId(),
                UserName = userName,
                Password = _request.GetString("password"),
                DisplayName = _request.GetString("displayName"),
            };
            _store.Accounts.Add(account);
            _store.Devices[GameSparksStore.Device] = account.PlayerId;
            _response.Set("userId", account.PlayerId).Set("displayName", account.DisplayName).Set("newPlayer", true);
        }

        private static void LogEvent(GameSparksStore _store, GameSparksAccount _player, GSRequest _request, GSObject _response)
        {
            GSData scriptData = new GSData();
            string eventKey = _request.GetString("eventKey");

            switch (eventKey)
            {
                case "SAVE_USER":
                    _store.BackupUsers[_request.GetString("Username")] = _request.GetString("Password");
                    break;

                case "SAVE_DATA":
                    string slot = _request.GetString("Slot") ?? "0";
                    Dictionary<string, string> saved;
                    if (!_player.Slots.TryGetValue(slot, out saved))
                    {
                        saved = new Dictionary<string, string>();
                        _player.Slots[slot] = saved;
                    }
                    foreach (KeyValuePair<string, object> attribute in _request.values)
                    {
                        if (attribute.Key != "@class" && attribute.Key != "eventKey" && attribute.Key != "Slot")
                        {
                            saved[attribute.Key] = attribute.Value as string;
                        }
                    }
                    break;

                case "LOAD_DATA":
                    for (int i = 0; i < 3; i++)
                    {
                        GSData slotData = new GSData();
                        Dictionary<string, string> stored;
                        if (_player.Slots.TryGetValue(i.ToString(), out stored))
                        {
                            foreach (KeyValuePair<string, string> file in stored)
                            {
                                slotData.Set(file.Key, file.Value);
                            }
                        }
                        scriptData.Set("Slot_" + i, slotData);
                    }
                    break;

                case "GET_ONLINE_STATUS":
                    string playerId = _request.GetString("PLAYER_ID");
                    bool online = false;
                    foreach (KeyValuePair<string, string> device in _store.Devices)
                    {
                        online |= device.Key != GameSparksStore.Device && device.Value == playerId;
                    }
                    scriptData.Set("isOnline", online);
                    break;

                case "LOG_OUT":
                    _store.Devices.Remove(GameSparksStore.Device);
                    break;

                case "CHECK_EMAIL":
                    scriptData.Set("Found", _store.BackupUsers.ContainsKey(_request.GetString("Username") ?? string.Empty));
                    break;

                case "SEND_EMAIL":
                    GameSparksStore.SendEmail(_request.GetString("TO"), _request.GetString("SUB"), _request.GetString("BODY"));
                    break;

                case "RECOVERY_PASSWORD":
                    string backup;
                    if (!_store.BackupUsers.TryGetValue(_request.GetString("Username") ?? string.Empty, out backup))
                    {
                        Fail(_response, "Username", "NOT_FOUND");
                        return;
                    }
                    scriptData.Set("Password", backup);
                    break;

                default:
                    Fail(_response, "eventKey", "INVALID");
                    return;
            }

            _response.Set("scriptData", scriptData);
        }

        private static GSObject Fail(GSObject _response, string _field, string _error)
        {
            _response.Set("error", new GSData().Set(_field, _error));
            return _response;
        }
    }
}
