/// <summary>
/// A secondary stat given by equipment. None is 0, the default of an unset stat; every other name
/// is also an Effects name, because the code converts between the two by name. Saved data stores
/// the value as an int, so the order is fixed.
/// </summary>
public enum BuffEquipmentCard
{
    None,
    Defense,
    DefenseFromFire,
    DefenseFromIce,
    DefenseFromPoison,
    Energy,
    Fire,
    Health,
    Ice,
    Magic,
    Mana,
    Physic,
    Poison,
}
