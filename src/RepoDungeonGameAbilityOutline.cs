/*
 * Inspector-assigned outline components; the fade behaviours use its CanvasGroup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RepoDungeonGameAbilityOutline : MonoBehaviour {
    public CanvasGroup canvasGroup;
    public Animator animator;
    public ParticleSystem particleSystem;
}
