#region Using Directives

using System.Collections.Generic;

using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Declaration;
using Valrozo.ecDeclare.Model;

using Valrozo.Infrastructure;

#endregion Using Directives

namespace Valrozo.ecDeclare.Core.Wpf
{
  /// <summary>
  /// Represents what Stakeholder type is responsible and in charge of maintaining the technical dossier.
  /// </summary>
  public class ResponsibleTechnicalDossier
  {
    #region Construction

    /// <summary>
    /// The private constructor keeps the set closed to the three static values below.
    /// </summary>
    private ResponsibleTechnicalDossier()
    {
    }

    #endregion Construction

    #region Properties

    /// <summary>
    /// The string representation of the <see cref="StakeHolderType"/>.
    /// </summary>
    public string DisplayName
    {
      get;
      private set;
    }

    /// <summary>
    /// The type of <see cref="StakeHolderType"/>.
    /// </summary>
    public StakeHolderType StakeholderType
    {
      get;
      private set;
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Gets all possible values.
    /// </summary>
    /// <returns>
    /// The possible values of the <see cref="ResponsibleTechnicalDossier"/>.
    /// </returns>
    public static IEnumerable<ResponsibleTechnicalDossier> GetValues()
    {
      // This order sets the order of choices shown to the user, with the manufacturer first.
      yield return Manufacturer;
      yield return AuthorizedRepresentative;
      yield return TechnicalResponsiblePerson;
    }

    #endregion Methods

    #region Static Types

    /// <summary>
    /// DisplayName is read from the resources once, when the type is first used, so a later change
    /// of UI culture does not update it.
    /// </summary>
    public static ResponsibleTechnicalDossier AuthorizedRepresentative = new ResponsibleTechnicalDossier() { DisplayName = DeclarationViewModelResource.AuthorizedRepresentativeValue1, StakeholderType = StakeHolderType.AuthorizedRepresentative };

    public static ResponsibleTechnicalDossier Manufacturer = new ResponsibleTechnicalDossier() { DisplayName = DeclarationViewModelResource.ManufacturerValue1, StakeholderType = StakeHolderType.Manufacturer };

    public static ResponsibleTechnicalDossier TechnicalResponsiblePerson = new ResponsibleTechnicalDossier() { DisplayName = DeclarationViewModelResource.TechnicalResponsiblePersonValue, StakeholderType = StakeHolderType.TechnicalDossierReponsiblePerson };

    #endregion Static Types
  }
}
