using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// the List of talent card:
/// * 0xx are Intelligence
/// * 2xx are Stamina
/// * 4xx are Dexterity
/// </summary>
public enum TalentCardEnum
{
    /// <summary>
    /// None is -1 so it sits outside every family range; integer division by 200 gives 0, 1 or 2
    /// only for real talents.
    /// </summary>
    None = -1,

    #region Intelligence
    Intelligence = 0,
    Elementalist = 1,
    Meditation = 2,
    Necromancy = 3,
    InnerPower = 4,
    PowerFlow = 5,
    #endregion

    #region Stamina
    /// <summary>
    /// Stamina starts at 200, leaving room to add Intelligence talents up to 199 without
    /// renumbering.
    /// </summary>
    Thoughtness = 200,
    Vigor = 201,
    Strenght = 202,
    Adrenaline = 203,
    WeaponMaster = 204,
    Berseker = 205,
    #endregion

    #region Dexterity
    Agility = 400,
    MasterOfShadow = 401,
    Acrobat = 402,
    SilentAssassin = 403,
    PoisonMaster = 404,
    PerfectStrike = 405,
    #endregion
}
