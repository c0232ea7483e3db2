/*
 * Turns the repository's current declaration and the user session into the ReportData a report
 * generator consumes. GetReportGeneratorData fills a DeclarationReportModel: parties through
 * GetStakeholder and IsActive, lists passed on as they are, and images read fully into byte
 * arrays. It then adds one label set per export language and the licence and watermark settings.
 * Each call reads the repository afresh and returns new objects, so no state is kept between calls
 * apart from the two injected services.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Reporting {
	/// <summary>
	/// Builds the report data from the declaration of the current project: its parties, lists,
	/// images and export languages, the report labels of each export language, and the user's
	/// licence details. An evaluating user gets the watermark.
	/// </summary>
	public class ReportDataService : IReportDataService {
		/// <summary>
		/// Passed unchanged as the first argument of StaticText.Create for every export language.
		/// </summary>
		private const string OutputTypeFolder = "wordprocessing";
		private readonly IDeclarationRepository declarationRepository;
		private readonly IUserSession userSession;

		/// <summary>
		/// Both services are checked here so that GetReportGeneratorData can use them without null
		/// checks.
		/// </summary>
		public ReportDataService(IUserSession userSession, IDeclarationRepository declarationRepository) {
			if (userSession == null) {
				throw new ArgumentNullException("userSession", "userSession is null.");
			}

			if (declarationRepository == null) {
				throw new ArgumentNullException("declarationRepository", "declarationRepository is null.");
			}

			this.userSession = userSession;
			this.declarationRepository = declarationRepository;
		}

		public ReportData GetReportGeneratorData() {
			// Read on each call, so a report reflects the declaration as it is now; with no
			// declaration nothing can be built and the call throws.
			Declaration declaration = declarationRepository.GetDeclaration();
			if (declaration == null) {
				throw new InvalidOperationException("There is no declaration to report.");
			}

			var model = new DeclarationReportModel {
				DeclarationType = declaration.DeclarationType,
				DateOfSigning = declaration.DateOfSigning,
				PlaceOfSigning = declaration.PlaceOfSigning,
				TypeExaminationCertificateId = declaration.TypeExaminationCertificateNumber,
				ProductIdentification = declaration.Identification,
				Manufacturer = GetStakeholder(declaration, StakeHolderType.Manufacturer),
				AuthorizedRepresentative = GetStakeholder(declaration, StakeHolderType.AuthorizedRepresentative),
				NotifiedBodyTypeExamination = GetStakeholder(declaration, StakeHolderType.NotifiedBodyTypeExamination),
				NotifiedBodyQualitySystem = GetStakeholder(declaration, StakeHolderType.NotifiedBodyQualitySystem),
				HasAuthorizedRepresentative = IsActive(declaration, StakeHolderType.AuthorizedRepresentative),
				HasNotifiedBodyTypeExamination = IsActive(declaration, StakeHolderType.NotifiedBodyTypeExamination),
				HasNotifiedBodyQualitySystem = IsActive(declaration, StakeHolderType.NotifiedBodyQualitySystem),
				DirectiveItems = declaration.Directives,
				StandardItems = declaration.Standards,
				SpecificationItems = declaration.Specifications,
				FulfilledEssentialRequirements = declaration.FulfilledEssentialRequirements,
				SignatureImage = ReadImage(declarationRepository.GetSignatureImage()),
				ProductImage = ReadImage(declarationRepository.GetProductImage()),
				BusinessLogoImage = ReadImage(declarationRepository.GetBusinessLogoImage()),
				StaticTexts = new Dictionary<string, StaticText>()
			};

			// The signer and the technical file holder are the parties of the chosen types, so the
			// reporter's reference comparisons with Manufacturer and AuthorizedRepresentative hold.
			model.SignerOfTheDeclaration = GetParty(model, declaration, declaration.WhoIsSigning);
			model.TechnicalDossierReponsiblePerson = GetParty(model, declaration, declaration.WhoIsResonsibleTechnicalDossier);

			// An empty list gives an empty StaticTexts dictionary and a null CurrentLanguage,
			// because FirstOrDefault has nothing to return.
			var languages = declaration.ExportOptions.ExportLanguages;
			foreach (Language language in languages) {
				// Keyed by the full culture name but built from the two-letter language. For
				// example, "de-DE" is stored under "de-DE" and built from "de". Two languages with
				// the same culture name do not throw; the later one replaces the earlier entry.
				model.StaticTexts[language.CultureInfo.Name] = StaticText.Create(
					OutputTypeFolder, language.CultureInfo.TwoLetterISOLanguageName, userSession.UserInfo.FallbackLanguages);
			}

			// Licensee names come from the session's user info. Only an evaluating user gets
			// DisplayWatermark set.
			return new ReportData {
				DeclarationReportModel = model,
				Languages = languages,
				CurrentLanguage = languages.FirstOrDefault(),
				ReportInformation = new ReportInformation {
					LicencePerson = userSession.UserInfo.UserName,
					LicenceCompany = userSession.UserInfo.CompanyName,
					GeneratorName = ReportServiceResource.GeneratorName
				},
				ReportOptions = new ReportOptions { DisplayWatermark = userSession.UserInfo.IsEvaluating }
			};
		}

		/// <summary>
		/// A match found in the declaration is the same instance the model already holds. An absent
		/// party of another type, though, yields a fresh empty stakeholder that is not
		/// reference-equal to any model property.
		/// </summary>
		private static Stakeholder GetParty(DeclarationReportModel model, Declaration declaration, StakeHolderType type) {
			switch (type) {
				case StakeHolderType.Manufacturer:
					return model.Manufacturer;
				case StakeHolderType.AuthorizedRepresentative:
					return model.AuthorizedRepresentative;
				default:
					return GetStakeholder(declaration, type);
			}
		}

		/// <summary>
		/// The declaration's party of that type, or an empty one.
		/// </summary>
		private static Stakeholder GetStakeholder(Declaration declaration, StakeHolderType type) {
			// Takes the first party of the type, whether active or not; its Has flag comes
			// separately from IsActive. The fallback keeps every party non-null.
			return declaration.Stakeholders.FirstOrDefault(x => x.StakeHolderType == type) ?? new Stakeholder { StakeHolderType = type };
		}

		private static bool IsActive(Declaration declaration, StakeHolderType type) {
			// A party that is present but inactive still fills the model's property, but its Has
			// flag stays false.
			return declaration.Stakeholders.Any(x => x.StakeHolderType == type && x.IsActive);
		}

		/// <summary>
		/// A null stream means no image and gives null. An empty stream gives a zero-length array
		/// instead.
		/// </summary>
		private static byte[] ReadImage(Stream stream) {
			if (stream == null) {
				return null;
			}

			// The stream is disposed here, so the caller must not use it after this call.
			using (stream) {
				var buffer = new MemoryStream();
				stream.CopyTo(buffer);
				return buffer.ToArray();
			}
		}
	}
}
