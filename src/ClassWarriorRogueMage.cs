public enum ClassWarriorRogueMage
{
	/// <summary>
	/// Lists three character classes with None last, so None takes the value 3.
	/// </summary>
	Warrior,
	Rogue,
	Mage,
	None
}
