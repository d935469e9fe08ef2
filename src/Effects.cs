/// <summary>
/// The logic effect of a card: damage by element (Physic, Magic, Fire, Ice, Poison), defence and
/// resistances, resources, immediate damage, the No* cleansings of the markers, and their AOE (every
/// target) and Hive (scaled by the attacker's living allies) variants. Every BuffEquipmentCard name
/// but None is also a name here, because the code converts between the two by name. Card data
/// stores the value as an int, so the order is fixed.
/// </summary>
public enum Effects
{
    Defense,
    DefenseAOE,
    DefenseFromFire,
    DefenseFromIce,
    DefenseFromPoison,
    Energy,
    Fire,
    FireAOE,
    Gold,
    Health,
    HealthAOE,
    HiveDefense,
    HiveDefenseAOE,
    HiveEnergy,
    HiveFire,
    HiveHealth,
    HiveHealthAOE,
    HiveIce,
    HiveInvulnerability,
    HiveMagic,
    HiveMana,
    HivePhysic,
    HivePoison,
    Ice,
    IceAOE,
    Immediate,
    ImmediateBuffable,
    InvulnerabilityAOE,
    Magic,
    MagicAOE,
    Mana,
    NoFire,
    NoIce,
    NoInvulnerability,
    NoPoison,
    Physic,
    PhysicAOE,
    Poison,
    PoisonAOE,
}
