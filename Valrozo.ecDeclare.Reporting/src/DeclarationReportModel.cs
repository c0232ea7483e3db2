using System;
using System.Collections.Generic;

namespace Valrozo.ecDeclare.Reporting {
	using Valrozo.ecDeclare.Model;

	/// <summary>
	/// The declaration as the report reads it. Every party is set (an empty stakeholder when the
	/// declaration has none), because all merge values are computed; the Has flags tell which
	/// parties and lists take part.
	/// </summary>
	public class DeclarationReportModel {
		public Stakeholder AuthorizedRepresentative { get; set; }

		public byte[] BusinessLogoImage { get; set; }

		public DateTime DateOfSigning { get; set; }

		public DeclarationType DeclarationType { get; set; }

		public ICollection<Directive> DirectiveItems { get; set; }

		public IEnumerable<EssentialRequirement> FulfilledEssentialRequirements { get; set; }

		public bool HasAuthorizedRepresentative { get; set; }

		public bool HasDirectives {
			get { return DirectiveItems != null && DirectiveItems.Count > 0; }
		}

		public bool HasNotifiedBodyQualitySystem { get; set; }

		public bool HasNotifiedBodyTypeExamination { get; set; }

		public bool HasSpecifications {
			get { return SpecificationItems != null && SpecificationItems.Count > 0; }
		}

		public bool HasStandards {
			get { return StandardItems != null && StandardItems.Count > 0; }
		}

		public Stakeholder Manufacturer { get; set; }

		public Stakeholder NotifiedBodyQualitySystem { get; set; }

		public Stakeholder NotifiedBodyTypeExamination { get; set; }

		public string PlaceOfSigning { get; set; }

		public byte[] ProductImage { get; set; }

		public Identification ProductIdentification { get; set; }

		public byte[] SignatureImage { get; set; }

		public Stakeholder SignerOfTheDeclaration { get; set; }

		public ICollection<Specification> SpecificationItems { get; set; }

		public ICollection<Standard> StandardItems { get; set; }

		/// <summary>
		/// Report labels per export language, keyed by culture name (e.g. "de-DE").
		/// </summary>
		public IDictionary<string, StaticText> StaticTexts { get; set; }

		public Stakeholder TechnicalDossierReponsiblePerson { get; set; }

		public string TypeExaminationCertificateId { get; set; }
	}
}
