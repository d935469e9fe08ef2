/*
 * Remembers deck builder UI state in a shared DeckBuilderData object and replays it on Start by
 * raising simulated clicks. Initialization fetches that object through the
 * DeckBuilderDataReferenceRequest topic. Listeners then store in it which class panel was last
 * opened, which ability card was last selected and whether the reset panel is open. On Start the
 * stored panel is reopened first and the stored slot reselected second. Every listener writes
 * through deckBuilderData, which is assigned only in Initialization.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerDeckBuilderSceneMemory : ManagerBaseClass
{
	/// <summary>
	/// Assigned in Initialization from DeckBuilderDataReferenceRequest; the listeners below write
	/// to it and the Evaluate methods read it.
	/// </summary>
	DeckBuilderData deckBuilderData;


    #region Constructors

    public ManagerDeckBuilderSceneMemory() : base() { }

    #endregion

    #region Methods
    /// <summary>
    /// Registers only the two reset-panel topics, and base.AddEvents is not called here.
    /// </summary>
    protected override void AddEvents()
    {
		EventManager.AddEvent(DeckBuilderTopics.ResetPanelOpened, true);
		EventManager.AddEvent(DeckBuilderTopics.ResetPanelClosed, true);
	}

	protected override void AddListeners()
    {
		base.AddListeners();

		EventManager.AddListener(DeckBuilderTopics.ResetPanelOpened, () =>
		{
			this.deckBuilderData.ResetPanelOpened = true;
		});

		EventManager.AddListener(DeckBuilderTopics.ResetPanelClosed, () =>
		{
			this.deckBuilderData.ResetPanelOpened = false;
		});
	}

	protected override void Initialization()
	{
		this.deckBuilderData = EventManager.Invoke<DeckBuilderData>(Topic.DeckBuilderDataReferenceRequest);
	}

	/// <summary>
	/// Subscribes to panel and ability topics registered elsewhere. Each panel request overwrites
	/// ClassPanelOpened, so only the last panel opened is remembered.
	/// </summary>
	protected override void AddListenersToExternalSceneEvents()
	{
		EventManager.AddListener(DeckBuilderTopics.OpenWarriorPanelRequest, () =>
		{
			this.deckBuilderData.ClassPanelOpened = DeckBuilderPanel.Warrior;
		});

		EventManager.AddListener(DeckBuilderTopics.OpenRoguePanelRequest, () =>
		{
			this.deckBuilderData.ClassPanelOpened = DeckBuilderPanel.Rogue;
		});

		EventManager.AddListener(DeckBuilderTopics.OpenMagePanelRequest, () =>
		{
			this.deckBuilderData.ClassPanelOpened = DeckBuilderPanel.Mage;
		});

		EventManager.AddListener(DeckBuilderTopics.OpenSupportPanelRequest, () =>
		{
			this.deckBuilderData.ClassPanelOpened = DeckBuilderPanel.Support;
		});

		EventManager.AddListener(DeckBuilderTopics.OpenEpicPanelRequest, () =>
		{
			this.deckBuilderData.ClassPanelOpened = DeckBuilderPanel.Epic;
		});

		// Stores the chosen ability; EvaluateSlotSelected later uses it to decide which class's
		// slot topic to raise.
		EventManager.AddListener<AbilityCardEnum>(DeckBuilderTopics.UpdateCardVisibilityFeedbackRequest, (AbilityCardEnum _abilitySelected) =>
		{
			this.deckBuilderData.AbilitySelected = _abilitySelected;

		});
	}

	/// <summary>
	/// The order matters for the replay: with ClassPanelOpened = Mage and AbilitySelected =
	/// FireBall, Start raises SimulateMageButtonClick and then SimulateMageSlotSelected with
	/// FireBall.
	/// </summary>
	void Start()
	{
		//Class panels
		this.EvaluateClassPanels();

		//Slot selected
		this.EvaluateSlotSelected();

		//Reset panel
		this.EvaluateResetPanel();
	}

	/// <summary>
	/// Maps the stored panel to the matching simulated button click. None, or any value not listed,
	/// raises nothing.
	/// </summary>
	void EvaluateClassPanels()
	{
		switch (this.deckBuilderData.ClassPanelOpened)
		{
			case DeckBuilderPanel.None: break;
			case DeckBuilderPanel.Warrior:
				{
                    EventManager.Invoke(DeckBuilderTopics.SimulateWarriorButtonClick);
                }
                break;
			case DeckBuilderPanel.Mage:
				{
                    EventManager.Invoke(DeckBuilderTopics.SimulateMageButtonClick);
                }
				break;
			case DeckBuilderPanel.Rogue:
				{
                    EventManager.Invoke(DeckBuilderTopics.SimulateRogueButtonClick);
                }
				break;
			case DeckBuilderPanel.Support:
				{
                    EventManager.Invoke(DeckBuilderTopics.SimulateSupportButtonClick);
                }
				break;
			case DeckBuilderPanel.Epic:
				{
                    EventManager.Invoke(DeckBuilderTopics.SimulateEpicButtonClick);
                }
				break;
		}
	}

	/// <summary>
	/// Routes the stored ability to the slot-selection topic of the class group it belongs to and
	/// passes the ability along. Values not listed raise no event.
	/// </summary>
	void EvaluateSlotSelected()
	{
		switch (this.deckBuilderData.AbilitySelected)
		{
			case AbilityCardEnum.ArcaneBolt:
			case AbilityCardEnum.ArcaneExplosion:
			case AbilityCardEnum.ArcaneMissiles:
			case AbilityCardEnum.ArcaneWall:
            case AbilityCardEnum.ColdTouch:
			case AbilityCardEnum.FireBall:
			case AbilityCardEnum.FireWall:
			case AbilityCardEnum.FlameThrower:
			case AbilityCardEnum.FrostBolt:
			case AbilityCardEnum.IceNova:
			case AbilityCardEnum.IceWall:
			case AbilityCardEnum.Meteor:
				{
                    EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.SimulateMageSlotSelected, this.deckBuilderData.AbilitySelected);
                }
                break;

			case AbilityCardEnum.BladeTwister:
			case AbilityCardEnum.BlindFury:
			case AbilityCardEnum.CounterMove:
            case AbilityCardEnum.DefensivePosition:
			case AbilityCardEnum.FuriousAttack:
			case AbilityCardEnum.Header:
			case AbilityCardEnum.Kick:
			case AbilityCardEnum.MightyBlow:
			case AbilityCardEnum.QuickAttack:
			case AbilityCardEnum.ShieldBash:
			case AbilityCardEnum.Taunt:
			case AbilityCardEnum.WarCry:
                {
                    EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.SimulateWarriorSlotSelected, this.deckBuilderData.AbilitySelected);
                }
                break;

			case AbilityCardEnum.BackStab:
			case AbilityCardEnum.Bolas:
			case AbilityCardEnum.NailBomb:
			case AbilityCardEnum.PoisonedArrow:
			case AbilityCardEnum.PoisonedBlade:
			case AbilityCardEnum.PoisonedBomb:
			case AbilityCardEnum.PoisonedDart:
			case AbilityCardEnum.ShadowStep:
			case AbilityCardEnum.Shuriken:
			case AbilityCardEnum.SmokeBomb:
			case AbilityCardEnum.SneakAttack:
			case AbilityCardEnum.Stealth:
                {
                    EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.SimulateRogueSlotSelected, this.deckBuilderData.AbilitySelected);
                }
                break;

			case AbilityCardEnum.Antidote:
			case AbilityCardEnum.BigHp:
			case AbilityCardEnum.MediumHp:
			case AbilityCardEnum.SmallHp:
			case AbilityCardEnum.AntiFire:
			case AbilityCardEnum.BigEp:
			case AbilityCardEnum.MediumEp:
			case AbilityCardEnum.SmallEp:
			case AbilityCardEnum.AntiCold:
			case AbilityCardEnum.BigMp:
			case AbilityCardEnum.MediumMp:
			case AbilityCardEnum.SmallMp:
                {
                    EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.SimulateSupportSlotSelected, this.deckBuilderData.AbilitySelected);
                }
                break;

			case AbilityCardEnum.SpiderInfection:
			case AbilityCardEnum.SoulDrain:
			case AbilityCardEnum.StoneSkin:
			// Locked is grouped with the epic cards, so it is reselected through the epic slot
			// topic.
			case AbilityCardEnum.Locked:
                {
                    EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.SimulateEpicSlotSelected, this.deckBuilderData.AbilitySelected);
                }
                break;
		}
	}

	/// <summary>
	/// Called last by Start but does nothing; this class writes ResetPanelOpened and never reads
	/// it.
	/// </summary>
	void EvaluateResetPanel()
	{
		//Immplementation is done at DeckBuilderTopics.ResetPanelOpened listener
	}
	#endregion
}
