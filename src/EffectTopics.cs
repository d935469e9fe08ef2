public enum EffectTopics
{
	/// <summary>
	/// Names event topics for playing effects, deploying or flipping cards and fetching audio
	/// clips.
	/// </summary>
	PlayEffectRequest,
	DeployCardRequest,
    FlipCardRequest,
    HotspotPositionRequest,
    FlipAndChangeInventoryCardRequest,
    GetAudioClipRequest,
}
