public enum AudioClipName
{
    /// <summary>
    /// Names every audio clip by a fixed integer, with None at -1 and the clips numbered 0 to 44
    /// without gaps. Entries up to Upgrade at 42 run in alphabetical order, and Exp and ShieldBonus
    /// follow after it out of that order. Adding a clip at the end rather than at its alphabetical
    /// place keeps the numbers of existing clips unchanged wherever they are stored as integers.
    /// </summary>
    None = -1,
    BrokenShield = 0,
    Cancel = 1,
    Card = 2,
    CardDistribution = 3,
    CardDown = 4,
    CardSelection = 5,
    Damage = 6,
    DungeonGame_Boss_Intro = 7, // No music : fade out and switch into loop //
    DungeonGame_Boss_Loop = 8, // Music //
    DungeonGame_Intro = 9, // No music : fade out and switch to main loop //
    DungeonGame_Loop = 10, // Music //
    EnemyDeath = 11,
    EpicCard = 12,
    EquipSound = 13,
    Fire = 14,
    Ice = 15,
    Immortality = 16,
    InnButtons = 17,
    InnMusic_1 = 18,
    InnMusic_2 = 19,
    LegendaryCard = 20,
    LevelUp = 21,
    Loot = 22,
    MagicAttack = 23,
    MagicDamage = 24,
    MagicShield = 25,
    Money = 26,
    Options = 27,
    PhysicAttack = 28,
    PlayerDeath = 29,
    PlayerTurn = 30,
    Poison = 31,
    Potion = 32,
    RareCard = 33,
    Refresh = 34,
    ResourceDamage = 35,
    SelectionConfirm = 36,
    Shield = 37,
    ShieldRegen = 38,
    ShopTransition = 39,
    TravelSound = 40,
    TutorialAmbience = 41,
    Upgrade = 42,
    Exp = 43,
    ShieldBonus = 44,
}
