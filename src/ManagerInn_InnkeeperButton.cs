/*
 * Makes the innkeeper clickable. A click opens the innkeeper panel and plays either the phrases
 * for newly unlocked dungeons or a random set of pages, one page per mouse click. The count of
 * unlocked dungeons stored in InnData is compared with the live count from the dungeon statistics.
 * A mismatch shows the speech bubble and selects the unlock phrases, after which the stored count
 * is updated. While the dialogue plays, canEscape is false and the button is disabled; other code
 * reads canEscape through GetCanEscapeRequest.
 */
using Package.EventManager.Implementation;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;




public class ManagerInn_InnkeeperButton : ManagerBaseClass
{

    public GameObject speechBubble;

    InnData innDataReference;

    /// <summary>
    /// False before any dialogue has run, and from the start of each dialogue until 0.7 seconds
    /// after the arrow fades back in.
    /// </summary>
    private bool canEscape;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        if(speechBubble != null)
        speechBubble.SetActive(false);
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        Package.EventManager.EventManager.AddEvent<bool>(InnkeeperTopics.GetCanEscapeRequest,TopicType.Function,true);

    }

    protected override void AddListeners()
    {
        base.AddListeners();

        Package.EventManager.EventManager.AddListener(InnkeeperTopics.GetCanEscapeRequest , () => canEscape);

    }


    protected override void Initialization()
    {
        innDataReference = Package.EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest);

        int currentUnlockedDungeons = Package.EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Count(dungeon => dungeon.Unlocked);

        // A difference, such as 2 stored against 3 unlocked now, means the unlock phrases have not
        // been shown yet.
        if (!innDataReference.NumberOfUnlockedDungeons.Equals(currentUnlockedDungeons))
        {
            if(speechBubble != null)
            speechBubble.SetActive(true);
        }


        var button = GetComponent<Button>();

        if (button == null)
        {
            Debug.LogError("Innkeeper has no button, initialization failed" + "\n");
            return;
        }

        // The click listener is added only when the first tutorial was complete at initialization;
        // otherwise this code gives the button no action.
        if (innDataReference.FirstTutorialIsCompleted == true)
        {
            button.onClick.AddListener(() =>
            {
                

                //Grab a random message from the scriptable(Array are divided by dungeon unlocked) and prints it on screen when called.
                StartCoroutine(ShowRandomPhraseCO());
            });
        }
    }


    private IEnumerator ShowRandomPhraseCO()
    {
        canEscape = false;

        Package.EventManager.EventManager.Invoke(InnTopics.ClearTextInnkeeperParchmentRequest);

        Package.EventManager.EventManager.Invoke(InnTopics.FadeOutArrow);

        // Disabling the button keeps a second click from starting another copy of this coroutine
        // while it runs.
        GetComponent<Button>().enabled = false;

        yield return Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeInInnkeeperPanelRequest);

        InnData innDataRef = Package.EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest);

        int currentUnlockedDungeons = Package.EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Count(dungeon => dungeon.Unlocked);

        if (!innDataRef.NumberOfUnlockedDungeons.Equals(currentUnlockedDungeons))
        {
            // Updating the stored count here means the next click takes the random-phrase branch,
            // and the check in Initialization no longer finds a mismatch.
            innDataRef.NumberOfUnlockedDungeons = currentUnlockedDungeons;

            var unlockedPhrases = Package.EventManager.EventManager.Invoke<string[] , int>(InnTopics.GetInnkeeperUnlockPhraseRequest 
                                    , Package.EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest).NumberOfUnlockedDungeons);

            
            yield return new WaitForSecondsRealtime(.5f);

            if(speechBubble != null)
            speechBubble.SetActive(false);

            Package.EventManager.EventManager.Invoke(Topic.EnableUiInteractions);

            for (int i = 0; i < unlockedPhrases.Length; i++)
            {
                Package.EventManager.EventManager.Invoke(InnTopics.ClearTextInnkeeperParchmentRequest);
                yield return Package.EventManager.EventManager.Invoke<Coroutine, string>(InnTopics.WriteOnInnkeeperParchment, unlockedPhrases[i]);

                // Each page waits for a new left click after its typing coroutine has finished.
                yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
                
            }





        }
        else
        {
            var phrasesXdungeon = Package.EventManager.EventManager.Invoke<InnDialoguesScriptable.PhrasesForUnlockedDungeon[] , int>
                                     (InnTopics.GetInnkeeperRandomPhrasesRequest, 
                                     Package.EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest).NumberOfUnlockedDungeons);

            // Random.Range with ints excludes the upper bound, so the index is always valid; the
            // array needs at least one entry.
            var chosenPhrases = phrasesXdungeon[Random.Range(0, phrasesXdungeon.Length)];
            var rightTexts = chosenPhrases.pages;

                yield return new WaitForSecondsRealtime(.5f);

            if(speechBubble != null)
            speechBubble.SetActive(false);

            Package.EventManager.EventManager.Invoke(Topic.EnableUiInteractions);

            for (int i = 0; i < rightTexts.Length; i++)
            {
                Package.EventManager.EventManager.Invoke(InnTopics.ClearTextInnkeeperParchmentRequest);
                yield return Package.EventManager.EventManager.Invoke<Coroutine, string>(InnTopics.WriteOnInnkeeperParchment, rightTexts[i]);

                yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
                
                }




            

        }


        Package.EventManager.EventManager.Invoke(InnTopics.FadeInArrowRequest);
        // Unlike the realtime waits above, this wait uses scaled time, so it stretches or stops
        // with Time.timeScale.
        yield return new WaitForSeconds(.7f);
        canEscape = true;

        GetComponent<Button>().enabled = true;

    }



}
