/// <summary>
/// Six members are numbered from zero to five; SlotInitialization is the default.
/// </summary>
public enum SlotTopics
{
	SlotInitialization = 0,
	CardDissolveRequest = 1,
	AbilityMaterialRequest = 2,
	PostEffectTrigger = 3,
	GetGameObjectRequest = 4,
	GetAbilityRequest = 5,
}
