/*
 * Drives a parchment-style scroll that asks for confirmation before quitting or logging out: the
 * first tap opens it with an "again to confirm" prompt, and the second tap carries out the action.
 * The ManagerBaseClass hooks register three event topics and their listeners, then wire the
 * buttons. Quit is routed through the QuittingFeedback topic, while logout starts LogoutCO
 * directly. isQuitSecondTap and isLogoutSecondTap hold the confirmation state, and CloseAndResetCO
 * clears both. The open and close animations resize the rect's width, and every flow disables UI
 * interactions while it runs. On a Linux player, both actions skip confirmation and end the
 * application after showing a message.
 */
using System.Collections;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class ErrorFeedbackManager_Inn : ManagerBaseClass
{
    #region Serialize Field
    [SerializeField] private Text scrollText;
    [SerializeField] private RectTransform rect;
    [SerializeField] private Color quitColor;
    [SerializeField] private Color errorColor;
    #endregion

    #region Public Variables

    public Button logoutBtn;
    public Button quitBtn;

    #endregion

    #region Private Variables

    /// <summary>
    /// Both flags are reset in Initialization, set to true by a first tap, and read by the second
    /// tap.
    /// </summary>
    private bool isQuitSecondTap, isLogoutSecondTap;

    #endregion

    #region ManagerBaseClass Implementations

    protected override void PreInitialization()
    {
        base.PreInitialization();
        
        // The quit button is hidden on the iPhone player, so only logout is offered there.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            quitBtn.gameObject.SetActive(false);
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(InnErrorQuitFeedbackTopics.QuittingFeedback);
        EventManager.AddEvent(InnErrorQuitFeedbackTopics.LogoutErrorFeedback);
        EventManager.AddEvent(InnErrorQuitFeedbackTopics.CloseAndResetScroll);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        
        // The listener wraps the coroutine start, so the topic can be invoked with no arguments
        // and no return value.
        EventManager.AddListener(InnErrorQuitFeedbackTopics.QuittingFeedback, 
            new EventManager.CustomDelegate(() => { this.StartCoroutine(QuitCO()); }));

        EventManager.AddListener(InnErrorQuitFeedbackTopics.LogoutErrorFeedback, 
            new EventManager.CustomDelegate(() => { this.StartCoroutine(LogoutError()); }));

        EventManager.AddListener(InnErrorQuitFeedbackTopics.CloseAndResetScroll, new EventManager.CustomDelegate(CloseAndReset));
    }

    protected override void Initialization()
    {
        base.Initialization();

        isQuitSecondTap = false;
        isLogoutSecondTap = false;

        // Quit goes through the event topic, so any code invoking QuittingFeedback gets the same
        // confirmation flow as the button.
        quitBtn.onClick.AddListener(() => EventManager.Invoke(InnErrorQuitFeedbackTopics.QuittingFeedback));
        logoutBtn.onClick.AddListener(() => this.StartCoroutine(LogoutCO()));
    }

    #endregion

    #region Coroutines
    private void CloseAndReset() => this.StartCoroutine(CloseAndResetCO());

    /// <summary>
    /// Both flags are cleared before the scroll closes, so the next tap on either button starts
    /// confirmation from scratch. The buttons are enabled again only after the close animation has
    /// finished.
    /// </summary>
    private IEnumerator CloseAndResetCO()
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        isQuitSecondTap = false;
        isLogoutSecondTap = false;
        yield return CloseParchment();

        EventManager.Invoke(Topic.EnableUiInteractions);

        quitBtn.enabled = true;
        logoutBtn.enabled = true;
    }

    private IEnumerator LogoutCO()
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        // While logout confirmation is pending, quit is disabled, so the second tap can only come
        // from the logout button.
        logoutBtn.enabled = true;
        quitBtn.enabled = false;

        // Linux path: no confirmation step. It shows the text, waits for the logout request's
        // coroutine, hides the loading feedback and quits.
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            scrollText.text = "Logging out and quitting...";
            yield return OpenParchment();

            yield return new WaitForSeconds(0.7f);
            // Yielding on the Coroutine returned by the request makes the quit wait until the
            // logout request has finished.
            yield return EventManager.Invoke<Coroutine>(GameSparksPersistentTopics.LogoutRequest);

            yield return new WaitForSeconds(0.5f);
            EventManager.Invoke(LoadingCard_Topics.HideFeedback);
            yield return new WaitForSecondsRealtime(0.7f);
            Application.Quit();
            yield break;
        }

        // The scroll is closed before the text changes and reopened afterwards. CloseParchmentCO
        // returns at once if the scroll is already narrow.
        yield return CloseParchment();
        WriteScrollText("Logout");
        yield return OpenParchment();

        // Second tap: after 1 realtime second the logout request is fired, without yielding on its
        // coroutine.
        if (isLogoutSecondTap)
        {
            yield return new WaitForSecondsRealtime(1f);
            EventManager.Invoke<Coroutine>(GameSparksPersistentTopics.LogoutRequest);
        }
        else
        {
            // First tap: the flag goes from false to true and interactions come back, so the
            // player can tap again.
            isLogoutSecondTap = !isLogoutSecondTap;

            EventManager.Invoke(Topic.EnableUiInteractions);
        }
    }

    private IEnumerator QuitCO()
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        logoutBtn.enabled = false;
        quitBtn.enabled = true;

        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            scrollText.text = "Quitting...";
            yield return OpenParchment();
            
            yield return new WaitForSeconds(1);
            Application.Quit();
            yield break;
        }

        yield return CloseParchment();
        WriteScrollText("Quit");
        yield return OpenParchment();

        // A second tap quits after 1 realtime second; a first tap only arms the flag. Both paths
        // reach the re-enable at the end.
        if (isQuitSecondTap)
        {
            yield return new WaitForSecondsRealtime(1f);
            Application.Quit();
        }
        else
        {
            isQuitSecondTap = !isQuitSecondTap;
        }

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    #endregion

    #region Utilities

    private void WriteScrollText(string _btnName)
    {
        // quitColor is used for both prompts; errorColor is set only by LogoutError.
        scrollText.color = quitColor;

        string sudoTxt = string.Empty;
        // The text depends on the button name and its flag. For example, "Quit" with
        // isQuitSecondTap false on Android gives "Quit?\nTap again to confirm.". Any other name
        // logs a warning and leaves the text empty.
        if (_btnName == "Quit")
        {
            if (isQuitSecondTap)
            {
                sudoTxt = "Quitting...";
            }
            else
            {
                sudoTxt = "Quit?\n";
                // Android and iPhone players say "Tap"; all other platforms say "Click".
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    sudoTxt += "Tap";
                else
                    sudoTxt += "Click";

                sudoTxt += " again to confirm.";
            }
        }
        else if (_btnName == "Logout")
        {
            if (isLogoutSecondTap)
            {
                sudoTxt = "Logging out...";
            }
            else
            {
                sudoTxt = "Log out?\n";

                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    sudoTxt += "Tap";
                else
                    sudoTxt += "Click";

                sudoTxt += " again to confirm.";
            }
        }
        else
        {
            Debug.LogWarning("Invalid parameter string on WriteScrollText();");
        }

        scrollText.text = sudoTxt;
    }

    /// <summary>
    /// Shows "Connection lost." in errorColor for 1 realtime second, then closes the scroll.
    /// </summary>
    private IEnumerator LogoutError()
    {
        EventManager.Invoke(Topic.DisableUiInteractions);
        scrollText.color = errorColor;
        scrollText.text = "Connection lost.";

        yield return new WaitForSecondsRealtime(1f);

        yield return CloseParchment();

        // The confirmation starts over, as CloseAndResetCO does.
        isLogoutSecondTap = false;
        quitBtn.enabled = true;

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Returning the started Coroutine lets callers yield until the resize animation ends.
    /// </summary>
    private Coroutine OpenParchment() => StartCoroutine(OpenParchmentCO());
    private Coroutine CloseParchment() => StartCoroutine(CloseParchmentCO());

    #endregion

    #region Animations
    private IEnumerator OpenParchmentCO()
    {
        // A width above 300 counts as already open, so the animation is not replayed.
        // CloseParchmentCO uses the same threshold the other way round.
        if (rect.sizeDelta.x > 300)
            yield break;

        float step = 0f;
        Vector2 sizeDelta = rect.sizeDelta;
        // step grows by deltaTime / 0.25, so the resize lasts about a quarter second whatever the
        // frame rate, roughly 15 frames at 60 fps. The lerp always starts from 20, not from the
        // current width.
        while (step < 1f)
        {
            sizeDelta.x = Mathf.Lerp(20f, 950f, step);
            rect.sizeDelta = sizeDelta;

            step += Time.deltaTime / 0.25f;
            yield return null;
        }

        // The loop ends once step reaches 1 without applying that final value, so the width is set
        // to exactly 950 here.
        sizeDelta.x = 950f;
        rect.sizeDelta = sizeDelta;
    }

    private IEnumerator CloseParchmentCO()
    {
        // A width under 300 counts as already closed.
        if (rect.sizeDelta.x < 300)
            yield break;

        float step = 0f;
        Vector2 sizeDelta = rect.sizeDelta;
        while (step < 1f)
        {
            sizeDelta.x = Mathf.Lerp(950f, 20f, step);
            rect.sizeDelta = sizeDelta;

            step += Time.deltaTime / 0.25f;
            yield return null;
        }

        sizeDelta.x = 20f;
        rect.sizeDelta = sizeDelta;
    }
    #endregion
}
