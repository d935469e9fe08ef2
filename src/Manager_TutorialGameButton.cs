using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

//push on button of map to display a tutorial

public class Manager_TutorialGameButton : ManagerBaseClass
{
    /// <summary>
    /// Each map button carries the one sprite it shows in the shared tutorial image.
    /// </summary>
    [SerializeField] Sprite sprite;
    [SerializeField] bool visibleOnStart;

    #region INITIALIZATION

    protected override void PreInitialization()
    {
        base.PreInitialization();

        //method to delete alpha from inspector
        var image = GetComponent<Image>();
        // Only the alpha is cleared on a white color, so the button graphic is invisible but still
        // clickable.
        if (image != null)
        {
            var color = Color.white;
            color.a = 0;
            image.color = color;
        }

        var button = GetComponent<Button>();
        // Without a button or sprite there is no listener, but Start can still send the sprite
        // when visibleOnStart is set.
        if (button == null || sprite == null)
        {
            Debug.LogWarning(gameObject.name + " has failed initialization, please fix it\n");
            return;
        }

        button.onClick.AddListener(() =>
        {
            EventManager.EventManager.Invoke(TutorialGameImage_Topics.ChangeTutorialGameImageRequest, sprite);
        });
    }

    /// <summary>
    /// Only one button should have visibleOnStart set; if several do, each one starts its own swap.
    /// </summary>
    void Start() //works as a Late initialization, cause image is invoked in base in Initialization method
    {
        if (!visibleOnStart) return;
        EventManager.EventManager.Invoke(TutorialGameImage_Topics.ChangeTutorialGameImageRequest, sprite);
    }

    #endregion
}
