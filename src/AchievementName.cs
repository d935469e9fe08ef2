/// <summary>
/// Lists achievements with None at -1 and the rest numbered 0 to 21: four boss entries, then
/// Bronze, Silver and Gold tiers for six themes in turn.
/// </summary>
public enum AchievementName
{
    None = -1,
    Boss1 = 0,
    Boss2 = 1,
    Boss3 = 2,
    Boss4 = 3,
    SpiderBronze = 4,
    SpiderSilver = 5,
    SpiderGold = 6,
    GoblinBronze = 7,
    GoblinSilver = 8,
    GoblinGold = 9,
    DruidBronze = 10,
    DruidSilver = 11,
    DruidGold = 12,
    WarlockBronze = 13,
    WarlockSilver = 14,
    WarlockGold = 15,
    MoneyBronze = 16,
    MoneySilver = 17,
    MoneyGold = 18,
    DeathBronze = 19,
    DeathSilver = 20,
    DeathGold = 21,
}
