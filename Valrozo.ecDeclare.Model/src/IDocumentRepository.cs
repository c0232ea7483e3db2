namespace Valrozo.ecDeclare.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// <see cref="IDocumentRepository"/> interface. Defines the methods contract for document repository implementations.
    /// </summary>
    public interface IDocumentRepository
    {
        #region Public Methods

        /// <summary>
        /// Loads the application defined.
        /// </summary>
        /// <param name="documentType">Type of the doc.</param>
        /// <returns></returns>
        IList<DocumentBase> LoadApplicationDefined(DocumentType documentType);

        /// <summary>
        /// Loads the user defined.
        /// </summary>
        /// <param name="documentType">Type of the doc.</param>
        /// <returns></returns>
        IList<DocumentBase> LoadUserDefined(DocumentType documentType);

        /// <summary>
        /// Saves the user defined.
        /// </summary>
        /// <param name="documentType">Type of the doc.</param>
        /// <param name="documents">The documents.</param>
        void SaveUserDefined(DocumentType documentType, IList<DocumentBase> documents);

        #endregion
    }
}
