public enum DamageValueType
{
    /// <summary>
    /// Tells whether a damage value is a single number or a range.
    /// </summary>
    Single,
    Range
}
