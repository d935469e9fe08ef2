/*
 * Walks this object along waypoints when a button is clicked. Start copies the waypoint positions
 * once. Each click disables the button, sets the animator's moving flag and starts a DOTween path,
 * and both are restored when the path completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpiderBehaviour : MonoBehaviour
{
    public Transform[] waypoints;
    public Button btn;
    public Animator animator;
    public float duration;
    private Transform spiderTransform;
    Vector3[] positions;


    void Start()
    {
        positions = new Vector3[waypoints.Length];

        for (int x = 0; x < waypoints.Length; x++)
        {
            // Positions are copied only at Start, so waypoints moved later do not change the path.
            positions[x] = waypoints[x].position;

        }
        spiderTransform = this.transform;
        btn.onClick.AddListener(() =>
        {
            animator.SetBool("moving", true);
            btn.interactable = false;
            ChangeSpiderPosition(positions);

        });

    }

    private void ChangeSpiderPosition(Vector3[] _waypoints)
    {
        // Catmull-Rom curve in top-down 2D mode, looking slightly ahead along the path at constant
        // speed; SetOptions(true) closes the path back to its first point.
        spiderTransform.DOPath(/* [SPIDER TRANSFORM] DOPath */ 
            positions, 
            duration
            , DG.Tweening.PathType.CatmullRom, PathMode.TopDown2D, 10 /*NUMBER OF SECTIONS THAT WILL BE USED FOR THE CURVE*/ ).SetLookAt(0.99f).SetEase(Ease.Linear).SetOptions(true).OnComplete(() =>
        {

            btn.interactable = true;
            animator.SetBool("moving", false);

        });

    }


}
