/// <summary>
/// Topic keys served by the sound manager: music fades, effects, the two audio sources and muting.
/// Values are implicit.
/// </summary>
public enum SoundManagerTopics
{
    FadeInMusicRequest,
    FadeOutMusicRequest,
    GetEffectSourceRequest,
    GetMusicSourceRequest,
    Mute,
    PlayEffect,
    PlayIntroAndLoopRequest,
    Unmute,
}
