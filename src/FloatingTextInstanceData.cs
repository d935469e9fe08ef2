/*
 * Holds one floating text's label, its canvas group, a busy flag and its last assigned position.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextInstanceData : MonoBehaviour
{
    public Text       value;
    public CanvasGroup
                      canvasGroup;
    public bool       busy;
    public Vector3    lastPositionAssigned;
}
