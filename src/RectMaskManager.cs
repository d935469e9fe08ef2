/*
 * On screens whose width-to-height ratio lies between 1.30 and 1.40 inclusive, a 4:3 case,
 * disables this object's RectMask2D and activates fixMask instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RectMaskManager : MonoBehaviour
{
    public GameObject fixMask;

    private void Awake ()
    {
        float aspectRatio = (float)Screen.width / Screen.height;

        // 1024×768 gives 1.333 and switches masks; 1920×1080 gives 1.778 and keeps the RectMask2D.
        if (!aspectRatio.isBetween (1.30f, 1.40f)) //4:3 -> 1.33
            return;
            
        Debug.Log ("DungeonGame 4:3" + "\n");

        GetComponent<RectMask2D> ().enabled = false;
        fixMask.SetActive (true);
    }
}

public static class Extensions
{
    public static bool isBetween (this float _value, float _minValue, float _maxValue)
    {
        return _value >= _minValue && _value <= _maxValue;
    }
}
