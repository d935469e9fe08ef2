/*
 * Scales this RectTransform on all three axes, once, in Awake. The factor comes from the screen's
 * width-to-height ratio, or from customMultiplier when an override ratio is set and the screen
 * lies near it.
 */
using Package.CustomLibrary;
using UnityEngine;

/// <summary>
/// Resizes transform based on current screen size.
/// </summary>
public class ElementResizer : MonoBehaviour
{
    #region Variables

    private float aspectRatio;

    public ScreenRatio screenRatioOverride = ScreenRatio.none;

    public float customMultiplier = 0;

    /// <summary>
    /// Ratios of typical aspect ratios
    /// </summary>
    private float[] ratios = new float[] { 1.333f, 1.6f, 1.777f, 2.05f, 2.165f };

    #endregion Variables

    #region Initialization

    private void Awake()
    {
        aspectRatio = (float)Screen.width / (float)Screen.height;

        // The factor is quadratic in the ratio: 1.777 gives about 1.75 and 1.333 gives about 1.39.
        float _localN = -0.7f * Mathf.Pow(aspectRatio, 2f) + 3f * aspectRatio - 1.37f;

        if (!screenRatioOverride.Equals(ScreenRatio.none))
        {
            // The override's enum value indexes ratios, and the screen ratio must lie strictly
            // within 0.1 of that entry.
            if (aspectRatio < ratios[(int)screenRatioOverride] + 0.1f && aspectRatio > ratios[(int)screenRatioOverride] - 0.1f)
            {
                _localN = customMultiplier;
            }
        }

        var _localRefRectTransform = GetComponent<RectTransform>();
        // Multiplies the existing scale rather than replacing it.
        _localRefRectTransform.localScale = new Vector3(_localRefRectTransform.localScale.x * _localN, _localRefRectTransform.localScale.y * _localN, _localRefRectTransform.localScale.z * _localN);
    }

    #endregion Initialization
}
