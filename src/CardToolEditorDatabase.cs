/*
 * Editor-side catalogue asset that groups player, enemy and equipment lookup entries. Each entry
 * links an enum value to a prefab, sprite or damage type. Each entry class also has a hidden
 * inspectorName that its SetElementName derives from that enum value. ManagerCardToolEdit calls
 * these methods so the labels stay in step with the enum choices. All the spaced variants share
 * one spacing rule; RarityIconsPrefab uses the raw enum name.
 */
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;

[CreateAssetMenu]
public class CardToolEditorDatabase : ScriptableObject
{
    public PlayerData playerData;
    public EnemyData enemyData;
    public EquipmentData equipmentData;
    
    [System.Serializable]
    public class PlayerData
    {
        [Reorderable]
        public DamageTypePlayerAbilityPrefab[] damageTypes;
        [Reorderable]
        public StatsRequestedPlayerAbilityPrefab[] statsRequested;

        public PlayerData()
        {
            
        }
    }

    [System.Serializable]
    public class DamageTypePlayerAbilityPrefab
    {
        /// <summary>
        /// Hidden from the Inspector and null until SetElementName runs; it only holds a display
        /// label derived from type.
        /// </summary>
        [HideInInspector]
        public string inspectorName = null;
        public DamageTypePlayerAbility type;
        public DamageValueType damage;
        public GameObject element;
        public Sprite editorIcon;

        public DamageTypePlayerAbilityPrefab()
        {
            
        }
    
        /// <summary>
        /// Builds a spaced label from the enum name by inserting a space before each uppercase
        /// character until the first inserted space that precedes an 'A'. After that no more spaces
        /// are added. For example, a name spelled GainAttackPower becomes "Gain AttackPower", and
        /// LifeStealAmount becomes "Life Steal Amount".
        /// </summary>
        public void SetElementName()
        {
            char[] charArray = type.ToString().ToCharArray();
            // The first character is copied as is, so the label never starts with a space.
            List<char> charList = new List<char>() {charArray[0]};
            // Cleared once a space has been placed before an 'A'; from then on characters are only
            // copied.
            bool firstAIsChecked = true;
            for (int i = 1; i < charArray.Length; i++)
            {
                // ToUpper returns non-letters such as digits or underscores unchanged, so they
                // count as uppercase here and also get a space before them.
                if (char.ToUpper(charArray[i]).Equals(charArray[i]) && firstAIsChecked)
                {
                    charList.Add(' ');
                    // The flag clears only after the space for this 'A' has been added, so the 'A'
                    // itself is still separated.
                    if (charArray[i].Equals('A')) firstAIsChecked = false;
                }
                charList.Add(charArray[i]);
            }
            inspectorName = new string(charList.ToArray());
        }
    }
    
    [System.Serializable]
    public class StatsRequestedPlayerAbilityPrefab
    {
        [HideInInspector]
        public string inspectorName = null;
        public StatsRequestedPlayerAbility statRequested;
        public GameObject element;
        public Sprite editorIcon;

        public StatsRequestedPlayerAbilityPrefab()
        {
            
        }
    
        /// <summary>
        /// Same spacing rule as DamageTypePlayerAbilityPrefab.SetElementName, applied to the name
        /// of statRequested.
        /// </summary>
        public void SetElementName()
        {
            char[] charArray = statRequested.ToString().ToCharArray();
            List<char> charList = new List<char>() {charArray[0]};
            bool firstAIsChecked = true;
            for (int i = 1; i < charArray.Length; i++)
            {
                if (char.ToUpper(charArray[i]).Equals(charArray[i]) && firstAIsChecked)
                {
                    charList.Add(' ');
                    if (charArray[i].Equals('A')) firstAIsChecked = false;
                }
                charList.Add(charArray[i]);
            }
            inspectorName = new string(charList.ToArray());
        }
    }
    
