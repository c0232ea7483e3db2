namespace Valrozo.ecDeclare.Core.Wpf
{
    using global::Valrozo.ecDeclare.Model;
    using Valrozo.ecDeclare.Core.Wpf.Source.Views.DataInput.Declaration;
    using System.Collections.Generic;

    /// <summary>
    /// Represents which person is connected to signing the declaration
    /// i.Mfr or AR
    /// </summary>
    public class PersonSigning
    {
        /// <summary>
        /// The two shared instances are the only values; the private constructor prevents others,
        /// so reference equality identifies the signer.
        /// </summary>
        public static PersonSigning AuthorizedRepresentative = new PersonSigning
        {
            DisplayName = DeclarationViewModelResource.AuthorizedRepresentativeValue,
            StakeholderType = StakeHolderType.AuthorizedRepresentative,
        };

        public static PersonSigning Manufacturer = new PersonSigning
        {
            DisplayName = DeclarationViewModelResource.ManufacturerValue,
            StakeholderType = StakeHolderType.Manufacturer,
        };

        #region Constructors and Destructors
        private PersonSigning()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the displayed name of the 
        /// stake holder type.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Gets the stake holder type (Manufacturer or AuthorizedRepresentative).
        /// </summary>
        public StakeHolderType StakeholderType { get; private set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns Manufacturer first, then AuthorizedRepresentative; callers listing the options
        /// receive them in this order.
        /// </summary>
        public static IEnumerable<PersonSigning> GetValues()
        {
            yield return PersonSigning.Manufacturer;
            yield return PersonSigning.AuthorizedRepresentative;
        }
        #endregion
    }
}
