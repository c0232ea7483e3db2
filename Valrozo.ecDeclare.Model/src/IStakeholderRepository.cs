namespace Valrozo.ecDeclare.Model
{
    #region Directives

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// <see cref="IStakeholderRepository"/> interface. Defines the methods contract for stakeholder repository implementations.
    /// </summary>
    public interface IStakeholderRepository
    {
        #region Public Methods

        /// <summary>
        /// Loads the user defined.
        /// </summary>
        /// <returns></returns>
        IList<Stakeholder> LoadUserDefined();

        /// <summary>
        /// Saves the user defined.
        /// </summary>
        /// <param name="stakeholders">The stakeholders.</param>
        void SaveUserDefined(IList<Stakeholder> stakeholders);

        #endregion
    }
}
