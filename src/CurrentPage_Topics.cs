public enum CurrentPage_Topics
{
    /// <summary>
    /// Names page-tracking operations with explicit values 0 to 3, covering reset, read and page
    /// changes.
    /// </summary>
    ResetCurrentPage = 0,

    GetCurrentPage = 1,
    IncreaseOrDecreaseCurrentPage = 2,
    ReadAndWriteCurrentLastPage = 3,
}
