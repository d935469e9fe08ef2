public enum CreditsTopics
{
    /// <summary>
    /// Names event topics that fade the credits panel in or out and ask whether it is open.
    /// </summary>
    FadeInCreditsPanel,
    FadeOutCreditsPanel,
    GetCreditsPanelIsOpenRequest
}
