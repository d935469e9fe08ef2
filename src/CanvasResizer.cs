using UnityEngine;

//This script stretches the canvas to fill devices screen
public class CanvasResizer : MonoBehaviour
{
    private float canvasWidth;

    private void Start()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        // Height stays fixed at 1080 and width follows the screen, for example 1920x1080 gives
        // 1.778 and a width of 1920.
        canvasWidth = 1080 * aspectRatio;

        Debug.Log("ASPECT RATIO: " + aspectRatio);

        this.GetComponent<RectTransform>().sizeDelta = new Vector3(canvasWidth, 1080);
    }
}
