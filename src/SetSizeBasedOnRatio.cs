/*
 * Sizes its RectTransform to the main canvas width, with a height of that width times ratio, and
 * serves the height through ImageHeightRequest.
 */
using UnityEngine;
using Package.EventManager.Implementation;

public class SetSizeBasedOnRatio : ManagerBaseClass
{
    public float ratio;
    public RectTransform mainCanvas;


    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.EventManager.AddEvent<float>(AnchorsTopics.ImageHeightRequest,TopicType.Function,true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();


        Package.EventManager.EventManager.AddListener(AnchorsTopics.ImageHeightRequest, () =>
        {
            return height;
        });
    }

    void Start()
    {
        Initialization();
        float width = mainCanvas.sizeDelta.x;
        
        // For example, width 1080 and ratio 2.5 give a height of 2700; until Start runs, the
        // request returns 0.
        height = width * ratio;
        Vector2 sizeDelta = new Vector2(width, height);

        GetComponent<RectTransform>().sizeDelta = sizeDelta;

    }

    private float height;

}
