/// <summary>
/// Two implicitly numbered members: GetIsAoeRequest is zero and EvaluateAbility is one.
/// </summary>
public enum FeedbackAOE_Topics
{
	GetIsAoeRequest,
	EvaluateAbility
}
