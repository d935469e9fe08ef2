/*
 * Draws a smoothed frame time and frame rate in the top-left corner, using a moving average that
 * is updated every frame.
 */
using UnityEngine;

public class FpsShow : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Each frame moves the average 10% toward the latest frame time, so a single spike fades
        // over about ten frames.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2f / 100f * 3f);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100 * 3;
        style.normal.textColor = new Color(1f, 1f, 1f, 1);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
