/// <summary>
/// Contract for primary-stat holders: setup from a repository, event and listener registration
/// keyed by character and stat, an initial integer value, and a visibility state.
/// </summary>
public interface IPrimaryStatOwner
{
	void PreInitializationPrimaryStat(RepoDungeonGamePrimaryStat _repoDungeonGamePrimaryStat);

	void AddEvents(CharacterEnum characterEnum, PrimaryStat _primaryStat);

	void AddListeners(CharacterEnum characterEnum, PrimaryStat _primaryStat);

	void InitializePrimaryStat(int _primaryStatValue);

	void HandleVisibility(Visibility _visibilityState);
}
