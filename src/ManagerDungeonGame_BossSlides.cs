/*
 * Plays a dungeon's boss slide sequence when StartBossSlides is invoked as a function topic; the
 * listener returns the running coroutine so callers can wait on it. The sequence fades in this
 * object's CanvasGroup and loads a prefab named after the current dungeon. It then steps page by
 * page and block by block, on clicks or on a timer chosen by loopType.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerDungeonGame_BossSlides : ManagerBaseClass
{
    public LoopTypeEnum loopType;
    public float loopTime;

    private CanvasGroup globalCanvasGroup;
    public Image arrowImage;


    protected override void PreInitialization ()
    {
        base.PreInitialization ();

        // The CanvasGroup must sit on this same GameObject; it is the panel faded in before any
        // slide.
        globalCanvasGroup = GetComponent<CanvasGroup> ();
    }

    protected override void AddEvents ()
    {
        base.AddEvents ();

        EventManager.AddEvent<Coroutine> (BossSlidesEnum.StartBossSlides, TopicType.Function, true);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();

        EventManager.AddListener<Coroutine> (BossSlidesEnum.StartBossSlides, delegate
        {
            return StartCoroutine (StartBossSlides ());
        });
    }

    IEnumerator StartBossSlides ()
    {
        Debug.Log ("Start boss slides" + "\n");

        // The resource name adds 1 to this value, so currentDungeon 0 loads "Boss Slides 1".
        int currentDungeon = (int)EventManager.Invoke<DungeonGameData> (Topic.DungeonGameDataReferenceRequest).DungeonInstanceData.currentDungeon;

        //Activate panel
        yield return UtilitiesUI.ObjectActivation (globalCanvasGroup, ConstantValues.FADEINTIME);

        yield return new WaitForSecondsRealtime (0.5f);


        //Instantiate slides
        GameObject slidesToInstantiate = Instantiate (Resources.Load<GameObject> ("Boss Slides " + (currentDungeon + 1)), transform);
        BossSlides slidesClass = slidesToInstantiate.GetComponent<BossSlides> ();

        if (slidesClass == null)
        {
            Debug.LogError ("There's a problem with Resources, check it" + "\n");
            yield break;
        }

        //Manage sequence
        for (int i = 0; i < slidesClass.pages.Length; i++)
        {
            // A page's container is taken as the parent of its first block, so every page needs at
            // least one block.
            yield return UtilitiesUI.ObjectActivation (slidesClass.pages[i].blocks[0].gameObject.transform.parent.GetComponent<CanvasGroup> (), ConstantValues.FADEINTIME);

            for (int j = 0; j < slidesClass.pages[i].blocks.Length; j++)
            {
                yield return UtilitiesUI.ObjectActivation (slidesClass.pages[i].blocks[j], ConstantValues.FADEINTIME);

                // In timed mode every block of the first page waits loopTime plus FADEINTIME,
                // because i is the page index; blocks on later pages wait just loopTime.
                if (loopType.Equals (LoopTypeEnum.Click))
                {
                    // Waits for a press and then its release, so one click advances one block.
                    yield return new WaitUntil (() => Input.GetMouseButtonDown (0));
                    yield return new WaitUntil (() => Input.GetMouseButtonUp (0));
                }
                else
                    yield return new WaitForSecondsRealtime (i == 0 ? loopTime + ConstantValues.FADEINTIME : loopTime);
            }

            yield return UtilitiesUI.ObjectDeactivation (slidesClass.pages[i].blocks[0].gameObject.transform.parent.GetComponent<CanvasGroup> (), 0, ConstantValues.FADEOUTTIME);
        }
    }
}
