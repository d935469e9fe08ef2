public enum ConstantEnum
{
    /// <summary>
    /// Names three generic operations, Request, Get and Set, numbered 0 to 2.
    /// </summary>
    Request = 0,
    Get = 1,
    Set = 2,
}
