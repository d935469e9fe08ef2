/// <summary>
/// Card subclass carrying per-instance data of type PossibleEnemiesInstanceData.
/// </summary>
public class MonsterCard : Card
{
    public PossibleEnemiesInstanceData instanceData;
}
