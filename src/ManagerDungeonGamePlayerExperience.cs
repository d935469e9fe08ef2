/*
 * Tracks player experience on a bar split into a permanent part and a per-run dungeon part, plus a
 * surplus bar for progress past a level gained during the run. PreInitialization reads the
 * player's stats, draws the permanent progress and copies it into the dungeon values, so a run
 * starts from the saved level. During play, ExpChanged sets dungeon exp outright, while
 * ExpIncreased adds to it and may level up once per call by starting TemporaryLevelUpCO, which
 * counts the level in levelsGainedInThisRun. ConsolidateExp copies the dungeon values back into
 * the permanent ones and grants one ability point per counted level. The exp needed per level
 * always comes from the ExpNeededForNextLevelRequest topic.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections;
using UnityEngine;

public class ManagerDungeonGamePlayerExperience : ManagerBaseClass
{
    [SerializeField]
    private RepoDungeonGamePlayerExperience repoDungeonGamePlayerExperience;

    // Private Fields
    private PlayerExperience playerExperience;
    /// <summary>
    /// Levels gained since the run began; a nonzero count moves later gains onto the surplus bar
    /// and makes consolidation grant ability points.
    /// </summary>
    private int levelsGainedInThisRun;
    /// <summary>
    /// Marker position computed from permanent progress and applied to both end-of-bar markers as a
    /// local position.
    /// </summary>
    private Vector3 glowPosition;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        // A missing stats object, or one without PlayerExperience, is caught by the null check.
        this.playerExperience = EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest)?.PlayerExperience;

        if (this.playerExperience == null)
        {
            Debug.LogError("There is an issue retrieving Player Stats\n");

            return;
        }

        // Level Text.
        this.repoDungeonGamePlayerExperience.text.text = "lvl " + this.playerExperience.CurrentPermanentLevel;

        // ExpNeededToNextLevel.
        this.playerExperience.ExpNeededToNextPermanentLevel = EventManager.Invoke<int, int>
            (Topic.ExpNeededForNextLevelRequest, this.playerExperience.CurrentPermanentLevel);

        // Exp must stay below the amount needed for the current level; otherwise the bars and the
        // dungeon values are left unset.
        if (this.playerExperience.ExpNeededToNextPermanentLevel <= this.playerExperience.CurrentPermanentExp)
        {
            Debug.LogError("There is an issue with Player Current Exp\n");

            return;
        }

        // Exp bar.
        this.repoDungeonGamePlayerExperience.permanentExp.fillAmount = Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextPermanentLevel,
            this.playerExperience.CurrentPermanentExp);

        // Both bars start at the same fill; later gains move only the dungeon bar ahead of the
        // permanent one.
        this.repoDungeonGamePlayerExperience.dungeonExp.fillAmount = Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextPermanentLevel,
            this.playerExperience.CurrentPermanentExp);

        // No level has been gained yet in this run, so the surplus bar starts empty.
        this.repoDungeonGamePlayerExperience.surplusExp.fillAmount = 0;

        // Positions.
        this.glowPosition = new Vector3(Mathf.Lerp(this.repoDungeonGamePlayerExperience.startingPos.localPosition.x, this.repoDungeonGamePlayerExperience.endingPos.localPosition.x,
            this.repoDungeonGamePlayerExperience.permanentExp.fillAmount), this.repoDungeonGamePlayerExperience.startingPos.localPosition.y,
            this.repoDungeonGamePlayerExperience.startingPos.localPosition.z);

        // The x is lerped between the start and end markers by the permanent fill, keeping the
        // start marker's y and z: with start x -100, end x 100 and fill 0.5, both markers sit at x
        // 0.
        this.repoDungeonGamePlayerExperience.endOfDungeonExp.localPosition = this.glowPosition;
        this.repoDungeonGamePlayerExperience.endOfPermanentExp.localPosition = this.glowPosition;        

        // Dungeon Temporary Exp.
        this.playerExperience.CurrentDungeonExp = this.playerExperience.CurrentPermanentExp;
        // The dungeon values mirror the permanent ones at start; play changes only the dungeon set
        // until ConsolidateExp copies it back.
        this.playerExperience.CurrentDungeonLevel = this.playerExperience.CurrentPermanentLevel;
        this.playerExperience.ExpNeededToNextDungeonLevel = this.playerExperience.ExpNeededToNextPermanentLevel;
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        // ExpChanged is a plain event taking the level and then the exp. The other two are
        // functions that return the coroutine animating the change, so callers can wait on it.
        EventManager.AddEvent<int, int>(PlayerExperienceTopics.ExpChanged, TopicType.Event);

        EventManager.AddEvent<Coroutine, int>(PlayerExperienceTopics.ExpIncreased, TopicType.Function);

        EventManager.AddEvent<Coroutine>(PlayerExperienceTopics.ConsolidateExp, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // Dungeon Current Exp.
        EventManager.AddListener<int, int>(PlayerExperienceTopics.ExpChanged, delegate (int _newLevelValue, int _newExpValue)
        {
            // Sets exp outright rather than adding to it, unlike ExpIncreased, and never starts
            // the level-up animation.
            this.playerExperience.CurrentDungeonExp = _newExpValue;

            // Level Up
            if (this.playerExperience.CurrentDungeonLevel != _newLevelValue)
            {
                // On a level change the permanent fill is cleared, and the dungeon bar is redrawn
                // against the new level's requirement.
                this.repoDungeonGamePlayerExperience.permanentExp.fillAmount = 0;

                this.playerExperience.ExpNeededToNextDungeonLevel = EventManager.Invoke<int, int>(Topic.ExpNeededForNextLevelRequest, _newLevelValue);

                // Failsafe.
                if (this.playerExperience.ExpNeededToNextDungeonLevel <= _newExpValue)
                {
                    Debug.LogError("There is an issue with Player Current Exp\n");

                    // The early return also skips storing the new level below.
                    return;
                }

                this.repoDungeonGamePlayerExperience.dungeonExp.fillAmount = Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel, _newExpValue);
            }
            else
            {
                this.repoDungeonGamePlayerExperience.dungeonExp.fillAmount = Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                    _newExpValue);
            }

            this.playerExperience.CurrentDungeonLevel = _newLevelValue;
        });

        // Dungeon Current Exp.
        EventManager.AddListener<Coroutine, int>(PlayerExperienceTopics.ExpIncreased, delegate (int _expGained)
        {
            this.playerExperience.CurrentDungeonExp += _expGained;

            // The dungeon marker is tweened toward the new fraction before the level check; on a
            // level-up the clamped fraction is 1, so it heads for the bar end, which
            // TemporaryLevelUpCO also targets.
            this.repoDungeonGamePlayerExperience.endOfDungeonExp.DOMoveX(Mathf.Lerp(this.repoDungeonGamePlayerExperience.startingPos.position.x,
                this.repoDungeonGamePlayerExperience.endingPos.position.x, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel, this.playerExperience.CurrentDungeonExp
                )), ConstantValues.PRIMARYSTATVARIATIONTIME, false).SetEase(Ease.Linear);

            // Exp reaching the threshold levels up. Only one level is carried per call, so a gain
            // spanning several levels leaves the remainder above the new threshold.
            if (this.playerExperience.ExpNeededToNextDungeonLevel <= this.playerExperience.CurrentDungeonExp)
            {
                // With 100 needed and 80 held, a gain of 30 gives 110. The 10 over becomes the new
                // exp, the level rises by one, and the requirement is fetched for that level.
                int expInTheNextlevel = this.playerExperience.CurrentDungeonExp - this.playerExperience.ExpNeededToNextDungeonLevel;

                this.playerExperience.CurrentDungeonLevel++;

                this.playerExperience.ExpNeededToNextDungeonLevel = EventManager.Invoke<int, int>(Topic.ExpNeededForNextLevelRequest, this.playerExperience.CurrentDungeonLevel);

                this.playerExperience.CurrentDungeonExp = expInTheNextlevel;

                // The caller gets the level-up coroutine, which replaces the normal bar update for
                // this gain.
                return this.StartCoroutine(this.TemporaryLevelUpCO(expInTheNextlevel));
            }

            // After a level this run, progress shows on the surplus bar, because
            // TemporaryLevelUpCO left the dungeon bar full.
            if (levelsGainedInThisRun > 0)
            {
                return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.surplusExp, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                    this.playerExperience.CurrentDungeonExp), ConstantValues.PRIMARYSTATVARIATIONTIME);
            }

            return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.dungeonExp, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                this.playerExperience.CurrentDungeonExp), ConstantValues.PRIMARYSTATVARIATIONTIME);
        });

        EventManager.AddListener<Coroutine>(PlayerExperienceTopics.ConsolidateExp, delegate ()
        {
            return this.StartCoroutine(this.ConsolidateExpCO());
        });
    }

    private IEnumerator TemporaryLevelUpCO(int _expIntheNextLevel)
    {
        // Finishes the old level: the marker moves to the end and the dungeon bar fills to full,
        // and the coroutine waits for the fill.
        this.repoDungeonGamePlayerExperience.endOfDungeonExp.DOMoveX(this.repoDungeonGamePlayerExperience.endingPos.position.x, 
            ConstantValues.PRIMARYSTATVARIATIONTIME, false).SetEase(Ease.Linear);

        yield return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.dungeonExp, 1, ConstantValues.PRIMARYSTATVARIATIONTIME);

        // The marker snaps back to the bar start for the new level, keeping its height.
        this.repoDungeonGamePlayerExperience.endOfDungeonExp.position = new Vector3(this.repoDungeonGamePlayerExperience.startingPos.position.x,
            this.repoDungeonGamePlayerExperience.endOfDungeonExp.position.y, this.repoDungeonGamePlayerExperience.endOfDungeonExp.position.z);

        // The shown level stays the permanent one, with a plus and yellow text, until
        // ConsolidateExp confirms it.
        this.repoDungeonGamePlayerExperience.text.text = "Lvl " + this.playerExperience.CurrentPermanentLevel + "+";

        this.repoDungeonGamePlayerExperience.text.color = Color.yellow;

        // The marker and the surplus bar move to the carried-over fraction in half the usual time;
        // for example, 10 of a new 120 needed gives about 0.083.
        this.repoDungeonGamePlayerExperience.endOfDungeonExp.DOMoveX(Mathf.Lerp(this.repoDungeonGamePlayerExperience.startingPos.position.x,
                this.repoDungeonGamePlayerExperience.endingPos.position.x, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel, this.playerExperience.CurrentDungeonExp
                )), ConstantValues.PRIMARYSTATVARIATIONTIME / 2, false).SetEase(Ease.Linear);

        yield return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.surplusExp, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                    this.playerExperience.CurrentDungeonExp), ConstantValues.PRIMARYSTATVARIATIONTIME / 2);

        // Counted only after both animations finish.
        this.levelsGainedInThisRun++;
    }

    private IEnumerator ConsolidateExpCO()
    {
        // Dungeon values are committed before the first yield, so the permanent data is updated
        // even if the animation is cut short.
        this.playerExperience.CurrentPermanentExp = this.playerExperience.CurrentDungeonExp;
        this.playerExperience.CurrentPermanentLevel = this.playerExperience.CurrentDungeonLevel;
        this.playerExperience.ExpNeededToNextPermanentLevel = this.playerExperience.ExpNeededToNextDungeonLevel;

        yield return UtilitiesUI.ObjectActivation(this.repoDungeonGamePlayerExperience.fadeBackground, 0.8f);

        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Exp);

        if (levelsGainedInThisRun > 0)
        {
            // Free and total ability points each rise by one per level gained this run.
            EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints += levelsGainedInThisRun;
            EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalAbilityPoints += levelsGainedInThisRun;

            this.repoDungeonGamePlayerExperience.endOfPermanentExp.DOMoveX(this.repoDungeonGamePlayerExperience.endingPos.position.x,
                1f, false).SetEase(Ease.Linear);

            // The permanent bar fills to the end over one second before the level text changes.
            yield return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.permanentExp, 1, 1);

            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.LevelUp);

            this.repoDungeonGamePlayerExperience.text.text = "Lvl " + this.playerExperience.CurrentPermanentLevel;

            this.repoDungeonGamePlayerExperience.dungeonExp.fillAmount = 0;
            // Both bars are cleared for the new level, and the marker restarts from the bar start.
            this.repoDungeonGamePlayerExperience.permanentExp.fillAmount = 0;

            this.repoDungeonGamePlayerExperience.endOfPermanentExp.position = new Vector3(this.repoDungeonGamePlayerExperience.startingPos.position.x,
            this.repoDungeonGamePlayerExperience.endOfDungeonExp.position.y, this.repoDungeonGamePlayerExperience.endOfDungeonExp.position.z);

            // The marker target uses the dungeon values, which now equal the permanent ones copied
            // at the start of this coroutine.
            this.repoDungeonGamePlayerExperience.endOfPermanentExp.DOMoveX(Mathf.Lerp(this.repoDungeonGamePlayerExperience.startingPos.position.x,
                this.repoDungeonGamePlayerExperience.endingPos.position.x, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                this.playerExperience.CurrentDungeonExp)), 1f, false).SetEase(Ease.Linear);

            // Moves the permanent bar to child index 3 among its siblings, which changes UI draw
            // order, since later siblings draw on top.
            this.repoDungeonGamePlayerExperience.permanentExp.gameObject.transform.SetSiblingIndex(3);

            yield return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.permanentExp, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextPermanentLevel,
                this.playerExperience.CurrentDungeonExp), 1);
        }
        else
        {
            // Without a level-up, the marker and the permanent bar just move to the new progress
            // over two seconds.
            this.repoDungeonGamePlayerExperience.endOfPermanentExp.DOMoveX(Mathf.Lerp(this.repoDungeonGamePlayerExperience.startingPos.position.x,
                this.repoDungeonGamePlayerExperience.endingPos.position.x, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextDungeonLevel,
                this.playerExperience.CurrentPermanentExp)), 2f, false).SetEase(Ease.Linear);

            yield return UtilitiesUI.SmoothVariation(this.repoDungeonGamePlayerExperience.permanentExp, Mathf.InverseLerp(0, this.playerExperience.ExpNeededToNextPermanentLevel,
                this.playerExperience.CurrentPermanentExp), 2);
        } 
    }
}
