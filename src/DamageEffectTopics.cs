public enum DamageEffectTopics
{
	/// <summary>
	/// Holds one event topic, used to play a damage effect.
	/// </summary>
	PlayDamageEffect
}
