/*
 * Shows the player's gold and animates changes to it. The RefreshPlayerGoldRequest function topic
 * starts a coroutine that counts the displayed gold down over DECREASE_GOLD_TIME and returns that
 * Coroutine, so a caller can yield until the count ends. The new total is written to PlayerEconomy
 * only at the end of the count. The StartNotEnoughGoldFeedback event pulses this object's scale
 * and flashes the gold text red. notEnoughFeedbackCoroutine keeps that feedback from being started
 * again while it is still running.
 */
using Package.EventManager;
using System;
using System.Collections;
using UnityEngine;

public class ManagerDungeonChoose_PlayerGold : ManagerBaseClass
{
    //private constants
    private const float DECREASE_GOLD_TIME = 1.5f;

    //private references
    private RepoDungeonChoose_PlayerGold repo;


    /// <summary>
    /// Null means no not-enough-gold feedback is running. The listener sets it and
    /// NotEnoughFeedbackCO clears it as its last step, so requests made in between are ignored.
    /// </summary>
    private Coroutine notEnoughFeedbackCoroutine = null;

    //builder
    public ManagerDungeonChoose_PlayerGold()
    {

    }
	
    //preInit
    protected override void PreInitialization()
    {
        // The repo has to sit on the same GameObject as this manager.
        repo = GetComponent<RepoDungeonChoose_PlayerGold>();
    }
	
	//add events
    protected override void AddEvents()
    {
        //add function that decrease the player gold
        EventManager.AddEvent<Coroutine,int>(DungeonChooseTopics.RefreshPlayerGoldRequest,TopicType.Function,false);
	
        //add event to shake the  animation
        EventManager.AddEvent(DungeonChooseTopics.StartNotEnoughGoldFeedback,true);
    }

    //add listeners
    protected override void AddListeners()
    {
        //add listener decreasing gold after travel
        EventManager.AddListener<Coroutine, int>(DungeonChooseTopics.RefreshPlayerGoldRequest, (_goldSpent) => { return StartCoroutine(DecreasePlayerGoldCO(_goldSpent)); });
	
        //add listener to shake the bag and play an animation
        EventManager.AddListener(DungeonChooseTopics.StartNotEnoughGoldFeedback, () => {
            // Only the text coroutine is stored. ScaleBagCO is started only when this guard
            // passes, so the bag pulse cannot stack either.
            if (notEnoughFeedbackCoroutine != null) return;
            StartCoroutine(ScaleBagCO());
            notEnoughFeedbackCoroutine = StartCoroutine(NotEnoughFeedbackCO());
        });
    }

    //initialize manager
    protected override void Initialization()
    {
           // The gold is read once here. After this, the text changes only through
           // DecreasePlayerGoldCO.
           repo.goldText.text = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold.ToString();
    }

    #region Logic

    /// <summary>
    /// Decrease gold playing a sound and tinting the gold text
    /// </summary>
    private IEnumerator DecreasePlayerGoldCO(int _goldSpent)
    {
        // A spend of zero ends at once, with no sound, tint or text change. A caller yielding on
        // the returned Coroutine is not held up by it.
        if (_goldSpent.Equals(0)) yield break;
        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Money);

        // Asks the selected-dungeon panel to count its gold-cost text down to zero over the same
        // duration, so both counters finish together.
        EventManager.Invoke<DungeonName, float>(DungeonChooseTopics.DecreaseRequestedGoldText, EventManager.Invoke<DungeonName>(DungeonChooseTopics.GetSelectedDungeonRequest), DECREASE_GOLD_TIME);
        PlayerEconomy playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
        // The target comes from the gold before spending. CurrentGold is not changed during the
        // loop, so the lerp start stays fixed. Example: 500 gold and a spend of 120 give a target
        // of 380, and at step 0.5 the text shows 440.
        int targetGold = playerEconomy.CurrentGold - _goldSpent;
        repo.goldText.color = Color.red;
        float step = 0;

        //decrease by spent amount
        while (step < 1)
        {
            // The step can pass 1 on the last frame. Mathf.Lerp clamps its t, so that frame shows
            // exactly targetGold.
            step += Time.deltaTime / DECREASE_GOLD_TIME;
            repo.goldText.text = ((int)Mathf.Lerp(  playerEconomy.CurrentGold, targetGold, step)).ToString();
            yield return null;
        }

        //restore color and save the result
        repo.goldText.color = Color.white;
        // The economy is updated only here. If the coroutine stops before this line, the displayed
        // number and the stored gold differ.
        playerEconomy.CurrentGold = targetGold;
    }

    /// <summary>
    /// scale down and recolor the gold text
    /// </summary>
    private IEnumerator NotEnoughFeedbackCO()
    {
        repo.goldText.color = Color.red;
        Transform goldTextTransform = repo.goldText.transform;
        // The text jumps to 1.6 times its size and stays there for 0.8 real seconds, which
        // timeScale does not affect. It then shrinks back over 0.5 seconds of scaled time while
        // its colour fades from red to white.
        Vector3 startLocalScale = new Vector3(1.6f, 1.6f, 1.6f);
        goldTextTransform.localScale = startLocalScale;
        yield return new WaitForSecondsRealtime(0.8f);
        float step = 0;

        while (step < 1)
        {
            step += Time.deltaTime / 0.5f;
            goldTextTransform.localScale = Vector3.Lerp(startLocalScale, Vector3.one, step);
            repo.goldText.color = Color.Lerp(Color.red, Color.white, step);
            yield return null;
        }

        // Sets the exact end values after the loop.
        repo.goldText.color = Color.white;
        goldTextTransform.localScale = Vector3.one;
        // Clearing the field lets the next StartNotEnoughGoldFeedback run again.
        notEnoughFeedbackCoroutine = null;
    }

    /// <summary>
    /// Scales the GameObject holding this manager up to 1.1 over 0.15 seconds, then back to 1 over
    /// another 0.15 seconds.
    /// </summary>
    private IEnumerator ScaleBagCO()
    {
        Transform bagTransform = gameObject.transform;
        Vector3 targetScale = new Vector3(1.1f, 1.1f, 1.1f);
        float step = 0;
        while (step < 1)
        {
            step += Time.deltaTime / 0.15f;
            bagTransform.localScale = Vector3.Lerp(Vector3.one, targetScale, step);
            yield return null;
        }
        // The step may start just above 1 after the first loop. Lerp clamps it, and the loop
        // leaves the object at Vector3.one once the step reaches 0 or below.
        while (step > 0)
        {
            step -= Time.deltaTime / 0.15f;
            bagTransform.localScale = Vector3.Lerp(Vector3.one, targetScale, step);
            yield return null;
        }
    }
    #endregion
}
