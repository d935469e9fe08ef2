/*
 * Stretches this RectTransform's horizontal position by the screen's width-to-height ratio, once,
 * in Awake. The Inspector choice decides whether the anchored position or the local position is
 * scaled, and the vertical coordinate is left as is.
 */
using Package.CustomLibrary;
using UnityEngine;

/// <summary>
/// Positions transform based on current screen size.
/// </summary>
public class ElementMover : MonoBehaviour
{
    #region Variables

    private float aspectRatio;

    [SerializeField]
    private PositionType positionType;

    #endregion Variables

    #region PositionType

    private enum PositionType
    {
        AnchoredPosition,
        LocalPosition
    }

    #endregion PositionType
    
#region Initialization

        private void Awake()
    { 
        // Both sides are cast to float so the division keeps its fraction. For example, 1920 by
        // 1080 gives about 1.777, so an x of 100 becomes about 177.7.
        aspectRatio = (float)Screen.width / (float)Screen.height;

        var _localRefRectTransform = GetComponent<RectTransform>();

        if (positionType.Equals(PositionType.AnchoredPosition))
        {
            _localRefRectTransform.anchoredPosition = new Vector3(_localRefRectTransform.anchoredPosition.x * aspectRatio, _localRefRectTransform.anchoredPosition.y);
        }
        else
        {
            // This branch scales x of the local position, relative to the parent.
            _localRefRectTransform.localPosition = new Vector3(_localRefRectTransform.localPosition.x * aspectRatio, _localRefRectTransform.localPosition.y, _localRefRectTransform.localPosition.z);
        }
    }

    #endregion Initialization
}
