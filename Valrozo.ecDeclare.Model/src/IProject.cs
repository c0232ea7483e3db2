namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// An interface that defines the main object encapsulting a Declaration this is the project file.
    /// </summary>
    public interface IProject
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the cached declaration.
        /// </summary>
        /// <value>The cached declaration.</value>
        Declaration CachedDeclaration { get; set; }

        /// <summary>
        /// Gets or sets the project data connection string.
        /// </summary>
        /// <value>The project data connection string.</value>
        string ProjectDataConnectionString { get; set; }

        #endregion
    }
}
