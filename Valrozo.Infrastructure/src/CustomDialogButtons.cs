namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Specifies the group of buttons to display.
    /// </summary>
    public enum CustomDialogButtons
    {
        /// <summary>
        /// Selects which buttons the message dialog offers.
        /// </summary>
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
