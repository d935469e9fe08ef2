/// <summary>
/// Two members: PlayParticle is zero and the default, and StopParticle is one.
/// </summary>
public enum ParticleVisibilityTopics
{
	PlayParticle = 0,
	StopParticle = 1,
}
