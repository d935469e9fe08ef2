using System;

/// <summary>
/// One visual effect to play (EffectTopics.PlayEffectRequest): it travels along path from the
/// start hotspot to the end hotspot in time seconds, drawn as baseType, and finishes with ending.
/// </summary>
[Serializable]
public class GenerateEffect
{
    /// <summary>
    /// The shape of the path (EffectsRepo.GetPath).
    /// </summary>
    public PathName path;
    /// <summary>
    /// The look and sound of the travelling effect (EffectsRepo.GetAttackPool).
    /// </summary>
    public EffectBaseType baseType;
    /// <summary>
    /// Where the effect starts.
    /// </summary>
    public HotSpots start;
    /// <summary>
    /// Where the effect ends.
    /// </summary>
    public HotSpots end;
    /// <summary>
    /// The ending played at end (EffectsRepo.GetSpecificEnding).
    /// </summary>
    public EffectGeneralEnding ending;
    /// <summary>
    /// Seconds the effect takes from start to end.
    /// </summary>
    public float time;

    /// <summary>
    /// Describes one effect; nothing plays until it is sent with EffectTopics.PlayEffectRequest.
    /// </summary>
    public GenerateEffect(PathName _path, EffectBaseType _baseType, HotSpots _start, HotSpots _end, EffectGeneralEnding _ending, float _time)
    {
        path = _path;
        baseType = _baseType;
        start = _start;
        end = _end;
        ending = _ending;
        time = _time;
    }
}
