/*
 * Keeps one stat value text in the inventory shop in step with the player economy. Each instance
 * listens on its own variation topic, named after its buffType, to show a preview value in a given
 * colour. The reset, saved-value and default-colour topics are shared by all instances.
 * Initialization triggers the shared saved-value refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

public class ManagerInventoryShop_Stats : ManagerBaseClass
{
    #region [FIELDS]

    /// <summary>
    /// Selects which stat is shown; as a string it also completes this panel's topic name and is
    /// matched against equipment buff names.
    /// </summary>
    public Effects buffType;
    private Color defaultColor;
    private RepoInventoryShop_Stats repo;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoInventoryShop_Stats>();

        // Captured before any colour change, so it holds the text colour set up in the scene and
        // is used for resets and for GetDefaultColor.
        defaultColor = repo.textValue.color;
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        // Example: with buffType Health the topic is the SetVariationValueText name followed by
        // Health, so only the Health panel receives that value.
        EventManager.EventManager.AddEvent<Color, int>(InventoryShop_Stats_Topics.SetVariationValueText.ToString() + buffType.ToString(), TopicType.Event, true);
        EventManager.EventManager.AddEvent(InventoryShop_Stats_Topics.ResetColorText);
        EventManager.EventManager.AddEvent(InventoryShop_Stats_Topics.UpdateSavedValue);
        EventManager.EventManager.AddEvent<Color>(InventoryShop_Stats_Topics.GetDefaultColor, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // Update UI color and value.
        EventManager.EventManager.AddListener<Color, int>(InventoryShop_Stats_Topics.SetVariationValueText.ToString() + buffType.ToString(), (Color _color, int _value) =>
        {
            if (repo.textValue == null)
            {
                Debug.LogError(gameObject + "  have no reference on its repo, please fix it.\n");
                return;
            }

            repo.textValue.color = _color;
            repo.textValue.text = _value.ToString();

            // Color.Equals compares components exactly, so only pure green or pure red turns the
            // outline on; any other colour turns it off.
            if (_color.Equals(Color.green) || _color.Equals(Color.red))
            {
                repo.textValue.GetComponent<Outline>().enabled = true;
            }
            else
            {
                repo.textValue.GetComponent<Outline>().enabled = false;
            }
        });

        // Set default text color.
        EventManager.EventManager.AddListener(InventoryShop_Stats_Topics.ResetColorText, () =>
        {
            // UI color reset.
            repo.textValue.color = defaultColor;
            repo.textValue.GetComponent<Outline>().enabled = false;
        });

        // Update saved value.
        EventManager.EventManager.AddListener(InventoryShop_Stats_Topics.UpdateSavedValue, () =>
        {
            switch (buffType)
            {
                case Effects.Health:

                    repo.textValue.text = EventManager.EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).MaxLife.ToString();

                    break;

                case Effects.Energy:

                    repo.textValue.text = EventManager.EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).MaxEnergy.ToString();

                    break;

                case Effects.Mana:

                    repo.textValue.text = EventManager.EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).MaxMana.ToString();

                    break;

                default:

                    // Buffs are matched by comparing statName and buffType as strings; when none
                    // matches, Array.Find returns null and the text shows 0.
                    SecondaryStat buff = System.Array.Find(EventManager.EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs, x => x.statName.ToString().Equals(buffType.ToString()));

                    repo.textValue.text = (buff == null ? 0 : buff.Value).ToString();
                    break;
            }
        });

        // Par référence, indique la couleur des statistiques utilisées dans les managers du CharacterSheet.
        EventManager.EventManager.AddListener<Color>(InventoryShop_Stats_Topics.GetDefaultColor, () => defaultColor);
    }

    protected override void Initialization()
    {
        // The topic is shared, so every registered stats panel refreshes, not just this one.
        EventManager.EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
    }

    #endregion
}
