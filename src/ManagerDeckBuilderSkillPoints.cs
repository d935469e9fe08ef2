/*
 * Controls the skill-point upgrade button, its counter text and an animated highlight image. Each
 * use reads a PlayerAbilities object through PlayerAbilitiesReferenceRequest. Clicking the button
 * spends one free point, refreshes the counter and then raises IncreaseAbilityLevel. Other
 * deck-builder code toggles the button through the topics registered here. UpdateSkillPointsData
 * enables it only when points remain and DependencyIsUnlocked returns true. External Deselection
 * and ReInitializeAbilityGraphics events disable it again.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;

public class ManagerDeckBuilderSkillPoints : ManagerBaseClass
{
    public RepoDeckBuilderSkillPoints repoDeckBuilderSkillPoints;


    #region Constructors

    public ManagerDeckBuilderSkillPoints() : base() { }

    #endregion

    #region Methods

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(DeckBuilderTopics.EnableSkillPointUpgradeButton, true);
        EventManager.AddEvent(DeckBuilderTopics.DisableSkillPointUpgradeButton, true);
        EventManager.AddEvent(DeckBuilderTopics.UpdateSkillPointsData, true);
        EventManager.AddEvent(DeckBuilderTopics.RemoveAnimatedImage, true);
        EventManager.AddEvent<bool>(DeckBuilderTopics.SetActiveSkillPointButton, TopicType.Event, true);
    }


    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(DeckBuilderTopics.EnableSkillPointUpgradeButton, () =>
        {
            PlayerAbilities playerAbilities = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);

            // With zero or fewer free points nothing changes, because there is no else branch; a
            // button that is already enabled stays enabled.
            if (playerAbilities.FreeAbilityPoints > 0)
            {
                this.repoDeckBuilderSkillPoints.button.interactable = true;
                this.repoDeckBuilderSkillPoints.animatedImage.gameObject.SetActive(true);
            }
        });

        EventManager.AddListener(DeckBuilderTopics.DisableSkillPointUpgradeButton, () =>
        {
            this.repoDeckBuilderSkillPoints.button.interactable = false;
            this.repoDeckBuilderSkillPoints.animatedImage.gameObject.SetActive(false);
        });

        EventManager.AddListener(DeckBuilderTopics.UpdateSkillPointsData, this.ReInitialize);

        EventManager.AddListener(DeckBuilderTopics.RemoveAnimatedImage, () =>
        {
            this.repoDeckBuilderSkillPoints.animatedImage.gameObject.SetActive(false);
        });

        EventManager.AddListener<bool>(DeckBuilderTopics.SetActiveSkillPointButton, (bool _value) =>
        {
            this.repoDeckBuilderSkillPoints.button.gameObject.SetActive(_value);
        });
    }

    protected override void Initialization()
    {
        // Starts non-interactable; only EnableSkillPointUpgradeButton or UpdateSkillPointsData
        // make it clickable.
        this.repoDeckBuilderSkillPoints.button.interactable = false;

        this.repoDeckBuilderSkillPoints.text.text = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints.ToString();

        this.repoDeckBuilderSkillPoints.button.onClick.AddListener(() => 
        {
            PlayerAbilities playerAbilities = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);

            // Spends one point. With 3 free and 2 spent, a click leaves 2 free and 3 spent, and
            // the text shows 2.
            playerAbilities.FreeAbilityPoints -= 1;
            playerAbilities.SpentAbilityPoints += 1;

            this.repoDeckBuilderSkillPoints.text.text = playerAbilities.FreeAbilityPoints.ToString();
        });

        // Second click listener, added after the spending one, so IncreaseAbilityLevel is raised
        // after the counter text is updated.
        this.repoDeckBuilderSkillPoints.button.onClick.AddListener(() =>
        {
            EventManager.Invoke(DeckBuilderTopics.IncreaseAbilityLevel);
        });


        // Hides the button when there are no free points at load; any other value, including a
        // negative one, shows it.
        if (EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints == 0)
        {
            this.repoDeckBuilderSkillPoints.button.gameObject.SetActive(false);
        }
        else
        {
            this.repoDeckBuilderSkillPoints.button.gameObject.SetActive(true);
        }
    }


    void ReInitialize()
    {
        int freeAbilityPoints = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints;

        // Both conditions must hold. Because && short-circuits, DependencyIsUnlocked is queried
        // only when free points are above zero.
        if (freeAbilityPoints > 0 && EventManager.Invoke<bool>(DeckBuilderTopics.DependencyIsUnlocked))
        {
            this.repoDeckBuilderSkillPoints.button.interactable = true;
        }
        else
        {
            this.repoDeckBuilderSkillPoints.button.interactable = false;
        }

        this.repoDeckBuilderSkillPoints.text.text = freeAbilityPoints.ToString();
    }

    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();

        EventManager.AddListener(DeckBuilderTopics.Deselection, () =>
        {
            this.repoDeckBuilderSkillPoints.button.interactable = false;
        });

        // Refreshes the counter but leaves the button disabled until an enable topic fires.
        EventManager.AddListener(DeckBuilderTopics.ReInitializeAbilityGraphics, () =>
        {
            this.repoDeckBuilderSkillPoints.button.interactable = false;
            this.repoDeckBuilderSkillPoints.text.text = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints.ToString();
        });
    }
    #endregion
}
