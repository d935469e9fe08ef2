public enum ChestTopics
{
    /// <summary>
    /// Names chest operations, with Initialization at -1 and Increase and Set at 0 and 1.
    /// </summary>
    Initialization = -1,
    Increase = 0,
    Set =1,
}
