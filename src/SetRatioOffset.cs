/*
 * Adjusts the left or right horizontal offset of this object's RectTransform when Initialization
 * runs, picking entries by the screen's width to height ratio. Every matching entry in settings is
 * applied in array order, so a later match for the same side overwrites an earlier one.
 */
using Package.CustomLibrary;
using UnityEngine;

public class SetRatioOffset : ManagerBaseClass
{
    #region Enum

    public enum SettingToAdjustEnum
    {
        Left,
        Right
    }
    #endregion
    #region Public Variables

    [Reorderable] public OffsetClass[] settings;
    #endregion

    #region Private Variables

    private RectTransform myRect;


    #endregion
    #region Protected Methods

    protected override void Initialization()
    {
        myRect = GetComponent<RectTransform>();
        if (myRect == null)
        {
            Debug.Log(gameObject.name + " has no RectTransform component.\n");
            return;
        }

        float screenRatio = (float)Screen.width / Screen.height;
        for (int i = 0; i < settings.Length; i++)
        {
            if (settings[i].approximately)
            {
                // The band is 10% of the screen ratio on each side, with both ends excluded: at
                // 1920x1080 the ratio is about 1.778, so entries between about 1.600 and 1.956
                // match and an entry of 1.5 does not.
                if (!((screenRatio + (screenRatio / 10f) > settings[i].ratio) &&
                    (screenRatio - (screenRatio / 10f) < settings[i].ratio))) continue;
                SetOffset(i);
            }
            else
            {
                // Without approximately, the entry must equal the screen ratio within
                // Mathf.Approximately's very small tolerance.
                if (!Mathf.Approximately(screenRatio, settings[i].ratio)) continue;
                SetOffset(i);
            }
        }
    }

    #endregion

    #region Private Methods

    private void SetOffset(int _index)
    {
        float newOffset = settings[_index].newValue;

        // The setting string is compared case-sensitively: Right insets from the right edge by
        // writing -newValue into offsetMax.x, Left writes newValue into offsetMin.x, and any other
        // string changes nothing.
        if (settings[_index].setting == "Right")
        {
            myRect.offsetMax = new Vector2(-newOffset, myRect.offsetMax.y);
        }
        else if (settings[_index].setting == "Left")
        {
            myRect.offsetMin = new Vector2(newOffset, myRect.offsetMin.y);
        }

    }

    #endregion
    #region Helper Class

    [System.Serializable]
    public class OffsetClass
    {
        public float ratio=0f;
        public bool approximately;
        public string setting;
        public float newValue;
    }

    #endregion
}
