using System;
using System.Collections.ObjectModel;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Root object for a single declaration of conformity.
    /// </summary>
    public class Declaration : ModelBase
    {
        /// <summary>
        /// Every reference property is filled in here so that a new declaration can be edited or
        /// bound without null checks. The setters can still assign null.
        /// </summary>
        public Declaration() 
            : base()
        {
            // A new Id on every construction, so two declarations never share one unless it is set
            // afterwards.
            Id = Guid.NewGuid().ToString();
            // Defaults to local time at creation, including the time of day.
            DateOfSigning = DateTime.Now;
            Identification = new Identification();
            Stakeholders = new Collection<Stakeholder>();
            Directives = new Collection<Directive>();
            Standards = new Collection<Standard>();
            Specifications = new Collection<Specification>();
            TranslationsOptions = new TranslationsOptions();
            ExportOptions = new ExportOptions();
            Signature = new AttachedImageInfo();
            ProductImage = new AttachedImageInfo();
            BusinessLogo = new AttachedImageInfo();
            // Starts with the full requirement list built fresh for this declaration.
            FulfilledEssentialRequirements = new EssentialRequirementsCollection();
        }

        /// <summary>
        /// the date of signing.
        /// </summary>        
        public DateTime DateOfSigning { get; set; }

        /// <summary>
        /// Backing field for DeclarationType. Its default value is the enum's zero value.
        /// </summary>
        private DeclarationType declarationType;
        /// <summary>
        /// the document type. 
        /// </summary>        
        public DeclarationType DeclarationType
        {
            get { return declarationType; }
            set
            {
                // Only raises the change notification when the value really changes, so assigning
                // the same value again causes no UI refresh.
                if (value != declarationType)
                {
                    declarationType = value;
                    NotifyPropertyChanged("DeclarationType");
                }
            }
        }

        /// <summary>
        /// The directives applicable. 
        /// </summary>        
        public Collection<Directive> Directives { get; set; }

        /// <summary>
        /// The product for which the declaraion is created. 
        /// </summary>        
        public Identification Identification { get; set; }

        /// <summary>
        /// the place of signing.
        /// </summary>        
        public string PlaceOfSigning { get; set; }

        /// <summary>
        /// The standardsapplicable. 
        /// </summary>        
        public Collection<Standard> Standards { get; set; }

        /// <summary>
        /// The specification applicable. 
        /// </summary>        
        public Collection<Specification> Specifications { get; set; }

        /// <summary>
        /// The stake holders defined in the declaration document. 
        /// </summary>        
        public Collection<Stakeholder> Stakeholders { get; set; }

        /// <summary>
        /// this is the 'who is responsible for the technical dossier' stakeholder. 
        /// </summary>        
        public StakeHolderType WhoIsResonsibleTechnicalDossier { get; set; }

        /// <summary>
        /// this is the 'who is signing' stakeholder. 
        /// </summary>        
        public StakeHolderType WhoIsSigning { get; set; }

        /// <summary>
        /// the translation specified by the user.
        /// </summary>        
        public TranslationsOptions TranslationsOptions { get; set; }

        /// <summary>
        /// the 3th certificate number. 
        /// </summary>        
        public string TypeExaminationCertificateNumber { get; set; }

        /// <summary>
        /// the information about the signaute to use. 
        /// </summary>        
        public AttachedImageInfo Signature { get; set; }

        /// <summary>
        /// the information about the imate to use.
        /// </summary>        
        public AttachedImageInfo ProductImage { get; set; }

        /// <summary>
        /// the information about the imate to use.
        /// </summary>        
        public AttachedImageInfo BusinessLogo { get; set; }

        /// <summary>
        /// export
        /// </summary>        
        public ExportOptions ExportOptions { get; set; }

        /// <summary>
        /// the essential requirements which are fulfilled
        /// </summary>        
        public EssentialRequirementsCollection FulfilledEssentialRequirements { get; set; }
    }
}
