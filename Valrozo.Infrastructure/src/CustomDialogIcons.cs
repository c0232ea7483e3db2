namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Specifies the standard dialog icons.
    /// </summary>
    public enum CustomDialogIcons
    {
        /// <summary>
        /// None shows the dialog without an icon.
        /// </summary>
        None,
        Information,
        Question,
        Exclamation,
        Stop,
        Warning
    }
}
