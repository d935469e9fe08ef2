/*
 * Inspector references to the parchment transform and the parent it is reset under.
 */
using UnityEngine;

public class RepoInventoryShop_CanvasParchment : MonoBehaviour
{
    public Transform canvasParchment;
    public Transform defaultParent;
}
