/*
 * Shared timing values for fades, scaling, moves, card effects and scene switches, read by the
 * managers; each is static readonly, so changing one changes it for every user.
 */
using UnityEngine;

public static class ConstantValues
{
    public static readonly float FADEINTIME = 0.3f;
    public static readonly float SCALEINTIME = 0.3f;
    public static readonly float MOVEINTIME = 0.3f;

    public static readonly float FADEOUTTIME = 0.5f;
    public static readonly float SCALEOUTTIME = 0.3f;

    public static readonly float PRIMARYSTATVARIATIONTIME = 0.5f;

    public static readonly float DEPLOYCARDSPEED = 0.5f;

    public static readonly float DISSOLVECARDTIME = 0.6f;
    public static readonly float MARKEREFFECTTIME = 0.8f;
    /// <summary>
    /// ManagerSwitchSceneSmooth fades the black panel in with the first value when switching and
    /// out with the second when a scene starts or On/Off asks it.
    /// </summary>
    public static readonly float FADE_IN_SWITCH_SCENE = 0.5f;
    public static readonly float FADE_OUT_SWITCH_SCENE = 0.8f;
    public static readonly float FLOATINGTIME = 2.5f;

    /// <summary>
    /// Used for the black panel's generic On and Off manipulation topic.
    /// </summary>
    public static readonly float FADEINBLACKPANEL = 0.5f;
    public static readonly float FADEOUTBLACKPANEL = 0.8f;
}
