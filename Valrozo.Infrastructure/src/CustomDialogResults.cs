namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Specifies result of Show Message box.
    /// </summary>
    public enum CustomDialogResults
    {
        /// <summary>
        /// Occurs when no button was clicked.
        /// </summary>
        None,
        /// <summary>
        /// Occurs when user click button OK.
        /// </summary>
        OK,
        /// <summary>
        /// Occurs when user click button Cancel.
        /// </summary>
        Cancel,
        /// <summary>
        /// Occurs when user click button Yes.
        /// </summary>
        Yes,
        /// <summary>
        /// Occurs when user click button No.
        /// </summary>
        No
    }
}
