/// <summary>
/// Identifies each ability card by a fixed integer, with None at -1. The cards sit in blocks of up
/// to twelve consecutive values, starting at 0, 200, 400, 600 and 800. A new card can go at the end
/// of its block without shifting the others. Any stored or compared integer keeps its meaning only
/// while these numbers stay fixed.
/// </summary>
public enum AbilityCardEnum
{
    None = -1,
    ArcaneBolt = 0,
    ArcaneExplosion = 1,
    ArcaneMissiles = 2,
    ArcaneWall = 3,
    ColdTouch = 4,
    FireBall = 5,
    FireWall = 6,
    FlameThrower = 7,
    FrostBolt = 8,
    IceNova = 9,
    IceWall = 10,
    Meteor = 11,
    BladeTwister = 200,
    BlindFury = 201,
    CounterMove = 202,
    DefensivePosition = 203,
    FuriousAttack = 204,
    Header = 205,
    Kick = 206,
    MightyBlow = 207,
    QuickAttack = 208,
    ShieldBash = 209,
    Taunt = 210,
    WarCry = 211,
    BackStab = 400,
    Bolas = 401,
    NailBomb = 402,
    PoisonedArrow = 403,
    PoisonedBlade = 404,
    PoisonedBomb = 405,
    PoisonedDart = 406,
    ShadowStep = 407,
    Shuriken = 408,
    SmokeBomb = 409,
    SneakAttack = 410,
    Stealth = 411,
    Antidote = 600,
    BigHp = 601,
    MediumHp = 602,
    SmallHp = 603,
    AntiFire = 604,
    BigEp = 605,
    MediumEp = 606,
    SmallEp = 607,
    AntiCold = 608,
    BigMp = 609,
    MediumMp = 610,
    SmallMp = 611,
    SpiderInfection = 800,
    SoulDrain = 801,
    StoneSkin = 802,
    Locked = 803, // Used for dungeon game card unlock //
}