    [System.Serializable]
    public class EnemyData
    {
        [Reorderable]
        public DamageTypeEnemyAbilityPrefab[] damageTypes;
        [Reorderable]
        public StatsAffectingOnPlayer_EnemyAbilityPrefab[] statsAffectingOnPlayer;

        public EnemyData()
        {
            
        }
    }

    [System.Serializable]
    public class DamageTypeEnemyAbilityPrefab
    {
        [HideInInspector]
        public string inspectorName = null;
        public DamageTypeEnemyAbility type;
        public DamageValueType damage;
        public GameObject element;
        public Sprite editorIcon;

        public DamageTypeEnemyAbilityPrefab()
        {
            
        }
    
        /// <summary>
        /// Same spacing rule as the player variant, applied to the enemy damage type name.
        /// </summary>
        public void SetElementName()
        {
            char[] charArray = type.ToString().ToCharArray();
            List<char> charList = new List<char>() {charArray[0]};
            bool firstAIsChecked = true;
            for (int i = 1; i < charArray.Length; i++)
            {
                if (char.ToUpper(charArray[i]).Equals(charArray[i]) && firstAIsChecked)
                {
                    charList.Add(' ');
                    if (charArray[i].Equals('A')) firstAIsChecked = false;
                }
                charList.Add(charArray[i]);
            }
            inspectorName = new string(charList.ToArray());
        }
    }
    
    [System.Serializable]
    public class StatsAffectingOnPlayer_EnemyAbilityPrefab
    {
        [HideInInspector]
        public string inspectorName = null;
        public StatsAffectingOnPlayer_EnemyAbility type;
        public DamageValueType damage;
        public GameObject element;
        public Sprite editorIcon;

        public StatsAffectingOnPlayer_EnemyAbilityPrefab()
        {
            
        }
    
        /// <summary>
        /// Same spacing rule again, applied to the name of the stat that affects the player.
        /// </summary>
        public void SetElementName()
        {
            char[] charArray = type.ToString().ToCharArray();
            List<char> charList = new List<char>() {charArray[0]};
            bool firstAIsChecked = true;
            for (int i = 1; i < charArray.Length; i++)
            {
                if (char.ToUpper(charArray[i]).Equals(charArray[i]) && firstAIsChecked)
                {
                    charList.Add(' ');
                    if (charArray[i].Equals('A')) firstAIsChecked = false;
                }
                charList.Add(charArray[i]);
            }
            inspectorName = new string(charList.ToArray());
        }
    }

    [System.Serializable]
    public class EquipmentData
    {
        [Reorderable]
        public EquipmentIconsPrefab[] buffIcons;
        [Reorderable]
        public RarityIconsPrefab[] rarityIcons;
    }

    [System.Serializable]
    public class EquipmentIconsPrefab
    {
        [HideInInspector]
        public string inspectorName = null;
        public BuffEquipmentCard buffType;
        public Sprite icon;

        /// <summary>
        /// Same spacing rule, applied to the buff type name.
        /// </summary>
        public void SetElementName()
        {
            char[] charArray = buffType.ToString().ToCharArray();
            List<char> charList = new List<char>() {charArray[0]};
            bool firstAIsChecked = true;
            for (int i = 1; i < charArray.Length; i++)
            {
                if (char.ToUpper(charArray[i]).Equals(charArray[i]) && firstAIsChecked)
                {
                    charList.Add(' ');
                    if (charArray[i].Equals('A')) firstAIsChecked = false;
                }
                charList.Add(charArray[i]);
            }
            inspectorName = new string(charList.ToArray());
        }
    }
    
    [System.Serializable]
    public class RarityIconsPrefab
    {
        [HideInInspector]
        public string inspectorName = null;
        public RarityCard rarity;
        public Sprite buffElement;
        public Sprite backCard;
        public Sprite frame;

        /// <summary>
        /// Unlike the other entry classes, the label is the plain enum name with no spaces
        /// inserted.
        /// </summary>
        public void SetElementName()
        {
            inspectorName = rarity.ToString();
        }
    }
}
