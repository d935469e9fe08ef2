/*
 * Keeps pools of inactive effect GameObjects with their audio clip names, and turns a base effect
 * type plus a general ending into a specific ending. Static tables resolve the type and ending
 * pair. Start builds two instance dictionaries, one keyed by base type and one by specific ending,
 * each pairing a pool list with an AudioClipName, then fills every pool with inactive copies of
 * the Inspector prefabs parented under this object. GetEffectEnding and GetPoolObject hand out the
 * first free object in a pool and clone another when none is free. GetPath finds a serialized
 * EffectPath by name. Anything reading the instance dictionaries works only after Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Package.EventManager.Implementation;
using UnityEngine.UI;

public class EffectsRepo : MonoBehaviour {

    /// <summary>
    /// Dictionnaire permettant d'accéder à l'enum correspondant aux effets quand on souhaite afficher un de ces effet, en fonction du type de l'effet (physque, magique, aucun) et de l'enum générale (critique, dégats, parrade, bonus de défense, malus, none)
    /// </summary>
    public static readonly Dictionary<EffectGeneralEnding, EffectSpecificEnding> physicalEndingDictionary = new Dictionary<EffectGeneralEnding, EffectSpecificEnding>() {
        { EffectGeneralEnding.Crit, EffectSpecificEnding.PhysicalCrit},
        { EffectGeneralEnding.Damage, EffectSpecificEnding.PhysicalDamage},
        { EffectGeneralEnding.Parry, EffectSpecificEnding.PhysicalParry},
        { EffectGeneralEnding.Bonus, EffectSpecificEnding.None},
        { EffectGeneralEnding.Malus, EffectSpecificEnding.None},
        { EffectGeneralEnding.None, EffectSpecificEnding.None},
    };
    /// <summary>
    /// Same shape as the physical table but yields the magical crit, damage and parry endings;
    /// Bonus, Malus and None still resolve to None.
    /// </summary>
    public static readonly Dictionary<EffectGeneralEnding, EffectSpecificEnding> magicalEndingDictionary = new Dictionary<EffectGeneralEnding, EffectSpecificEnding>() {
        { EffectGeneralEnding.Crit, EffectSpecificEnding.MagicalCrit },
        { EffectGeneralEnding.Damage, EffectSpecificEnding.MagicalDamage },
        { EffectGeneralEnding.Parry, EffectSpecificEnding.MagicalParry },
        { EffectGeneralEnding.Bonus, EffectSpecificEnding.None},
        { EffectGeneralEnding.Malus, EffectSpecificEnding.None},
        { EffectGeneralEnding.None, EffectSpecificEnding.None},
    };
    /// <summary>
    /// Every general ending resolves to None, so types mapped here never produce a specific ending.
    /// </summary>
    public static readonly Dictionary<EffectGeneralEnding, EffectSpecificEnding> noneEndingDictionary = new Dictionary<EffectGeneralEnding, EffectSpecificEnding>() {
        { EffectGeneralEnding.Crit, EffectSpecificEnding.None },
        { EffectGeneralEnding.Damage, EffectSpecificEnding.None },
        { EffectGeneralEnding.Parry, EffectSpecificEnding.None },
        { EffectGeneralEnding.Bonus, EffectSpecificEnding.None },
        { EffectGeneralEnding.Malus, EffectSpecificEnding.None },
        { EffectGeneralEnding.None, EffectSpecificEnding.None },
    };
    /// <summary>
    /// Only Bonus and Malus give a result other than None here: DefenseBonus and DefenseMalus.
    /// </summary>
    public static readonly Dictionary<EffectGeneralEnding, EffectSpecificEnding> defenseEndingDictionary = new Dictionary<EffectGeneralEnding, EffectSpecificEnding>() {
        { EffectGeneralEnding.Crit, EffectSpecificEnding.None},
        { EffectGeneralEnding.Damage, EffectSpecificEnding.None},
        { EffectGeneralEnding.Parry, EffectSpecificEnding.None},
        { EffectGeneralEnding.Bonus, EffectSpecificEnding.DefenseBonus},
        { EffectGeneralEnding.Malus, EffectSpecificEnding.DefenseMalus},
        { EffectGeneralEnding.None, EffectSpecificEnding.None},
    };
    /// <summary>
    /// Holds only the Damage key, so GetSpecificEnding with Direct and any other general ending
    /// throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<EffectGeneralEnding, EffectSpecificEnding> directEndingDictionary = new Dictionary<EffectGeneralEnding, EffectSpecificEnding>() {
        { EffectGeneralEnding.Damage, EffectSpecificEnding.DirectDamage},
    };
    /// <summary>
    /// Several base types share one table: Life reuses the magical table, so Life with Crit
    /// resolves to MagicalCrit. Mana, Stamina, Fire, Ice, Poison and Gold use the all-None table.
    /// </summary>
    public static readonly Dictionary<EffectBaseType, Dictionary<EffectGeneralEnding, EffectSpecificEnding>> effectDictionary = new Dictionary<EffectBaseType, Dictionary<EffectGeneralEnding, EffectSpecificEnding>>() {
        { EffectBaseType.Physical, physicalEndingDictionary },
        { EffectBaseType.Magical, magicalEndingDictionary },
        { EffectBaseType.Direct, directEndingDictionary },
        { EffectBaseType.None, noneEndingDictionary},
        { EffectBaseType.Defense, defenseEndingDictionary},
        { EffectBaseType.Life, magicalEndingDictionary},
        { EffectBaseType.Mana, noneEndingDictionary},
        { EffectBaseType.Stamina, noneEndingDictionary},
        { EffectBaseType.Fire, noneEndingDictionary},
        { EffectBaseType.Ice, noneEndingDictionary},
        { EffectBaseType.Poison, noneEndingDictionary},
        { EffectBaseType.Gold, noneEndingDictionary},
    };

    public bool update = false;
    Transform myTransform;
    GameObject[] effectComponents;
    /// <summary>
    /// Searched by GetPath by pathName; the first entry with a matching name wins.
    /// </summary>
    [Package.CustomLibrary.Reorderable] public EffectPath[] effects;

    [Header("Endings Prefabs")]
    public GameObject magicalParryPrefab;
    public GameObject magicalDamagePrefab;
    public GameObject magicalCritPrefab;
    public GameObject physicalParryPrefab;
    public GameObject physicalDamagePrefab;
    public GameObject physicalCritPrefab;
    public GameObject defenseBonusPrefab;
    public GameObject defenseMalusPrefab;

    /// <summary>
    /// Both dictionaries are created in Start and stay null until then, so the getters below throw
    /// NullReferenceException if they are called earlier.
    /// </summary>
    public Dictionary<EffectSpecificEnding, PoolAndSoundClass> endingsDictionary;
    public Dictionary<EffectBaseType, PoolAndSoundClass> baseAttacksDictionary;

    [Header("Base attacks prefabs")]
    public GameObject physicalAttackPrefab;
    public GameObject magicalAttackPrefab;
    public GameObject emptyAttackPrefab;
    public GameObject lifePrefab;
    public GameObject manaPrefab;
    public GameObject staminaPrefab;
    public GameObject firePrefab;
    public GameObject icePrefab;
    public GameObject poisonPrefab;
    public GameObject defensePrefab;
    public GameObject goldPrefab;

    /// <summary>
    /// Pool lists start empty. Start fills them with inactive instances, and GetPoolObject appends
    /// more clones whenever a pool runs out of free objects.
    /// </summary>
    List<GameObject> magicalParry = new List<GameObject>();
    List<GameObject> magicalDamage = new List<GameObject>();
    List<GameObject> magicalCrit = new List<GameObject>();
    List<GameObject> physicalParry = new List<GameObject>();
    List<GameObject> physicalDamage = new List<GameObject>();
    List<GameObject> physicalCrit = new List<GameObject>();
    List<GameObject> defenseBonus = new List<GameObject>();
    List<GameObject> defenseMalus = new List<GameObject>();
    List<GameObject> physicalAttacks = new List<GameObject>();
    List<GameObject> magicalAttacks = new List<GameObject>();
    List<GameObject> emptyAttacks = new List<GameObject>();
    List<GameObject> lifeAttacks = new List<GameObject>();
    List<GameObject> manaAttacks = new List<GameObject>();
    List<GameObject> staminaAttacks = new List<GameObject>();
    List<GameObject> fireAttacks = new List<GameObject>();
    List<GameObject> iceAttacks = new List<GameObject>();
    List<GameObject> poisonAttacks = new List<GameObject>();
    List<GameObject> defenseAttacks = new List<GameObject>();
    List<GameObject> goldAttacks = new List<GameObject>();

    /// <summary>
    /// Looks up the ending's entry and takes one object from its pool through GetPoolObject. The
    /// object comes back still inactive, and the caller must activate it to mark it as used; until
    /// then, each call returns that same object. Only the nine endings registered in Start have an
    /// entry, and any other value throws KeyNotFoundException.
    /// </summary>
    public GameObject GetEffectEnding(EffectSpecificEnding effEnum) {
        return GetPoolObject(endingsDictionary[effEnum].pool);
    }
    /// <summary>
    /// Returns the whole stored pool list instead of one object, so the caller chooses or fetches
    /// entries itself, for example through GetPoolObject.
    /// </summary>
    public List<GameObject> GetAttackPool(EffectBaseType _baseTypeEnum) {
        return baseAttacksDictionary[_baseTypeEnum].pool;
    }
    public AudioClipName GetAudioClipFromBaseEffect(EffectBaseType _baseTypeEnum) {
        return baseAttacksDictionary[_baseTypeEnum].audioClip;
    }
    public AudioClipName GetAudioClipFromEnding(EffectSpecificEnding _ending) {
        return endingsDictionary[_ending].audioClip;
    }

    /// <summary>
    /// Treats an object as free when activeInHierarchy is false. Pool objects are parented under
    /// this object, so if this GameObject is inactive, every object reports as free. Example: if
    /// all four objects in a pool are active, the loop finds none, a warning is logged, entry 0 is
    /// cloned under this transform, and the clone is deactivated and appended, which brings the
    /// pool to five. An empty list throws ArgumentOutOfRangeException at the clone step.
    /// </summary>
    public GameObject GetPoolObject(List<GameObject> _poolList) {
        for (int i = 0; i < _poolList.Count; i++) {
            if (!_poolList[i].activeInHierarchy) {
                return _poolList[i];
            }
        }
        Debug.LogWarning("Instantiated new object for list: " + _poolList + " because pool was too small");
        GameObject tempObject = Instantiate(_poolList[0], transform);
        // The template may be active, and Instantiate copies that state, so the clone is switched
        // off to leave it free until the caller activates it.
        tempObject.SetActive(false);
        _poolList.Add(tempObject);
        return tempObject;
    }

    /// <summary>
    /// The dictionaries are built before the loops below fill the lists they are given. Each loop
    /// instantiates a prefab under this object, deactivates it, and appends it, which sets each
    /// pool's starting size.
    /// </summary>
    void Start() {

        // Life, Mana and Stamina share the Potion clip, and Defense and Gold share ShieldBonus. No
        // clip is assigned for None.
        baseAttacksDictionary = new Dictionary<EffectBaseType, PoolAndSoundClass>{
            {EffectBaseType.None,       new PoolAndSoundClass(emptyAttacks, AudioClipName.None) },
            {EffectBaseType.Physical,   new PoolAndSoundClass(physicalAttacks, AudioClipName.PhysicAttack) },
            {EffectBaseType.Magical,    new PoolAndSoundClass(magicalAttacks, AudioClipName.MagicAttack) },
            {EffectBaseType.Life,       new PoolAndSoundClass(lifeAttacks, AudioClipName.Potion) },
            {EffectBaseType.Mana,       new PoolAndSoundClass(manaAttacks, AudioClipName.Potion) },
            {EffectBaseType.Stamina,    new PoolAndSoundClass(staminaAttacks, AudioClipName.Potion) },
            {EffectBaseType.Poison,     new PoolAndSoundClass(poisonAttacks, AudioClipName.Poison) },
            {EffectBaseType.Fire,       new PoolAndSoundClass(fireAttacks, AudioClipName.Fire) },
            {EffectBaseType.Ice,        new PoolAndSoundClass(iceAttacks, AudioClipName.Ice) },
            {EffectBaseType.Defense,    new PoolAndSoundClass(defenseAttacks, AudioClipName.ShieldBonus) },
            {EffectBaseType.Gold,       new PoolAndSoundClass(goldAttacks, AudioClipName.ShieldBonus) },
        };

        // The None ending is built from the same emptyAttacks list as the None base type.
        // DefenseBonus and DefenseMalus carry no clip. No other ending value is registered.
        endingsDictionary = new Dictionary<EffectSpecificEnding, PoolAndSoundClass>{
            {EffectSpecificEnding.None, new PoolAndSoundClass(emptyAttacks, AudioClipName.None) },
            {EffectSpecificEnding.MagicalParry, new PoolAndSoundClass(magicalParry, AudioClipName.MagicShield) },
            {EffectSpecificEnding.MagicalDamage, new PoolAndSoundClass(magicalDamage, AudioClipName.MagicDamage) },
            {EffectSpecificEnding.MagicalCrit, new PoolAndSoundClass(magicalCrit, AudioClipName.MagicDamage) },
            {EffectSpecificEnding.PhysicalParry, new PoolAndSoundClass(physicalParry, AudioClipName.Shield) },
            {EffectSpecificEnding.PhysicalDamage, new PoolAndSoundClass(physicalDamage, AudioClipName.Damage) },
            {EffectSpecificEnding.PhysicalCrit, new PoolAndSoundClass(physicalCrit, AudioClipName.Damage) },
            {EffectSpecificEnding.DefenseBonus, new PoolAndSoundClass(defenseBonus, AudioClipName.None) },
            {EffectSpecificEnding.DefenseMalus, new PoolAndSoundClass(defenseMalus, AudioClipName.None) },
        };

        // Physical and magical attack pools start with four objects each.
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(physicalAttackPrefab, gameObject.transform);
            tempObject.SetActive(false);
            physicalAttacks.Add(tempObject);
        }

        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(magicalAttackPrefab, gameObject.transform);
            tempObject.SetActive(false);
            magicalAttacks.Add(tempObject);
        }

        // The empty-attack pool starts with six objects, since it backs both the None base type
        // and the None ending.
        for (int i = 0; i < 6; i++) {
            GameObject tempObject = Instantiate(emptyAttackPrefab, gameObject.transform);
            tempObject.SetActive(false);
            emptyAttacks.Add(tempObject);
        }

        // Life starts with three objects, and mana and stamina with two each.
        for (int i = 0; i < 3; i++) {
            GameObject tempObject = Instantiate(lifePrefab, gameObject.transform);
            tempObject.SetActive(false);
            lifeAttacks.Add(tempObject);
        }

        for (int i = 0; i < 2; i++) {
            GameObject tempObject = Instantiate(manaPrefab, gameObject.transform);
            tempObject.SetActive(false);
            manaAttacks.Add(tempObject);
        }

        for (int i = 0; i < 2; i++) {
            GameObject tempObject = Instantiate(staminaPrefab, gameObject.transform);
            tempObject.SetActive(false);
            staminaAttacks.Add(tempObject);
        }

        // Fire, ice, poison and defense pools start with four objects each.
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(firePrefab, gameObject.transform);
            tempObject.SetActive(false);
            fireAttacks.Add(tempObject);
        }

        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(icePrefab, gameObject.transform);
            tempObject.SetActive(false);
            iceAttacks.Add(tempObject);
        }

        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(poisonPrefab, gameObject.transform);
            tempObject.SetActive(false);
            poisonAttacks.Add(tempObject);
        }

        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(defensePrefab, gameObject.transform);
            tempObject.SetActive(false);
            defenseAttacks.Add(tempObject);
        }

        // Gold starts with a single object, so a second concurrent request clones through
        // GetPoolObject.
        for (int i = 0; i < 1; i++) {
            GameObject tempObject = Instantiate(goldPrefab, gameObject.transform);
            tempObject.SetActive(false);
            goldAttacks.Add(tempObject);
        }

        // Each of the eight ending pools starts with four objects.
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(magicalParryPrefab, gameObject.transform);
            tempObject.SetActive(false);
            magicalParry.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(magicalDamagePrefab, gameObject.transform);
            tempObject.SetActive(false);
            magicalDamage.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(magicalCritPrefab, gameObject.transform);
            tempObject.SetActive(false);
            magicalCrit.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(physicalParryPrefab, gameObject.transform);
            tempObject.SetActive(false);
            physicalParry.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(physicalDamagePrefab, gameObject.transform);
            tempObject.SetActive(false);
            physicalDamage.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(physicalCritPrefab, gameObject.transform);
            tempObject.SetActive(false);
            physicalCrit.Add(tempObject);
        }

        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(defenseBonusPrefab, gameObject.transform);
            tempObject.SetActive(false);
            defenseBonus.Add(tempObject);
        }
        for (int i = 0; i < 4; i++) {
            GameObject tempObject = Instantiate(defenseMalusPrefab, gameObject.transform);
            tempObject.SetActive(false);
            defenseMalus.Add(tempObject);
        }
    }

    /// <summary>
    /// Returns the first EffectPath whose pathName matches, or null when none does; a null effects
    /// array makes Array.Find throw ArgumentNullException.
    /// </summary>
    public EffectPath GetPath(PathName _effect) {
        return Array.Find(effects, x => x.pathName == _effect);
    }

    /// <summary>
    /// Two-step lookup: base type to ending table, then general ending to specific ending. Example:
    /// Physical with Damage resolves to PhysicalDamage, Defense with Crit to None, and Direct with
    /// Parry throws KeyNotFoundException.
    /// </summary>
    public EffectSpecificEnding GetSpecificEnding(EffectBaseType _effectType, EffectGeneralEnding _ending) {
        return effectDictionary[_effectType][_ending];
    }

}

/// <summary>
/// Serialized description of a named path, listed in EffectsRepo.effects and retrieved through
/// GetPath.
/// </summary>
[Serializable]
public class EffectPath {
    public PathName pathName;
    public PathType pathType;

    /// <summary>
    /// Range only limits the Inspector slider to -50 through 50; code can still assign values
    /// outside it.
    /// </summary>
    [Range(-50f, 50f)]
    public float curvature;
    public int iterations;
    /// <summary>
    /// Each shot states how many components it uses, and delayBetweenShots defaults to 0.2.
    /// </summary>
    public EffectShot[] effectShots;
    public float delayBetweenShots = 0.2f;

}
/// <summary>
/// Serialized pairing of a specific ending value with a GameObject.
/// </summary>
[Serializable]
public class EffectOneShot {
    public EffectSpecificEnding effectEndingName;
    public GameObject effectEndingObject;
}
[Serializable]
public class EffectShot {
    /// <summary>
    /// The name is hidden in the Inspector and always starts as "Shot".
    /// </summary>
    [HideInInspector]
    public string name = "Shot";
    public int howManyComponents;
}
/// <summary>
/// Serialized wrapper holding only a PathName.
/// </summary>
[Serializable]
public class ScriptableGraphicEffectData {
    [SerializeField] public PathName pathName;
}
