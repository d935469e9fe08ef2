/// <summary>
/// An enemy ability's damage type, as the card tool labels it (CardToolEditorDatabase). The tool
/// reads the value only through ToString() and src names no member.
/// </summary>
public enum DamageTypeEnemyAbility
{
}
