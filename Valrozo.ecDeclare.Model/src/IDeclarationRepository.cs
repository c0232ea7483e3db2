using System.IO;
using Valrozo.Infrastructure;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// An Inversion of control interface that defines the main functions which can be invoked on a repository containing a Declaration.
    /// </summary>
    /// <remarks>
    /// Details:
    ///     There is a clear separation between the access mechanism (repository) and the API for accessing the business objects, in this case mainly the Declaration itself.
    /// Pattern:
    ///     Dependency Injection
    ///     Domain Driven Design Repository
    /// Namespaces:
    ///     ecDeclare
    ///         Model
    /// Class hierarchy:
    ///     IDeclarationRepository ^
    /// </remarks>
    public interface IDeclarationRepository
    {
        #region Public Methods

        /// <summary>
        /// Determines whether this instance [can open project] the specified project file path.
        /// </summary>
        /// <param name="projectFilePath">The project file path.</param>
        /// <returns><c>true</c> if this instance [can open project] the specified project file path; otherwise, <c>false</c>.</returns>
        CanOpenResult CanOpenProject(string projectFilePath);

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <returns>Image file.</returns>
        Stream GetBusinessLogoImage();

        /// <summary>
        /// Gets the declaration.
        /// </summary>
        /// <returns></returns>
        Model.Declaration GetDeclaration();

        /// <summary>
        /// Gets the product image.
        /// </summary>
        /// <returns>Image file.</returns>
        Stream GetProductImage();

        /// <summary>
        /// Gets the signature image.
        /// </summary>
        /// <returns>Image file.</returns>
        Stream GetSignatureImage();

        /// <summary>
        /// Saves the declaration.
        /// </summary>
        void SaveDeclaration();

        #endregion
    }
}
