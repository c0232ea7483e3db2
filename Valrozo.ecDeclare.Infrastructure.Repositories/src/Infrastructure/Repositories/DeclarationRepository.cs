/*
 * Loads and saves the declaration of the session's current project, which lives as parts inside a
 * package file addressed by the project's ProjectDataConnectionString and found again by
 * relationship type. GetDeclaration fills Project.CachedDeclaration once through
 * LoadDataWhenNotAvailable and ReadDeclarationContent, and every later read, image lookup and save
 * works on that cached object rather than on the file. SaveDeclaration writes the cached object
 * back in a fixed order: the declaration document, then an application info part, then each of the
 * three images according to its AttachedImageInfo status. CanOpenProject reads only the
 * application info part of a file and compares it with the id and format version this class
 * writes. The image getters return a stream either from the file the user picked or from the
 * stored package part.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.Infrastructure;
using Valrozo.ecDeclare.Infrastructure.Repositories.Source.Repositories;
using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Infrastructure.Repositories
{
	/// <summary>
	/// Holds no declaration state of its own; the loaded declaration is kept on
	/// userSession.CurrentProject, so two instances sharing one session see the same cache.
	/// </summary>
	internal class DeclarationRepository : XmlRepositoryBase, IDeclarationRepository
	{
		private const string ApplicationElementName = "Application";

		/// <summary>
		/// Written into every application info part by SaveApplicationInformation and passed as the
		/// expected id in CanOpenProject, so both sides always use this one value.
		/// </summary>
		private const string ApplicationId = "F9F8B1F1-67F7-45b0-87E7-AD3F82FAC8D2";

		private const string ApplicationIdElementName = "ApplicationId";

		/// <summary>
		/// Writes give each part both a path and a relationship type, but every read, existence
		/// check and delete in this class finds a part by relationship type alone.
		/// </summary>
		private const string ApplicationInfoPath = "applicationinfo.xml";

		private const string ApplicationInfoRelationshipType = "http://schemas.valrozo.com/ecDeclare/2010/applicationinfo";

		private const string ApplicationNameElementName = "ApplicationName";

		private const string ApplicationVersionElementName = "ApplicationVersion";

		/// <summary>
		/// The four version attribute names are only written by SaveApplicationInformation; nothing
		/// in this class reads them back.
		/// </summary>
		private const string BuildAttributeName = "Build";

		/// <summary>
		/// All three image paths end in .png because SaveImage always converts to the "image/png"
		/// content type before storing.
		/// </summary>
		private const string BusinessLogoImagePath = "content\\businesslogoimage.png";

		private const string BusinessLogoImageRelationshipType = "http://schemas.valrozo.com/ecDeclare/2010/businesslogoimage";

		private const string DeclarationRelationshipType = "http://schemas.valrozo.com/ecDeclare/2010/declarationdocument";

		/// <summary>
		/// Written by SaveDeclarationContent together with DeclarationRelationshipType, the type
		/// ReadDeclarationContent later loads by.
		/// </summary>
		private const string DocumentPath = "content\\declaration.xml";

		private const string MajorAttributeName = "Major";

		private const string MinorAttributeName = "Minor";

		private const string ProductImagePath = "content\\productimage.png";

		private const string ProductImageRelationshipType = "http://schemas.valrozo.com/ecDeclare/2010/productimage";

		/// <summary>
		/// The only application info element besides ApplicationId that GetApplicationVersion reads
		/// back.
		/// </summary>
		private const string ProjectVersionNumberElementName = "ProjectVersionNumber";

		private const string RevisionAttributeName = "Revision";

		private const string SignatureImagePath = "content\\signatureimage.png";

		private const string SignatureImageRelationshipType = "http://schemas.valrozo.com/ecDeclare/2010/signatureimage";

		/// <summary>
		/// Used only by SaveImage to convert the user's image file into a PNG stream.
		/// </summary>
		private IImageService imageService;

		/// <summary>
		/// Several load and save paths report failures through this service and then carry on,
		/// instead of throwing to the caller.
		/// </summary>
		private IMessageBoxService messageBoxService;

		/// <summary>
		/// Its CurrentProject is the owner of CachedDeclaration, the object every public method
		/// reads or writes.
		/// </summary>
		private IUserSession userSession;

		/// <summary>
		/// True only when a session exists and a project is open; image getters return null
		/// otherwise.
		/// </summary>
		private bool IsCurrentprojectAssigned
		{
			get
			{
				if (this.userSession != null && this.userSession.CurrentProject != null)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// All three services are required; a null one throws immediately instead of failing later.
		/// </summary>
		[InjectionConstructor]
		public DeclarationRepository(IUserSession userSession, IImageService imageService, IMessageBoxService messageBoxService)
		{
			// The checks run in this order, so when several arguments are null the exception names
			// imageService.
			if (imageService == null)
			{
				throw new ArgumentNullException("imageService", "imageService is null.");
			}
			if (userSession == null)
			{
				throw new ArgumentNullException("userSession", "userSession is null.");
			}
			if (messageBoxService == null)
			{
				throw new ArgumentNullException("messageBoxService", "messageBoxService is null.");
			}
			// After the checks none of the three fields can be null, yet other members still test
			// userSession for null.
			this.userSession = userSession;
			this.imageService = imageService;
			this.messageBoxService = messageBoxService;
		}

		/// <summary>
		/// An empty path throws ArgumentException from GetApplicationVersion, and a non-numeric
		/// ProjectVersionNumber lets a FormatException escape; only package read failures become a
		/// refusal result.
		/// </summary>
		public CanOpenResult CanOpenProject(string projectFilePath)
		{
			// The expected version uses the same id written by SaveApplicationInformation and
			// project version 1, matching the "1" written there; change both together.
			// A file without readable application info is refused.
			ProjectFileVersion fileVersion = DeclarationRepository.GetApplicationVersion(projectFilePath);
			// Example: a file holding ApplicationId and ProjectVersionNumber 1 gives
			// ProjectFileVersion(ApplicationId, 1), and the verdict then comes from
			// CanBeOpenedWith against the same pair.
			return fileVersion == null ? new CanOpenResult(false, DeclarationRepositoryResource.ErrorWhileReadingDeclarationData) : fileVersion.CanBeOpenedWith(new ProjectFileVersion(ApplicationId, 1));
		}

		/// <summary>
		/// Each Directive element becomes a Directive built from its three translatable texts; Id
		/// is not a constructor argument, so it is set afterwards from the Id child.
		/// </summary>
		private static Collection<Directive> CreateDirectivesCollection(XElement sourceElement)
		{
			return RepositoryHelpers.ReadValueAsCollection<Directive>(sourceElement, "Directive", () => new Collection<Directive>(), (XElement directiveElement) => {
				Directive directive = new Directive(DeclarationRepositoryHelper.ReadElementAsTranslatableText(directiveElement, "TitleNumber"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(directiveElement, "TitleText"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(directiveElement, "PublicationNumber"));
				directive.Id = RepositoryHelpers.ReadElementAsString(directiveElement, "Id");
				return directive;
			});
		}

		/// <summary>
		/// The element names written here must stay the same as those CreateDirectivesCollection
		/// reads; renaming one side only would drop that data on the next load.
		/// </summary>
		private static XElement CreateDirectivesElement(Collection<Directive> directives)
		{
			if (directives == null)
			{
				return null;
			}
			// Returns null for a null collection; LINQ to XML skips null content, so the element
			// is simply omitted from the saved document.
			return new XElement("Directives", 
				from directive in directives
				select new XElement("Directive", new object[] { RepositoryHelpers.CreateXElement(directive.Id, "Id"), DeclarationRepositoryHelper.CreateXElement(directive.TitleNumber, "TitleNumber"), DeclarationRepositoryHelper.CreateXElement(directive.TitleText, "TitleText"), DeclarationRepositoryHelper.CreateXElement(directive.PublicationNumber, "PublicationNumber") }));
		}

		/// <summary>
		/// Saved as ShowCountries plus a Languages list whose Language entries carry the culture
		/// name, for example Id="de-DE", which CreateLanguagesCollection turns back into a
		/// CultureInfo.
		/// </summary>
		private static XElement CreateExportOptionsElement(ExportOptions exportOptions)
		{
			if (exportOptions == null)
			{
				return null;
			}
			return new XElement("ExportOptions", new object[] { RepositoryHelpers.CreateXElement(exportOptions.ShowExportCountries, "ShowCountries"), new XElement("Languages", 
				from language in exportOptions.ExportLanguages
				select new XElement("Language", new XAttribute("Id", language.CultureInfo.Name))) });
		}

		/// <summary>
		/// Values are applied to requirements already present in the newly constructed collection;
		/// the file can only change Fulfilled flags, never add requirements.
		/// </summary>
		private static EssentialRequirementsCollection CreateFulfilledEssentialRequirmentsCollection(XElement sourceElement)
		{
			EssentialRequirementsCollection essentialRequirementsCollections = new EssentialRequirementsCollection();
			if (sourceElement == null)
			{
				return essentialRequirementsCollections;
			}
			// Only direct EssentialRequirement children are read; any other element under the
			// source is ignored.
			foreach (XElement requirementElement in sourceElement.Elements("EssentialRequirement"))
			{
				string id = RepositoryHelpers.ReadElementAsString(requirementElement, "Id");
				bool fulfilled = RepositoryHelpers.ReadElementAsBoolean(requirementElement, "Fulfilled");
				// Entries without an Id cannot be matched and are skipped.
				if (string.IsNullOrEmpty(id))
				{
					continue;
				}
				// SingleOrDefault throws if two requirements share the same Id, so ids in the
				// collection must be unique.
				EssentialRequirement essentialRequirement = essentialRequirementsCollections.SingleOrDefault<EssentialRequirement>((EssentialRequirement x) => x.Id == id);
				// An id not found in the collection is skipped without a message, so ids that no
				// longer exist are dropped on the next save.
				if (essentialRequirement == null)
				{
					continue;
				}
				essentialRequirement.Fulfilled = fulfilled;
			}
			return essentialRequirementsCollections;
		}

		/// <summary>
		/// Requirements not listed in a saved file keep on load whatever Fulfilled value the new
		/// collection gives them.
		/// </summary>
		private static XElement CreateFulfilledEssentialRequirmentsElement(EssentialRequirementsCollection requirements)
		{
			if (requirements == null)
			{
				return null;
			}
			// Only fulfilled requirements are written, so every saved Fulfilled element is true
			// and unfulfilled ones are recorded by being absent.
			return new XElement("FulfilledEssentialRequirements", 
				from eshr in requirements
				where eshr.Fulfilled
				select new XElement("EssentialRequirement", new object[] { RepositoryHelpers.CreateXElement(eshr.Id, "Id"), RepositoryHelpers.CreateXElement(eshr.Fulfilled, "Fulfilled") }));
		}

		/// <summary>
		/// Property names and element names differ in places, GenericName as GenericDenomination
		/// and Serialnumber as SerialNumber; CreateIdentificationObject uses the same mapping in
		/// reverse.
		/// </summary>
		private static XElement CreateIdentificationElement(Identification identification)
		{
			if (identification == null)
			{
				return null;
			}
			return new XElement("ProductIdentification", new object[] { RepositoryHelpers.CreateXElement(identification.Id, "Id"), DeclarationRepositoryHelper.CreateXElement(identification.GenericName, "GenericDenomination"), DeclarationRepositoryHelper.CreateXElement(identification.CommercialName, "CommercialName"), DeclarationRepositoryHelper.CreateXElement(identification.Model, "Model"), DeclarationRepositoryHelper.CreateXElement(identification.Type, "Type"), DeclarationRepositoryHelper.CreateXElement(identification.Serialnumber, "SerialNumber"), DeclarationRepositoryHelper.CreateXElement(identification.Function, "Function"), DeclarationRepositoryHelper.CreateXElement(identification.Description, "Description") });
		}

		/// <summary>
		/// A missing element gives a default Identification instead of null, so callers can read
		/// its members without checks.
		/// </summary>
		private static Identification CreateIdentificationObject(XElement sourceElement)
		{
			if (sourceElement == null)
			{
				return new Identification();
			}
			return new Identification()
			{
				Id = RepositoryHelpers.ReadElementAsString(sourceElement, "Id"),
				GenericName = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "GenericDenomination"),
				CommercialName = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "CommercialName"),
				Model = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "Model"),
				Type = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "Type"),
				Serialnumber = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "SerialNumber"),
				Function = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "Function"),
				Description = DeclarationRepositoryHelper.ReadElementAsTranslatableText(sourceElement, "Description")
			};
		}

		/// <summary>
		/// Called three times per load, once per image type; project must not be null here, and
		/// FileName is left unset because the image now lives only in the package.
		/// </summary>
		private static AttachedImageInfo CreateAttachedImageInfo(Project project, string imageRelationshipType)
		{
			// The status only reflects whether a part with this relationship type exists in the
			// package; the image bytes are not read until requested.
			bool partExists = XmlRepositoryBase.CheckIfPartExistsInPackage(project.ProjectDataConnectionString, imageRelationshipType);
			return new AttachedImageInfo()
			{
				Status = (partExists ? AttachedImageStatusEnum.SavedInProjectFile : AttachedImageStatusEnum.NotAssigned)
			};
		}

		/// <summary>
		/// Same element shape as directives, with Id set in an object initializer after
		/// construction.
		/// </summary>
		private static Collection<Specification> CreateSpecificationsCollection(XElement sourceElement)
		{
			return RepositoryHelpers.ReadValueAsCollection<Specification>(sourceElement, "Specification", () => new Collection<Specification>(), (XElement specificationElement) => {
				return new Specification(DeclarationRepositoryHelper.ReadElementAsTranslatableText(specificationElement, "TitleNumber"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(specificationElement, "TitleText"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(specificationElement, "PublicationNumber"))
				{
					Id = RepositoryHelpers.ReadElementAsString(specificationElement, "Id")
				};
			});
		}

		private static XElement CreateSpecificationsElement(Collection<Specification> specifications)
		{
			if (specifications == null)
			{
				return null;
			}
			return new XElement("Specifications", 
				from specification in specifications
				select new XElement("Specification", new object[] { RepositoryHelpers.CreateXElement(specification.Id, "Id"), DeclarationRepositoryHelper.CreateXElement(specification.TitleNumber, "TitleNumber"), DeclarationRepositoryHelper.CreateXElement(specification.TitleText, "TitleText"), DeclarationRepositoryHelper.CreateXElement(specification.PublicationNumber, "PublicationNumber") }));
		}

		/// <summary>
		/// StakeHolderType is read with default(StakeHolderType) passed as the fallback value;
		/// IndentificationNumber uses the same element name as the writer below, so the two stay in
		/// step.
		/// </summary>
		private static Collection<Stakeholder> CreateStakeHoldersCollection(XElement sourceElement)
		{
			return RepositoryHelpers.ReadValueAsCollection<Stakeholder>(sourceElement, "Stakeholder", () => new Collection<Stakeholder>(), (XElement stakeholderElement) => {
				Stakeholder stakeholder = new Stakeholder();
				stakeholder.Id = RepositoryHelpers.ReadElementAsString(stakeholderElement, "Id");
				stakeholder.Address = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Address");
				stakeholder.CompanyName = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "CompanyName");
				stakeholder.Country = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Country");
				stakeholder.IndentificationNumber = RepositoryHelpers.ReadElementAsString(stakeholderElement, "IndentificationNumber");
				stakeholder.IsActive = RepositoryHelpers.ReadElementAsBoolean(stakeholderElement, "IsActive");
				stakeholder.Name = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Name");
				stakeholder.Position = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Position");
				stakeholder.StakeHolderType = RepositoryHelpers.ReadElementAsEnum<StakeHolderType>(stakeholderElement, "StakeHolderType", default(StakeHolderType));
				return stakeholder;
			});
		}

		/// <summary>
		/// Writes the same nine element names CreateStakeHoldersCollection reads; IsActive and
		/// StakeHolderType go through RepositoryHelpers and the texts through
		/// DeclarationRepositoryHelper.
		/// </summary>
		private static XElement CreateStakeHoldersElement(Collection<Stakeholder> stakeholders)
		{
			if (stakeholders == null)
			{
				return null;
			}
			return new XElement("Stakeholders", 
				from stakeholder in stakeholders
				select new XElement("Stakeholder", new object[] { RepositoryHelpers.CreateXElement(stakeholder.Id, "Id"), DeclarationRepositoryHelper.CreateXElement(stakeholder.Address, "Address"), DeclarationRepositoryHelper.CreateXElement(stakeholder.CompanyName, "CompanyName"), DeclarationRepositoryHelper.CreateXElement(stakeholder.Country, "Country"), RepositoryHelpers.CreateXElement(stakeholder.IndentificationNumber, "IndentificationNumber"), RepositoryHelpers.CreateXElement(stakeholder.IsActive, "IsActive"), DeclarationRepositoryHelper.CreateXElement(stakeholder.Name, "Name"), DeclarationRepositoryHelper.CreateXElement(stakeholder.Position, "Position"), RepositoryHelpers.CreateXElement(stakeholder.StakeHolderType, "StakeHolderType") }));
		}

		/// <summary>
		/// Like directives and specifications, but with an extra AlternativeNumber text set
		/// together with Id in the initializer.
		/// </summary>
		private static Collection<Model.Standard> CreateStandardsCollection(XElement sourceElement)
		{
			return RepositoryHelpers.ReadValueAsCollection<Model.Standard>(sourceElement, "Standard", () => new Collection<Model.Standard>(), (XElement standardElement) => {
				return new Model.Standard(DeclarationRepositoryHelper.ReadElementAsTranslatableText(standardElement, "TitleNumber"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(standardElement, "TitleText"), DeclarationRepositoryHelper.ReadElementAsTranslatableText(standardElement, "PublicationNumber"))
				{
					Id = RepositoryHelpers.ReadElementAsString(standardElement, "Id"),
					AlternativeNumber = DeclarationRepositoryHelper.ReadElementAsTranslatableText(standardElement, "AlternativeNumber")
				};
			});
		}

		/// <summary>
		/// Also writes AlternativeNumber, the fifth element that CreateStandardsCollection expects.
		/// </summary>
		private static XElement CreateStandardsElement(Collection<Model.Standard> standards)
		{
			if (standards == null)
			{
				return null;
			}
			return new XElement("Standards", 
				from standard in standards
				select new XElement("Standard", new object[] { RepositoryHelpers.CreateXElement(standard.Id, "Id"), DeclarationRepositoryHelper.CreateXElement(standard.TitleNumber, "TitleNumber"), DeclarationRepositoryHelper.CreateXElement(standard.TitleText, "TitleText"), DeclarationRepositoryHelper.CreateXElement(standard.PublicationNumber, "PublicationNumber"), DeclarationRepositoryHelper.CreateXElement(standard.AlternativeNumber, "AlternativeNumber") }));
		}

		/// <summary>
		/// The element is named TranslationOptions, without the s of the type name, and
		/// ReadDeclarationContent looks it up under that same name.
		/// </summary>
		private static XElement CreateTranslationsOptionsElement(TranslationsOptions translationsOptions)
		{
			if (translationsOptions == null)
			{
				return null;
			}
			return new XElement("TranslationOptions", new object[] { RepositoryHelpers.CreateXElement(translationsOptions.ShowCountries, "ShowCountries"), new XElement("Languages", 
				from language in translationsOptions.Languages
				select new XElement("Language", new XAttribute("Id", language.CultureInfo.Name))) });
		}

		/// <summary>
		/// Shared by CreateExportOptions and CreateTranslationsOptions; the culture name comes from
		/// the Id attribute of each Language element, not from a child element.
		/// </summary>
		private Collection<Language> CreateLanguagesCollection(XElement sourceElement)
		{
			return RepositoryHelpers.ReadValueAsCollection<Language>(sourceElement, "Language", () => new Collection<Language>(), (XElement languageElement) => {
				// A missing or empty Id, or a culture name CultureInfo rejects, yields null for
				// that entry; how nulls are kept or dropped is left to ReadValueAsCollection.
				string cultureName = RepositoryHelpers.ReadAttributeAsString(languageElement, "Id");
				if (!string.IsNullOrEmpty(cultureName))
				{
					try
					{
						// Example: Id="en-US" yields a Language wrapping that culture, while a
						// name CultureInfo does not know throws and falls through to the null
						// below.
						CultureInfo cultureInfo = new CultureInfo(cultureName);
						return new Language(cultureInfo);
					}
					catch
					{
					}
				}
				return null;
			});
		}

		/// <summary>
		/// Never returns null: a missing element gives a default ExportOptions, so a declaration
		/// read from a document with a root always has export options.
		/// </summary>
		private ExportOptions CreateExportOptions(XElement exportOptionsElement)
		{
			if (exportOptionsElement == null)
			{
				return new ExportOptions();
			}
			return new ExportOptions()
			{
				ShowExportCountries = RepositoryHelpers.ReadElementAsBoolean(exportOptionsElement, "ShowCountries"),
				ExportLanguages = this.CreateLanguagesCollection(exportOptionsElement.Element("Languages"))
			};
		}

		/// <summary>
		/// Mirrors CreateExportOptions for translation settings and likewise never returns null.
		/// </summary>
		private TranslationsOptions CreateTranslationsOptions(XElement translationOptionsElement)
		{
			if (translationOptionsElement == null)
			{
				return new TranslationsOptions();
			}
			return new TranslationsOptions()
			{
				ShowCountries = RepositoryHelpers.ReadElementAsBoolean(translationOptionsElement, "ShowCountries"),
				Languages = this.CreateLanguagesCollection(translationOptionsElement.Element("Languages"))
			};
		}

		/// <summary>
		/// Returns null when no project is open or the logo has no image; the stream itself comes
		/// from GetImage.
		/// </summary>
		public Stream GetBusinessLogoImage()
		{
			if (!this.IsCurrentprojectAssigned)
			{
				return null;
			}
			// Assumes CachedDeclaration has been loaded; if it is null this throws instead of
			// returning null.
			return this.GetImage(this.userSession.CurrentProject.CachedDeclaration.BusinessLogo, BusinessLogoImageRelationshipType);
		}

		/// <summary>
		/// The public entry point that triggers lazy loading; later calls return the same cached
		/// instance as long as CachedDeclaration stays set.
		/// </summary>
		public Declaration GetDeclaration()
		{
			if (this.userSession == null || this.userSession.CurrentProject == null)
			{
				return null;
			}
			Declaration cachedDeclaration = null;
			try
			{
				// A package read failure is already reported and swallowed inside
				// ReadDeclarationContent, so the catch below handles other exceptions, such as a
				// missing UserInfo.
				this.LoadDataWhenNotAvailable();
				cachedDeclaration = this.userSession.CurrentProject.CachedDeclaration;
			}
			catch
			{
				// Read errors are shown to the user and the method returns null rather than
				// throwing.
				this.messageBoxService.ShowError(DeclarationRepositoryResource.ErrorWhileReadingDeclarationData);
			}
			return cachedDeclaration;
		}

		/// <summary>
		/// Argument checks throw instead of returning null, so a declaration whose image info is
		/// null makes the public getters throw ArgumentNullException.
		/// </summary>
		private Stream GetImage(AttachedImageInfo imageInfo, string relationShipType)
		{
			if (imageInfo == null)
			{
				throw new ArgumentNullException("imageInfo", "imageInfo is null.");
			}
			if (string.IsNullOrEmpty(relationShipType))
			{
				throw new ArgumentException("relationShipType is null or empty.", "relationShipType");
			}
			// FileNameAssigned images are read from the user's file on disk, SavedInProjectFile
			// images from the package part; any other status has no image and returns null.
			if (imageInfo.Status != AttachedImageStatusEnum.FileNameAssigned)
			{
				// Covers NotAssigned and SetToBeRemovedFromProjectFileWhenSaving, among any other
				// values: an image marked for removal is already hidden before the next save
				// deletes it.
				if (imageInfo.Status != AttachedImageStatusEnum.SavedInProjectFile)
				{
					return null;
				}
				try
				{
					// The caller owns the returned stream and must dispose it.
					return XmlRepositoryBase.GetStreamFromPackage(this.userSession.CurrentProject.ProjectDataConnectionString, relationShipType);
				}
				catch
				{
					this.messageBoxService.ShowError(DeclarationRepositoryResource.OpenSignatureImageError);
					return null;
				}
			}
			// A picked file that was moved or deleted since gives null without any message to the
			// user.
			if (string.IsNullOrEmpty(imageInfo.FileName) || !File.Exists(imageInfo.FileName))
			{
				return null;
			}
			try
			{
				// The caller owns this stream; FileAccess.Read keeps the source file untouched.
				return new FileStream(imageInfo.FileName, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				this.messageBoxService.ShowError(DeclarationRepositoryResource.OpenSignatureImageError);
			}
			return null;
		}

		/// <summary>
		/// Same flow as GetBusinessLogoImage, using the product image info and relationship type.
		/// </summary>
		public Stream GetProductImage()
		{
			if (!this.IsCurrentprojectAssigned)
			{
				return null;
			}
			return this.GetImage(this.userSession.CurrentProject.CachedDeclaration.ProductImage, ProductImageRelationshipType);
		}

		/// <summary>
		/// Same flow as GetBusinessLogoImage, using the signature info and relationship type.
		/// </summary>
		public Stream GetSignatureImage()
		{
			if (!this.IsCurrentprojectAssigned)
			{
				return null;
			}
			return this.GetImage(this.userSession.CurrentProject.CachedDeclaration.Signature, SignatureImageRelationshipType);
		}

		/// <summary>
		/// Runs only while CachedDeclaration is null, so a loaded declaration is never reread, even
		/// if the package changes on disk.
		/// </summary>
		private void LoadDataWhenNotAvailable()
		{
			if (this.userSession != null && this.userSession.CurrentProject != null && this.userSession.CurrentProject.CachedDeclaration == null)
			{
				// ReadDeclarationContent always assigns CachedDeclaration, so the block below
				// replaces that result with a fresh declaration only when there is no package
				// path, seeding the export languages with the user's GUI language if it parses.
				this.ReadDeclarationContent(this.userSession.CurrentProject);
				if (string.IsNullOrEmpty(this.userSession.CurrentProject.ProjectDataConnectionString))
				{
					this.userSession.CurrentProject.CachedDeclaration = new Declaration();
					// Assumes UserInfo is set whenever a project is current; a null UserInfo would
					// throw here and GetDeclaration would report it as a read error.
					Language language = Language.TryParse(this.userSession.UserInfo.GuiLanguage);
					if (language != null)
					{
						// Example: a GuiLanguage that Language.TryParse accepts becomes the single
						// initial export language; one it rejects leaves the list as the new
						// Declaration created it.
						this.userSession.CurrentProject.CachedDeclaration.ExportOptions.ExportLanguages.Add(language);
					}
				}
			}
		}

		/// <summary>
		/// Reads only the application info part, without loading the declaration, so it works on
		/// files that are not the current project.
		/// </summary>
		private static ProjectFileVersion GetApplicationVersion(string projectFilePath)
		{
			if (string.IsNullOrEmpty(projectFilePath))
			{
				throw new ArgumentException("projectFilePath is null or empty.", "projectFilePath");
			}
			string applicationId = null;
			// Starts at 0; a package without the application info part has no id and no version.
			int? projectVersionNumber = 0;
			XDocument xDocument;
			try
			{
				xDocument = XmlRepositoryBase.LoadXDocumentFromPackage(projectFilePath, ApplicationInfoRelationshipType);
			}
			catch
			{
				// Any failure to open the package or its application info part yields no version,
				// which CanOpenProject refuses rather than throwing.
				return null;
			}
			if (xDocument != null)
			{
				// Descendants searches the whole document and the first match wins; casting a
				// missing XElement gives null for both string and int?.
				applicationId = (string)xDocument.Descendants(ApplicationIdElementName).FirstOrDefault<XElement>();
				projectVersionNumber = (int?)xDocument.Descendants(ProjectVersionNumberElementName).FirstOrDefault<XElement>();
			}
			// A missing id or ProjectVersionNumber yields no version, as ProjectFileVersion takes
			// neither; a non-numeric value makes the int? cast throw a FormatException, which is
			// not caught here.
			if (string.IsNullOrEmpty(applicationId) || projectVersionNumber.GetValueOrDefault() < 1)
			{
				return null;
			}
			// Example: ProjectVersionNumber "1" gives version 1, while "0" or a negative number
			// returned null above.
			return new ProjectFileVersion(applicationId, projectVersionNumber.Value);
		}

		/// <summary>
		/// Always replaces project.CachedDeclaration, and never throws on a package read failure:
		/// the error is shown and an empty declaration is cached.
		/// </summary>
		private void ReadDeclarationContent(Project project)
		{
			Declaration declaration;
			XDocument xDocument;
			if (project != null && !string.IsNullOrEmpty(project.ProjectDataConnectionString))
			{
				try
				{
					xDocument = XmlRepositoryBase.LoadXDocumentFromPackage(project.ProjectDataConnectionString, DeclarationRelationshipType);
				}
				catch
				{
					this.messageBoxService.ShowError(DeclarationRepositoryResource.ErrorWhileReadingDeclarationData);
					xDocument = null;
				}
			}
			else
			{
				xDocument = null;
			}
			// A project without a package path, an unreadable package or a document without a root
			// all produce an empty Declaration.
			XElement root = (xDocument != null ? xDocument.Root : null);
			if (root == null)
			{
				declaration = new Declaration();
			}
			else
			{
				// Each field is read on its own, so one missing child element only leaves that
				// field at the helper's default; AuthorizedToCompileTcdStakeholder and
				// SignerOfDeclarationStakeholder hold the two StakeHolderType values.
				declaration = new Declaration()
				{
					Id = RepositoryHelpers.ReadElementAsString(root, "Id"),
					DateOfSigning = RepositoryHelpers.ReadElementAsDateTime(root, "DateOfSigning"),
					DeclarationType = RepositoryHelpers.ReadElementAsEnum<DeclarationType>(root, "DeclarationType", default(DeclarationType)),
					PlaceOfSigning = RepositoryHelpers.ReadElementAsString(root, "PlaceOfSigning"),
					WhoIsResonsibleTechnicalDossier = RepositoryHelpers.ReadElementAsEnum<StakeHolderType>(root, "AuthorizedToCompileTcdStakeholder", default(StakeHolderType)),
					WhoIsSigning = RepositoryHelpers.ReadElementAsEnum<StakeHolderType>(root, "SignerOfDeclarationStakeholder", default(StakeHolderType)),
					TypeExaminationCertificateNumber = RepositoryHelpers.ReadElementAsString(root, "TypeExaminationCertificateNumber"),
					Identification = DeclarationRepository.CreateIdentificationObject(root.Element("ProductIdentification")),
					ExportOptions = this.CreateExportOptions(root.Element("ExportOptions")),
					Stakeholders = DeclarationRepository.CreateStakeHoldersCollection(root.Element("Stakeholders")),
					Directives = DeclarationRepository.CreateDirectivesCollection(root.Element("Directives")),
					Standards = DeclarationRepository.CreateStandardsCollection(root.Element("Standards")),
					Specifications = DeclarationRepository.CreateSpecificationsCollection(root.Element("Specifications")),
					TranslationsOptions = this.CreateTranslationsOptions(root.Element("TranslationOptions")),
					Signature = DeclarationRepository.CreateAttachedImageInfo(project, SignatureImageRelationshipType),
					BusinessLogo = DeclarationRepository.CreateAttachedImageInfo(project, BusinessLogoImageRelationshipType),
					ProductImage = DeclarationRepository.CreateAttachedImageInfo(project, ProductImageRelationshipType),
					FulfilledEssentialRequirements = DeclarationRepository.CreateFulfilledEssentialRequirmentsCollection(root.Element("FulfilledEssentialRequirements"))
				};
			}
			// Throws NullReferenceException when project is null, since the checks above only skip
			// loading for it.
			project.CachedDeclaration = declaration;
		}

		/// <summary>
		/// Requires project.CachedDeclaration to be set, which SaveDeclaration has checked before
		/// calling.
		/// </summary>
		private void SaveBusinessLogoImage(Project project)
		{
			if (project.CachedDeclaration.BusinessLogo == null)
			{
				return;
			}
			this.SaveImage(project.CachedDeclaration.BusinessLogo, project.ProjectDataConnectionString, BusinessLogoImagePath, BusinessLogoImageRelationshipType);
		}

		/// <summary>
		/// Rewritten on every save, so the stored application name and version follow the program
		/// that saved last.
		/// </summary>
		private static void SaveApplicationInformation(Project project)
		{
			if (project == null)
			{
				throw new ArgumentNullException("project", "project is null.");
			}
			Assembly entryAssembly = Assembly.GetEntryAssembly();
			Version version = entryAssembly.GetName().Version;
			// Records the entry assembly's name and four-part version plus project format version
			// 1, which GetApplicationVersion reads back to decide whether a file can be opened.
			XDocument xDocument = new XDocument(new object[] { new XElement(ApplicationElementName, new object[] { new XElement(ApplicationIdElementName, ApplicationId), new XElement(ApplicationNameElementName, entryAssembly.GetName().Name), new XElement(ApplicationVersionElementName, new object[] { new XAttribute(MajorAttributeName, version.Major), new XAttribute(MinorAttributeName, version.Minor), new XAttribute(BuildAttributeName, version.Build), new XAttribute(RevisionAttributeName, version.Revision) }), new XElement(ProjectVersionNumberElementName, "1") }) });
			XmlRepositoryBase.SaveXDocumentToPackage(xDocument, project.ProjectDataConnectionString, ApplicationInfoPath, ApplicationInfoRelationshipType);
		}

		/// <summary>
		/// The whole declaration document is rebuilt from the cached object on each save; nothing
		/// from the old part is merged in.
		/// </summary>
		private static void SaveDeclarationContent(Project project)
		{
			Declaration cachedDeclaration = project.CachedDeclaration;
			if (cachedDeclaration == null)
			{
				return;
			}
			XDocument xDocument = new XDocument(new object[] { new XElement("Declaration", new object[] { RepositoryHelpers.CreateXElement(cachedDeclaration.Id, "Id"), RepositoryHelpers.CreateXElement(cachedDeclaration.DateOfSigning, "DateOfSigning"), RepositoryHelpers.CreateXElement(cachedDeclaration.DeclarationType, "DeclarationType"), RepositoryHelpers.CreateXElement(cachedDeclaration.PlaceOfSigning, "PlaceOfSigning"), RepositoryHelpers.CreateXElement(cachedDeclaration.WhoIsResonsibleTechnicalDossier, "AuthorizedToCompileTcdStakeholder"), RepositoryHelpers.CreateXElement(cachedDeclaration.WhoIsSigning, "SignerOfDeclarationStakeholder"), RepositoryHelpers.CreateXElement(cachedDeclaration.TypeExaminationCertificateNumber, "TypeExaminationCertificateNumber"), DeclarationRepository.CreateIdentificationElement(cachedDeclaration.Identification), DeclarationRepository.CreateExportOptionsElement(cachedDeclaration.ExportOptions), DeclarationRepository.CreateStakeHoldersElement(cachedDeclaration.Stakeholders), DeclarationRepository.CreateDirectivesElement(cachedDeclaration.Directives), DeclarationRepository.CreateStandardsElement(cachedDeclaration.Standards), DeclarationRepository.CreateSpecificationsElement(cachedDeclaration.Specifications), DeclarationRepository.CreateTranslationsOptionsElement(cachedDeclaration.TranslationsOptions), DeclarationRepository.CreateFulfilledEssentialRequirmentsElement(cachedDeclaration.FulfilledEssentialRequirements) }) });
			// Uses DeclarationRelationshipType, the type ReadDeclarationContent loads by, so the
			// next load finds this part.
			XmlRepositoryBase.SaveXDocumentToPackage(xDocument, project.ProjectDataConnectionString, DocumentPath, DeclarationRelationshipType);
		}

		/// <summary>
		/// The outcome depends on imageInfo.Status and may change it, so the cached declaration
		/// reflects what was stored once this returns.
		/// </summary>
		private void SaveImage(AttachedImageInfo imageInfo, string connectionString, string imagePath, string relationshipType)
		{
			if (imageInfo == null)
			{
				throw new ArgumentNullException("imageInfo", "imageInfo is null.");
			}
			if (string.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentException("connectionString is null or empty.", "connectionString");
			}
			if (string.IsNullOrEmpty(relationshipType))
			{
				throw new ArgumentException("relationshipType is null or empty.", "relationshipType");
			}
			// Only FileNameAssigned and SetToBeRemovedFromProjectFileWhenSaving change the package;
			// every other status leaves the stored part as it is.
			if (imageInfo.Status != AttachedImageStatusEnum.FileNameAssigned)
			{
				if (imageInfo.Status != AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving)
				{
					return;
				}
				try
				{
					// Failure to delete, for example when the part was never stored, is ignored so
					// saving can go on.
					XmlRepositoryBase.DeletePartFromPackage(connectionString, relationshipType);
				}
				catch
				{
				}
				return;
			}
			// A picked file that no longer exists is skipped and the status stays
			// FileNameAssigned, so the next save tries again.
			if (string.IsNullOrEmpty(imageInfo.FileName) || !File.Exists(imageInfo.FileName))
			{
				return;
			}
			Stream imageAsStream = null;
			try
			{
				try
				{
					// The image is converted to PNG with the numeric size arguments passed to the
					// image service before being stored under the fixed .png path.
					imageAsStream = this.imageService.GetImageAsStream(imageInfo.FileName, "image/png", 600, 0);
					// A null stream from the image service leaves the status unchanged and stores
					// nothing, without a message.
					if (imageAsStream != null)
					{
						XmlRepositoryBase.SaveStreamToPackage(imageAsStream, connectionString, imagePath, relationshipType, "image/png");
						// After a successful store the image counts as persisted, so the next save
						// will not write it again and reads come from the package.
						imageInfo.Status = AttachedImageStatusEnum.SavedInProjectFile;
						imageInfo.FileName = null;
					}
				}
				catch
				{
					// On failure the status stays FileNameAssigned, so the next save retries with
					// the same file.
					this.messageBoxService.ShowError(DeclarationRepositoryResource.SignatureSaveError);
				}
			}
			finally
			{
				// Disposal sits in finally so the converted stream is released even when storing
				// fails and the error is only shown.
				if (imageAsStream != null)
				{
					imageAsStream.Dispose();
				}
			}
		}

		/// <summary>
		/// Same flow as SaveBusinessLogoImage, using the product image path and relationship type.
		/// </summary>
		private void SaveProductImage(Project project)
		{
			if (project.CachedDeclaration.ProductImage == null)
			{
				return;
			}
			this.SaveImage(project.CachedDeclaration.ProductImage, project.ProjectDataConnectionString, ProductImagePath, ProductImageRelationshipType);
		}

		/// <summary>
		/// The only public write path; it persists whatever is in CachedDeclaration, so callers
		/// change that object before calling.
		/// </summary>
		public void SaveDeclaration()
		{
			if (this.userSession == null)
			{
				return;
			}
			Project currentProject = this.userSession.CurrentProject;
			// Nothing is saved unless a declaration is loaded and the project has a package path
			// to write to.
			if (currentProject == null || currentProject.CachedDeclaration == null || string.IsNullOrEmpty(currentProject.ProjectDataConnectionString))
			{
				return;
			}
			// Content and application info are written before the images; a failure in those two
			// calls propagates and no images are saved.
			DeclarationRepository.SaveDeclarationContent(currentProject);
			// Written on every save, so a file saved here always carries the id and format version
			// that CanOpenProject checks.
			DeclarationRepository.SaveApplicationInformation(currentProject);
			// The three image saves run in sequence and each handles its own conversion and
			// storage errors, so one failed image does not stop the others.
			this.SaveSignatureImage(currentProject);
			this.SaveProductImage(currentProject);
			this.SaveBusinessLogoImage(currentProject);
		}

		/// <summary>
		/// Same flow as SaveBusinessLogoImage, using the signature path and relationship type.
		/// </summary>
		private void SaveSignatureImage(Project project)
		{
			if (project.CachedDeclaration.Signature == null)
			{
				return;
			}
			this.SaveImage(project.CachedDeclaration.Signature, project.ProjectDataConnectionString, SignatureImagePath, SignatureImageRelationshipType);
		}
	}
}
