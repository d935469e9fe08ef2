public enum AuthenticationFeedbackTopics
{
    /// <summary>
    /// Names event topics that drive the login, registration and error panels and the phased
    /// password reset panel.
    /// </summary>
    ShowLoginPanel,
    ShowRegistrationPanel,
    ShowErrorText,
    ConfirmSignUp,
    ManageMainPanel,
    ShowPasswordResetPanel,
    IncreasePasswordResetPhase,
    ResetPasswordResetPhase,
    HidePasswordResetPanel,
    GetPhaseRequest
}
