/*
 * On Start, adds the default platform component to its own object. In preview builds, it also lays
 * out an empty label near the bottom-left of the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameSparks.Core;
using GameSparks.Platforms;
using GameSparks.RT;

public class GameSparksUnity : MonoBehaviour
{
    public GameSparksSettings settings;

    void Start()
    {
        this.gameObject.AddComponent<DefaultPlatform>();
    }

    void OnGUI()
    {
        if (GameSparksSettings.PreviewBuild)
        {
            // The flexible space pushes the row to the bottom of the screen-sized area. The empty
            // label only reserves a 200 by 25 slot, 10 pixels from the left.
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.Space(10);
            GUILayout.Label(string.Empty, GUILayout.Width(200), GUILayout.Height(25));
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }
}
