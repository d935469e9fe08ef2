using System.Collections;
using Package.CustomLibrary;
using Package.CustomLibrary.Implementation.UtilitiesGen;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerAspectRatio : ManagerBaseClass
{
    #region Variables
    public Texture2D cursorTexture;
    #endregion

    #region Initialization
    protected override void PreInitialization()
    {
        base.PreInitialization();
        
        Application.runInBackground = false;
        //Running on phone
        if (Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer) Application.targetFrameRate = 60;
        else Application.targetFrameRate = 144;
        Input.multiTouchEnabled = false;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        useGUILayout = false;

        // Cursor
        Cursor.SetCursor(cursorTexture, new Vector2(0.1f, 0.3f), CursorMode.ForceSoftware);
    }
    #endregion

    protected IEnumerator Start()
    {
        // The loading card adds its listener after 0.1 s and checks the scene 0.1 s after the
        // show, so the show waits for the listener and the load waits for that check.
        yield return new WaitForSeconds(.15f);
        EventManager.Invoke(LoadingCard_Topics.ShowCardFeedback);
        yield return new WaitForSeconds(.15f);
        
        UtilitiesGen.LoadScene(SceneName.Authentication, LoadSceneMode.Single, 0f, 0f, null, null);
    }
}
