namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    ///     Simple enum to set the visible view from the application.
    /// </summary>
    public enum VisibleView
    {
        /// <summary>
        /// None.
        /// </summary>
        None,
        /// <summary>
        /// Declare.
        /// </summary>
        Declare,
        /// <summary>
        /// Translate.
        /// </summary>
        Translate,
        /// <summary>
        /// Export.
        /// </summary>
        Export,
    }
}
