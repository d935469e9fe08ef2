using UnityEngine;
using UnityEngine.UI;

public class RepoInn_Hand : MonoBehaviour // manage by HandManager
{
    public Image handImage;
}

public class RepoInn_Scene : MonoBehaviour
{
    public CanvasGroup innCanvasGroup;
}

public class RepoInn_Arrow : MonoBehaviour // manage by InnArrow_Manager
{
    public Button arrowButton;
    public CanvasGroup arrowCanvasGroup;
}

public class RepoInn_Tutorials : MonoBehaviour //manage by InnTutorial_Manager
{
    public Button innkeeperButton;
    /// <summary>
    /// This is the same button held by RepoInn_Arrow; both scripts add click listeners to it.
    /// </summary>
    public Button arrowButton; //button panel hacchiappone
    public Button dungeonChooseButton;
}
