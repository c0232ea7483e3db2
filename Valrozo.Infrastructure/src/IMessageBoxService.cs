namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The IMessageBoxService interface defines the message dialogs shown to the user.
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// Shows an error message.
        /// </summary>
        /// <param name="message">The message to show.</param>
        void ShowError(string message);

        /// <summary>
        /// Shows an information message.
        /// </summary>
        /// <param name="message">The message to show.</param>
        void ShowInformation(string message);

        /// <summary>
        /// Shows a question with the Yes, No and Cancel buttons.
        /// </summary>
        /// <param name="message">The message to show.</param>
        /// <param name="icon">The icon to show.</param>
        /// <returns>The button the user chose.</returns>
        CustomDialogResults ShowYesNoCancel(string message, CustomDialogIcons icon);
    }
}
