/// <summary>
/// Values are stored in the card databases. New members are appended with a new number and existing
/// numbers are never changed.
/// </summary>
[System.Serializable]
public enum EffectModifier
{
    //Reminder : changing the numbers will corrupt the card databases and even if they are fixed with the DeckChangeFix, any build above 1.4.5 won't be compatible with a lower version

    None = 0,

    Ice = 1,
    Fire = 2,
    Poison = 3,
    Defense = 4,
    Life = 5,
    Mana = 6,
    Stamina = 7
    
    //** UPDATE InformationConverter.cs if you add anything **//
}
