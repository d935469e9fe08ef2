/// <summary>
/// A player ability's damage type, as the card tool labels it (CardToolEditorDatabase). Only the
/// name its comment shows is known; the tool reads the value only through ToString().
/// </summary>
public enum DamageTypePlayerAbility
{
    FireDamageAllFoes,
}
