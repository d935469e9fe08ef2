using System.Collections.Generic;

/// <summary>
/// the List of Trap card
/// </summary>
public enum TrapCardEnum
{
    /// <summary>
    /// Trap values are sparse on purpose; keep explicit numbers when adding traps.
    /// </summary>
    None = -1,

    #region Trap
    WebTrap = 0,
    Fog = 400,
    Creepers = 401,
    LostSoulsTrap = 600
    #endregion
}
