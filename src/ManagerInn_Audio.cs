/*
 * Turns a button into a sound toggle: a click flips SoundEnabled on the shared PlayerStats and
 * swaps the image between its original sprite and disabledSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerInn_Audio : ManagerBaseClass
{
    public Sprite disabledSprite;
    private Sprite enabledSprite;

    private Button button;
    private Image image;

    protected override void PreInitialization ()
    {
        base.PreInitialization ();

        image = GetComponent<Image> ();
        button = GetComponent<Button> ();

        // With any reference missing, the method returns before the click listener is registered,
        // so the button does nothing.
        if (image == null || button == null || disabledSprite == null)
        {
            Debug.LogError ("ManagerInn_Audio has a null public reference" + "\n");
            return;
        }

        enabledSprite = image.sprite;

        if (!EventManager.Invoke<PlayerStats> (Topic.PlayerStatsReferenceRequest).SoundEnabled)
            image.sprite = disabledSprite;

        button.onClick.AddListener (() =>
        {
            EventManager.Invoke<PlayerStats> (Topic.PlayerStatsReferenceRequest).SoundEnabled = !EventManager.Invoke<PlayerStats> (Topic.PlayerStatsReferenceRequest).SoundEnabled;
            // The sprite flips on its own current state; it stays in step with SoundEnabled
            // because both start matched and change together.
            image.sprite = image.sprite == enabledSprite ? disabledSprite : enabledSprite;
        });
    }
}
