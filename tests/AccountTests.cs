/*
 * Drives the game's Authentication screen through scripted sessions and checks the text dump that
 * `show` returns, along with files the game leaves under the session root. Server state lives in
 * the `server` folder (store.json for accounts, outbox.json for mails), and local state lives in
 * `data`. The helpers build the starting situations: a registered account after a fresh install,
 * or a second run on the same folders. `SignIn` and `OpenReset` supply the click sequences the
 * tests share. `GAME_INTERNET` set to "none" makes server calls fail, and `GAMESPARKS_DEVICE`
 * picks which device the run claims to be.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Authentication screen: register, log in (by hand, automatically, offline, from a second
    /// device), reset a forgotten password, and the screen's helpers.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Scene paths of the three panels, joined to child names to build click, type and
        /// assertion targets.
        /// </summary>
        const string Registration = "Canvas/MainPanel/Registration Panel";
        const string Login = "Canvas/MainPanel/Login Panel";
        const string Reset = "Canvas/MainPanel/Password Reset Panel";

        /// <summary>
        /// Boots a second run of the game on the same folders (the first one ended).
        /// </summary>
        static GameSession Restart(GameSession _previous, string _device = null, string _internet = null)
        {
            // The old session is disposed before the new one opens the same root, so two runs
            // never share its folders at once.
            _previous.Dispose();
            GameSession next = new GameSession(null, _previous.root);
            // Passing null removes the variable, so a default restart also clears a device or
            // offline setting left from earlier in the process.
            Environment.SetEnvironmentVariable("GAMESPARKS_DEVICE", _device);
            Environment.SetEnvironmentVariable("GAME_INTERNET", _internet);
            return next;
        }

        /// <summary>
        /// Registers the account, then boots the game again on the same server with no local data (a fresh
        /// install, on that device).
        /// </summary>
        static GameSession RegisteredThenFreshInstall(string _device = null)
        {
            // Only the `data` folder is deleted, so the account stays in `server/store.json` while
            // the saved credentials and save slots are gone.
            GameSession game = new GameSession();
            game.Register();
            Directory.Delete(Path.Combine(game.root, "data"), true);
            return Restart(game, _device);
        }

        /// <summary>
        /// Opens the login panel and signs in with those credentials.
        /// </summary>
        static string SignIn(GameSession _game, string _email, string _password)
        {
            // Each typed path is quoted because it contains spaces and is followed by the text to
            // type; the final `show` makes the returned string hold the screen after the
            // five-second wait.
            return _game.Run("wait 3", "click " + Registration + "/ToLogin", "wait 1",
                "type \"" + Login + "/Fields/Email\" " + _email,
                "type \"" + Login + "/Fields/Password\" " + _password,
                "click " + Login + "/SignIn", "wait 5", "show");
        }

        /// <summary>
        /// Registering signs in straight away, so the save slots are visible and empty at once.
        /// </summary>
        [Fact]
        public void RegisterCreatesTheAccountAndShowsTheSaveSlots()
        {
            using (GameSession game = new GameSession())
            {
                game.Register();
                string screen = game.Run("show");
                Assert.Contains(Registration + "/ErrorText text=\"Registered. ✓\"", screen);
                Assert.Contains("Canvas/SaveSlots alpha=1", screen);
                Assert.Contains("Canvas/SaveSlots/Slot1 [button]", screen);
                Assert.Contains("Canvas/SaveSlots/Slot1/Empty", screen);
                string store = File.ReadAllText(Path.Combine(game.root, "server", "store.json"));
                // The server store holds the new account under the e-mail that was typed.
                Assert.Contains("\"UserName\": \"player@mail.example\"", store);
                // The log-in that follows the registration backs up the credentials it used, not the empty login fields.
                Assert.DoesNotContain("\"null\":", store);
                // The credentials backup lands in each of the three slot folders, Data_0 to
                // Data_2.
                for (int i = 0; i < 3; i++)
                {
                    Assert.True(File.Exists(Path.Combine(game.root, "data", "Save", "Data_" + i, "Credentials.txt")));
                }
            }
        }

        /// <summary>
        /// Each row gives the e-mail, password, confirmation and expected message. "player@mail"
        /// has no dot after the @, and "player.mail.example" has no @. The last row uses an account
        /// the fresh server already holds, as its error shows.
        /// </summary>
        [Theory]
        [InlineData("", "secret123", "secret123", "You must fill in all fields.")]
        [InlineData("player@mail.example", "secret123", "", "You must fill in all fields.")]
        [InlineData("player@mail", "secret123", "secret123", "E-mail not valid.")]
        [InlineData("player.mail.example", "secret123", "secret123", "E-mail not valid.")]
        [InlineData("player@mail.example", "short", "short", "Your password must be at least 6 characters long.")]
        [InlineData("player@mail.example", "secret123", "secret124", "Passwords do not match.")]
        [InlineData("noreply@service.example", "secret123", "secret123", "This user already exists.")]
        public void RegistrationRefusesABadForm(string _email, string _password, string _confirm, string _error)
        {
            using (GameSession game = new GameSession())
            {
                string screen = game.Run("wait 3",
                    "type \"" + Registration + "/Fields/Email\" " + _email,
                    "type \"" + Registration + "/Fields/Password\" " + _password,
                    "type \"" + Registration + "/Fields/ConfirmPassword\" " + _confirm,
                    "click " + Registration + "/SignUp", "wait 2", "show");
                // After a refusal the SignUp button is still offered and the save slots stay
                // hidden.
                Assert.Contains(Registration + "/ErrorText text=\"" + _error + "\"", screen);
                Assert.Contains(Registration + "/SignUp [button]", screen);
                Assert.Contains("Canvas/SaveSlots alpha=0", screen);
                // A refused form writes nothing locally, not even the Save folder.
                Assert.False(Directory.Exists(Path.Combine(game.root, "data", "Save")));
            }
        }

        /// <summary>
        /// Logs in on a fresh install, where nothing is saved locally, so the panel itself must do
        /// the sign-in.
        /// </summary>
        [Fact]
        public void LogInByHandShowsTheSaveSlots()
        {
            using (GameSession game = RegisteredThenFreshInstall())
            {
                string screen = SignIn(game, "player@mail.example", "secret123");
                Assert.Contains(Login + "/ErrorText text=\"Valid credentials. ✓\"", screen);
                Assert.Contains("Canvas/SaveSlots alpha=1", screen);
                // A successful log-in records the e-mail in `data/Email.txt` and restores the
                // credentials backup for slot 0.
                Assert.Equal("player@mail.example", File.ReadAllText(Path.Combine(game.root, "data", "Email.txt")));
                Assert.True(File.Exists(Path.Combine(game.root, "data", "Save", "Data_0", "Credentials.txt")));
            }
        }

        /// <summary>
        /// Rows give the e-mail, password, internet setting and expected message. A null setting
        /// leaves the connection up. An unknown address gets the same message as a wrong password.
        /// "none" turns a wrong-password attempt into "Connection lost."
        /// </summary>
        [Theory]
        [InlineData("", "", null, "You must fill in all fields.")]
        [InlineData("noreply@service.example", "wrongpass", null, "Credentials are wrong.")]
        [InlineData("nobody@mail.example", "secret123", null, "Credentials are wrong.")]
        [InlineData("noreply@service.example", "wrongpass", "none", "Connection lost.")]
        public void LogInRefusesBadCredentials(string _email, string _password, string _internet, string _error)
        {
            using (GameSession game = new GameSession())
            {
                // A slot's save kept on this device stays, whatever is typed.
                game.WriteSaveFile("PlayerStats", "{}");
                // The connection setting is applied after the session exists but before any
                // command runs.
                Environment.SetEnvironmentVariable("GAME_INTERNET", _internet);
                string screen = SignIn(game, _email, _password);
                Assert.Contains(Login + "/ErrorText text=\"" + _error + "\"", screen);
                Assert.Contains(Login + "/SignIn [button]", screen);
                Assert.Contains("Canvas/SaveSlots alpha=0", screen);
                // The save file written before the attempt still reads "{}", so a failed log-in
                // deletes no local saves.
                Assert.Equal("{}", game.SaveFile("PlayerStats"));
            }
        }

        /// <summary>
        /// The restart keeps `data`, so the stored credentials sign in with no input and the main
        /// panel is already hidden.
        /// </summary>
        [Fact]
        public void SavedCredentialsLogInAutomatically()
        {
            GameSession game = new GameSession();
            game.Register();
            using (game = Restart(game))
            {
                string screen = game.Run("wait 5", "show");
                Assert.Contains("Canvas/SaveSlots alpha=1", screen);
                Assert.Contains("Canvas/MainPanel alpha=0", screen);
            }
        }

        /// <summary>
        /// Saved credentials that the server now refuses send the player back to registration and
        /// discard local saves.
        /// </summary>
        [Fact]
        public void SavedCredentialsThatNoLongerWorkLeadBackToRegistration()
        {
            GameSession game = new GameSession();
            game.Register();
            string store = Path.Combine(game.root, "server", "store.json");
            // Changing the stored password on the server makes the locally saved password stale.
            File.WriteAllText(store, File.ReadAllText(store).Replace("\"Password\": \"secret123\"", "\"Password\": \"changed123\""));
            using (game = Restart(game))
            {
                string screen = game.Run("wait 5", "show");
                Assert.Contains("Canvas/MainPanel alpha=1", screen);
                Assert.Contains(Registration + " alpha=1", screen);
                Assert.Contains("Canvas/SaveSlots alpha=0", screen);
                // Registration had created Save/Data_0 to Data_2, so the missing Save folder
                // proves the game deleted it.
                Assert.False(Directory.Exists(Path.Combine(game.root, "data", "Save")));
            }
        }

        /// <summary>
        /// EnterSlot before the restart gives slot 1 content; then the run restarts with the
        /// internet off.
        /// </summary>
        [Fact]
        public void OfflineAutomaticLogInStillReachesTheSaveSlots()
        {
            GameSession game = new GameSession();
            game.Register();
            game.EnterSlot();
            using (game = Restart(game, null, "none"))
            {
                string screen = game.Run("wait 5", "show");
                Assert.Contains("Canvas/SaveSlots alpha=1", screen);
                game.Run("click Canvas/SaveSlots/Slot1", "wait 8");
                // Entering the slot while offline shows the offline-mode overlay instead of
                // failing.
                Assert.Contains("DoNotDestroy/Canvas/OfflineMode/canvasGroup alpha=1", game.Run("show"));
            }
        }

        /// <summary>
        /// The account was registered under the default device, and the fresh install claims
        /// "device-2", so the server sees a sign-in already active elsewhere.
        /// </summary>
        [Fact]
        public void LogInWhileSignedInOnAnotherDeviceShowsTheConflictPanel()
        {
            using (GameSession game = RegisteredThenFreshInstall("device-2"))
            {
                string screen = SignIn(game, "player@mail.example", "secret123");
                Assert.Contains("Canvas/ConflictPanel alpha=1", screen);
                Assert.Contains("Canvas/ConflictPanel/Back [button]", screen);
                Assert.Contains("Canvas/SaveSlots alpha=0", screen);
                // Back closes the conflict panel and returns to registration, not to the login
                // panel.
                screen = game.Run("click Canvas/ConflictPanel/Back", "wait 2", "show");
                Assert.Contains("Canvas/ConflictPanel alpha=0", screen);
                Assert.Contains(Registration + " alpha=1", screen);
            }
        }

        /// <summary>
        /// Opens the password reset panel from the login panel.
        /// </summary>
        static void OpenReset(GameSession _game)
        {
            // Waits three seconds for the Authentication screen, then goes through the login
            // panel, because the reset panel opens only from there.
            _game.Run("wait 3", "click " + Registration + "/ToLogin", "wait 1", "click " + Login + "/PasswordForgot", "wait 1");
        }

        /// <summary>
        /// The code in the last e-mail of the server's outbox.
        /// </summary>
        static string CodeFromOutbox(GameSession _game)
        {
            // A code is six digits or lowercase letters in bold. The last match is taken, so after
            // several requests the newest code wins; at least one mail must exist.
            MatchCollection codes = Regex.Matches(File.ReadAllText(Path.Combine(_game.root, "server", "outbox.json")), "<b>([0-9a-z]{6})</b>");
            return codes[codes.Count - 1].Groups[1].Value;
        }

        /// <summary>
        /// Runs the three reset steps (e-mail, code, new password), each sent with the same Confirm
        /// button.
        /// </summary>
        [Fact]
        public void ResetAForgottenPasswordThenLogInWithTheNewOne()
        {
            using (GameSession game = RegisteredThenFreshInstall())
            {
                OpenReset(game);
                game.Run("type \"" + Reset + "/Fields/Email\" player@mail.example", "click " + Reset + "/Confirm", "wait 2");
                // A correct code reveals the new-password field.
                string screen = game.Run("type \"" + Reset + "/Fields/Code\" " + CodeFromOutbox(game), "click " + Reset + "/Confirm", "wait 1", "show");
                Assert.Contains(Reset + "/newPasswordField alpha=1", screen);
                screen = game.Run("type \"" + Reset + "/Fields/NewPassword\" newsecret", "click " + Reset + "/Confirm", "wait 1", "show");
                Assert.Contains(Reset + "/errorText text=\"Password has been reset. ✓\"", screen);
                // After two more seconds the reset panel gives way to the login panel.
                screen = game.Run("wait 2", "show");
                Assert.Contains(Login + " alpha=1", screen);
                // The server store now holds the new password.
                Assert.Contains("\"Password\": \"newsecret\"", File.ReadAllText(Path.Combine(game.root, "server", "store.json")));
                // A second reset in the same run starts again at the e-mail step.
                screen = game.Run("click " + Login + "/PasswordForgot", "wait 1", "show");
                Assert.Contains(Reset + "/mailField alpha=1", screen);
                Assert.Contains(Reset + "/errorText text=\"\"", screen);
                game.Run("click " + Reset + "/BackToLogin", "wait 1");
                // The new password signs in and reaches the save slots.
                screen = game.Run("type \"" + Login + "/Fields/Email\" player@mail.example",
                    "type \"" + Login + "/Fields/Password\" newsecret", "click " + Login + "/SignIn", "wait 5", "show");
                Assert.Contains("Canvas/SaveSlots alpha=1", screen);
            }
        }

        /// <summary>
        /// Rows give the e-mail, internet setting and expected message. The last row uses an
        /// account the server holds, so only the lost connection causes the refusal.
        /// </summary>
        [Theory]
        [InlineData("", null, "Empty field.")]
        [InlineData("player@mail", null, "Invalid email.")]
        [InlineData("nobody@mail.example", null, "There are no accounts registered with this email.")]
        [InlineData("noreply@service.example", "none", "Connection lost.")]
        public void ResetRefusesABadEmailAndLetsTheUserTryAgain(string _email, string _internet, string _error)
        {
            using (GameSession game = new GameSession())
            {
                OpenReset(game);
                // Going offline after the panel is open makes only the e-mail request fail.
                Environment.SetEnvironmentVariable("GAME_INTERNET", _internet);
                string screen = game.Run("type \"" + Reset + "/Fields/Email\" " + _email, "click " + Reset + "/Confirm", "wait 2", "show");
                Assert.Contains(Reset + "/errorText text=\"" + _error + "\"", screen);
                Assert.Contains(Reset + "/Confirm [button]", screen);
                // Both buttons stay available, so the user can retry or leave.
                Assert.Contains(Reset + "/BackToLogin [button]", screen);
            }
        }

        [Fact]
        public void ResetRefusesAWrongCodeAndAShortPassword()
        {
            using (GameSession game = RegisteredThenFreshInstall())
            {
                OpenReset(game);
                game.Run("type \"" + Reset + "/Fields/Email\" player@mail.example", "click " + Reset + "/Confirm", "wait 2");
                string code = CodeFromOutbox(game);
                // Picks a code sure to differ from the real one: if the mailed code is "000000" it
                // types "111111", otherwise "000000".
                string screen = game.Run("type \"" + Reset + "/Fields/Code\" " + (code == "000000" ? "111111" : "000000"), "click " + Reset + "/Confirm", "wait 1", "show");
                Assert.Contains(Reset + "/errorText text=\"Invalid code.\"", screen);
                // The code field stays shown, so the right code can still be typed.
                Assert.Contains(Reset + "/codeField alpha=1", screen);
                game.Run("type \"" + Reset + "/Fields/Code\" " + code, "click " + Reset + "/Confirm", "wait 1");
                screen = game.Run("type \"" + Reset + "/Fields/NewPassword\" short", "click " + Reset + "/Confirm", "wait 1", "show");
                // This message has no final period, unlike the registration one.
                Assert.Contains(Reset + "/errorText text=\"Your password must be at least 6 characters long\"", screen);
                // Neither refusal changed the stored password.
                Assert.Contains("\"Password\": \"secret123\"", File.ReadAllText(Path.Combine(game.root, "server", "store.json")));
            }
        }

        /// <summary>
        /// The new password is refused when the backed-up password the game holds no longer matches
        /// the server.
        /// </summary>
        [Fact]
        public void ResetStopsWhenTheBackedUpPasswordNoLongerSignsIn()
        {
            using (GameSession game = RegisteredThenFreshInstall())
            {
                // The password changed after its backup was saved, so the backup no longer signs in.
                string store = Path.Combine(game.root, "server", "store.json");
                File.WriteAllText(store, File.ReadAllText(store).Replace("\"Password\": \"secret123\"", "\"Password\": \"changed123\""));
                OpenReset(game);
                game.Run("type \"" + Reset + "/Fields/Email\" player@mail.example", "click " + Reset + "/Confirm", "wait 2");
                game.Run("type \"" + Reset + "/Fields/Code\" " + CodeFromOutbox(game), "click " + Reset + "/Confirm", "wait 1");
                string screen = game.Run("type \"" + Reset + "/Fields/NewPassword\" newsecret", "click " + Reset + "/Confirm", "wait 1", "show");
                // Confirm is still offered after the refusal, and the store keeps the changed
                // password.
                Assert.Contains(Reset + "/errorText text=\"Password cannot be reset.\"", screen);
                Assert.Contains(Reset + "/Confirm [button]", screen);
                Assert.Contains("\"Password\": \"changed123\"", File.ReadAllText(store));
            }
        }

        /// <summary>
        /// Walks through every panel switch on the Authentication screen and the privacy policy
        /// window.
        /// </summary>
        [Fact]
        public void PanelsAndPrivacyPolicyOpenAndClose()
        {
            using (GameSession game = new GameSession())
            {
                string screen = game.Run("wait 3", "click " + Registration + "/PrivacyPolicy", "wait 1", "show");
                Assert.Contains("Canvas/MainPanel/PrivacyPolicy alpha=1", screen);
                screen = game.Run("click Canvas/MainPanel/PrivacyPolicy/Close", "wait 1", "click " + Registration + "/ToLogin", "wait 1", "show");
                Assert.Contains("Canvas/MainPanel/PrivacyPolicy alpha=0", screen);
                Assert.Contains(Login + " alpha=1", screen);
                Assert.Contains(Registration + " alpha=0", screen);
                screen = game.Run("click " + Login + "/PasswordForgot", "wait 1", "show");
                Assert.Contains(Reset + " alpha=1", screen);
                screen = game.Run("click " + Reset + "/BackToLogin", "wait 1", "click " + Login + "/ToRegistration", "wait 1", "show");
                Assert.Contains(Registration + " alpha=1", screen);
            }
        }

        /// <summary>
        /// Checks password masking and Tab focus movement.
        /// </summary>
        [Fact]
        public void PasswordShowsAndHidesAndTabMovesToTheNextField()
        {
            using (GameSession game = new GameSession())
            {
                // Tab moves focus from the e-mail field to the empty, masked password field.
                string screen = game.Run("wait 3", "click \"" + Registration + "/Fields/Email\"", "key Tab", "show");
                Assert.Contains(Registration + "/Fields/Password input=\"\" [masked] [focused]", screen);
                game.Run("click " + Registration + "/ToLogin", "wait 1", "type \"" + Login + "/Fields/Password\" abcdef");
                screen = game.Run("click " + Login + "/ShowPassword", "show");
                // Carriage returns are stripped so that the newline sits right after the input,
                // which proves no [masked] tag follows it.
                Assert.Contains(Login + "/Fields/Password input=\"abcdef\"\n", screen.Replace("\r", ""));
                screen = game.Run("click " + Login + "/HidePassword", "show");
                Assert.Contains(Login + "/Fields/Password input=\"abcdef\" [masked]", screen);
            }
        }

        /// <summary>
        /// The quit button's only visible effect is the engine's quit request flag.
        /// </summary>
        [Fact]
        public void QuitButtonQuitsTheGame()
        {
            using (GameSession game = new GameSession())
            {
                game.Run("wait 3", "click Canvas/QuitButton");
                Assert.True(Engine.QuitRequested);
            }
        }
    }
}
