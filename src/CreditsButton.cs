/*
 * Toggles a credits panel. Each click of the attached Button, or each press of the A key, tweens
 * the innCanvas transform between its starting position and targetPosition. At the same time it
 * fades the detailed images either to opaque white or to fully transparent white. Both tweens use
 * DOTween with speedMovement as the duration and the configured easing. While a toggle runs, UI
 * interactions are disabled through the event manager, and creditsIsVisible decides which
 * direction the next toggle takes.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class CreditsButton : MonoBehaviour
{
    /// <summary>
    /// Seconds, from 0 to 3. The same value is the tween duration and the time handed to CallMethod
    /// for re-enabling UI interactions.
    /// </summary>
    [SerializeField] [Range(0, 3)] private float speedMovement = 0.5f;
    [SerializeField] private Ease ease = Ease.InOutCubic;
    [SerializeField] private Transform targetPosition;
    [SerializeField] private Image[] detailedImages;
    [SerializeField] private CanvasGroup innCanvas;

    private Vector3 startPosition;
    private float startFieldOfView;
    private bool creditsIsVisible = false;

    private void Awake()
    {
        Button btn = GetComponent<Button>();
        if (btn == null)
        {
            Debug.LogError(gameObject.name + " has no button component\n");
            return;
        }

        btn.onClick.AddListener(CameraZoom);
    }

    private void Start()
    {
        // Read in Start, after Awake has wired the click. This is the point the panel returns to
        // when the credits are hidden.
        startPosition = innCanvas.transform.position;
    }

    private void CameraZoom()
    {
        EventManager.Invoke(Topic.DisableUiInteractions);
        // CallMethod gets the tween duration together with the re-enable callback, so input coming
        // back is tied to the length of the tween.
        UtilitiesGen.CallMethod(speedMovement, () => EventManager.Invoke(Topic.EnableUiInteractions));

        if (!creditsIsVisible)
        {
            innCanvas.transform.DOMove(targetPosition.position, speedMovement).SetEase(ease);
            // Both the fade-in and the fade-out loop skip unassigned entries.
            for (int i = 0; i < detailedImages.Length; i++)
            {
                if (detailedImages[i] == null) continue;
                detailedImages[i].DOColor(Color.white, speedMovement).SetEase(ease);
            }
        }
        else
        {
            innCanvas.transform.DOMove(startPosition, speedMovement).SetEase(ease);
            
            // RGB stays white and only alpha drops to 0, so the fade-out is the exact reverse of
            // the fade-in to Color.white.
            Color targetColor = new Color(1, 1, 1, 0);

            for (int j = 0; j < detailedImages.Length; j++)
            {
                if (detailedImages[j] == null) continue;
                detailedImages[j].DOColor(targetColor, speedMovement).SetEase(ease);
            }
        }
        // Flipped after the tweens have started, so the next call runs the opposite branch.
        creditsIsVisible = !creditsIsVisible;
    }

    private void Update()
    {
        // Keyboard shortcut that runs the same toggle as the button, including disabling and
        // re-enabling the UI.
        if(Input.GetKeyDown("a"))
        {
            CameraZoom();
        }
    }
}
