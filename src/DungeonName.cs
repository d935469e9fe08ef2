/// <summary>
/// None is -1. SpidersCave through SoulsSea take 0 to 3, and SecretDungeon is 4.
/// </summary>
public enum DungeonName // DeckBuilderDungeonCardsDatabase also uses it //
{
    None = -1,

    SpidersCave,
    GoblinsPlain,
    DruidsForest,
    SoulsSea,

    SecretDungeon // Not available in DeckBuilderDungeonCardsDatabase //
}
