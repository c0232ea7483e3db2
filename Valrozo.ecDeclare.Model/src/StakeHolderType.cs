namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// A type of stakeholder.
    /// </summary>
    public enum StakeHolderType
    {
        /// <summary>
        /// A Manufacturer.
        /// </summary>
        Manufacturer,

        /// <summary>
        /// An Authorized Representative.
        /// </summary>
        AuthorizedRepresentative,

        /// <summary>
        /// A Notified Body from whose Examination the Technical Dossier is linked.
        /// </summary>
        NotifiedBodyTypeExamination,

        /// <summary>
        /// A Notified Body from whose Quality System that is used.
        /// </summary>
        NotifiedBodyQualitySystem, 

        /// <summary>
        /// The person reponsible for the compilation of the technical dossier.
        /// </summary>
        TechnicalDossierReponsiblePerson
    }
}
