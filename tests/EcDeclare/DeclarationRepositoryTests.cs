/*
 * Tests the declaration repository against real project files in the temp folder: a full
 * declaration is saved and opened again, a removed image is gone, a file that is no package is
 * refused, and a read-only file opens. The constructor builds a container with doubles for
 * messages and images plus a user session, and resolves the repository from it. Each test sets the
 * session's CurrentProject to a Project holding a file path and, when saving, a cached
 * declaration. It calls SaveDeclaration, then swaps in a Project with only the path before reading
 * back. Errors reported through the message service land in a list that tests expect to stay
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Valrozo.ecDeclare.Core.Wpf;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Model;
using Valrozo.ecDeclare.Reporting;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.EcDeclare
{
    public class DeclarationRepositoryTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so every test gets its own
        /// container, session, error list and repository.
        /// </summary>
        private readonly UnityContainer container = new UnityContainer();
        private readonly UserSession session;
        /// <summary>
        /// Shared with MessageBoxServiceDouble, whose ShowError appends to it; asserting it empty
        /// shows the repository reported no error.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        private readonly IDeclarationRepository repository;

        public DeclarationRepositoryTests()
        {
            var messages = new MessageBoxServiceDouble(errors);
            // The session starts with its own fresh path; tests replace its CurrentProject before
            // touching the repository.
            session = new UserSession(new UserInfo(messages), NewProjectPath());
            container.RegisterInstance<IMessageBoxService>(messages);
            container.RegisterInstance<IImageService>(new ImageServiceDouble());
            container.RegisterInstance<IUserSession>(session);
            // The module is only constructed and then dropped. IDeclarationRepository is an
            // interface and is resolved right after, so this constructor is relied on to register
            // it. The region manager double ignores view registrations.
            new RepositoriesModule(container, new RegionManagerDouble());
            repository = container.Resolve<IDeclarationRepository>();
        }

        [Fact]
        public void DeclarationIsSavedAndOpenedAgainWhole()
        {
            // A temp file with a few bytes stands for the signature image. Status FileNameAssigned
            // marks it as a file to take into the project on saving.
            var imageFile = Path.GetTempFileName();
            File.WriteAllBytes(imageFile, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            var declaration = new Declaration { DeclarationType = DeclarationType.Machinery2006PartlyCompletedMachine, PlaceOfSigning = "Wien", DateOfSigning = new DateTime(2024, 5, 17) };
            declaration.Identification.GenericName.OriginalText = "Machine";
            declaration.Identification.GenericName.SetText("Maschine", "de-DE");
            declaration.Identification.GenericName.SetText("Machine FR", "fr-FR");
            declaration.Identification.Description.OriginalText = "Packs boxes";
            declaration.Stakeholders.Add(new Stakeholder { StakeHolderType = StakeHolderType.AuthorizedRepresentative, IsActive = true, CompanyName = new TranslatableText("ACME") });
            declaration.Directives.Add(new Directive(new TranslatableText("2006/42/EC"), new TranslatableText("Machinery"), new TranslatableText("OJ L 157, 9.6.2006, p. 24")));
            declaration.Standards.Add(new ecDeclare.Model.Standard(new TranslatableText("EN ISO 12100:2010"), null, new TranslatableText("OJ C 92, 9.3.2018")) { AlternativeNumber = new TranslatableText("ISO 12100") });
            declaration.Specifications.Add(new Specification(new TranslatableText("SPEC-1"), new TranslatableText("Own rule")));
            // Only the requirement at index 3 is fulfilled. The check further down expects exactly
            // that one Id to come back fulfilled.
            declaration.FulfilledEssentialRequirements[3].Fulfilled = true;
            declaration.TranslationsOptions.Languages.Add(new Language(new CultureInfo("de-DE")));
            declaration.TranslationsOptions.Languages.Add(new Language(new CultureInfo("fr-FR")));
            declaration.Signature = new AttachedImageInfo { FileName = imageFile, Status = AttachedImageStatusEnum.FileNameAssigned };
            var path = NewProjectPath();
            // SaveDeclaration writes this cached declaration to the file named by
            // ProjectDataConnectionString.
            session.CurrentProject = new Project { CachedDeclaration = declaration, ProjectDataConnectionString = path };

            repository.SaveDeclaration();
            // The new Project carries only the path and no cached declaration, so what
            // GetDeclaration returns has gone through the file.
            session.CurrentProject = new Project { ProjectDataConnectionString = path };
            var opened = repository.GetDeclaration();

            Assert.Empty(errors);
            Assert.Equal(declaration.Id, opened.Id);
            Assert.Equal(DeclarationType.Machinery2006PartlyCompletedMachine, opened.DeclarationType);
            Assert.Equal("Wien", opened.PlaceOfSigning);
            Assert.Equal(new DateTime(2024, 5, 17), opened.DateOfSigning);
            Assert.Equal("Maschine", opened.Identification.GenericName.GetText("de-DE"));
            Assert.Equal("Machine FR", opened.Identification.GenericName.GetText("fr-FR"));
            Assert.Equal("Packs boxes", opened.Identification.Description.OriginalText);
            Assert.Equal(StakeHolderType.AuthorizedRepresentative, opened.Stakeholders.Single().StakeHolderType);
            Assert.True(opened.Stakeholders.Single().IsActive);
            Assert.Equal("ACME", opened.Stakeholders.Single().CompanyName.OriginalText);
            Assert.Equal("OJ L 157, 9.6.2006, p. 24", opened.Directives.Single().PublicationNumber.OriginalText);
            Assert.Equal("OJ C 92, 9.3.2018", opened.Standards.Single().PublicationNumber.OriginalText);
            Assert.Equal("ISO 12100", opened.Standards.Single().AlternativeNumber.OriginalText);
            Assert.Equal("Own rule", opened.Specifications.Single().TitleText.OriginalText);
            Assert.Equal(new[] { declaration.FulfilledEssentialRequirements[3].Id }, opened.FulfilledEssentialRequirements.Where(r => r.Fulfilled).Select(r => r.Id));
            Assert.Equal(new[] { "de-DE", "fr-FR" }, opened.TranslationsOptions.Languages.Select(l => l.CultureInfo.Name));
            // Once saved, the signature reports SavedInProjectFile. The product image was never
            // set and stays NotAssigned.
            Assert.Equal(AttachedImageStatusEnum.SavedInProjectFile, opened.Signature.Status);
            Assert.Equal(AttachedImageStatusEnum.NotAssigned, opened.ProductImage.Status);
            // The report model carries the signature bytes read back from the project; equality
            // with the temp file's bytes shows the image content survived the round trip.
            var report = new ReportDataService(session, repository).GetReportGeneratorData().DeclarationReportModel;
            Assert.Equal(File.ReadAllBytes(imageFile), report.SignatureImage);
        }

        [Fact]
        public void ImageSetToBeRemovedIsGoneAfterSaving()
        {
            var imageFile = Path.GetTempFileName();
            File.WriteAllBytes(imageFile, new byte[] { 1, 2, 3 });
            var path = NewProjectPath();
            var declaration = new Declaration { Signature = new AttachedImageInfo { FileName = imageFile, Status = AttachedImageStatusEnum.FileNameAssigned } };
            session.CurrentProject = new Project { CachedDeclaration = declaration, ProjectDataConnectionString = path };
            repository.SaveDeclaration();

            // The second save goes to the same path with the image marked for removal; afterwards
            // the reopened signature must be NotAssigned and GetSignatureImage must give null.
            declaration.Signature.Status = AttachedImageStatusEnum.SetToBeRemovedFromProjectFileWhenSaving;
            repository.SaveDeclaration();
            session.CurrentProject = new Project { ProjectDataConnectionString = path };

            Assert.Equal(AttachedImageStatusEnum.NotAssigned, repository.GetDeclaration().Signature.Status);
            Assert.Null(repository.GetSignatureImage());
        }

        [Fact]
        public void FileThatIsNoPackageIsRefused()
        {
            var noPackage = Path.GetTempFileName();
            File.WriteAllText(noPackage, "plain text");

            // CanOpenProject does not throw on a plain text file. It answers CanOpen false with a
            // non-empty message for the user.
            Assert.False(repository.CanOpenProject(noPackage).CanOpen);
            Assert.False(string.IsNullOrEmpty(repository.CanOpenProject(noPackage).Message));
        }

        [Fact]
        public void ReadOnlyFileIsOpened()
        {
            var path = NewProjectPath();
            session.CurrentProject = new Project { CachedDeclaration = new Declaration { PlaceOfSigning = "Graz" }, ProjectDataConnectionString = path };
            repository.SaveDeclaration();
            // The saved file is made read-only to check that opening needs no write access. The
            // finally block restores Normal attributes even when an assertion fails.
            File.SetAttributes(path, FileAttributes.ReadOnly);
            try
            {
                session.CurrentProject = new Project { ProjectDataConnectionString = path };

                Assert.True(repository.CanOpenProject(path).CanOpen);
                Assert.Equal("Graz", repository.GetDeclaration().PlaceOfSigning);
                Assert.Empty(errors);
            }
            finally
            {
                File.SetAttributes(path, FileAttributes.Normal);
            }
        }

        private static string NewProjectPath()
        {
            // A Guid name gives each call a file no other test uses, e.g. a name like "<guid>.ecd"
            // in the temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ecd");
        }

        private class ImageServiceDouble : IImageService
        {
            public Stream GetImageAsStream(string uriString, string encodingMimeType, int maxWidth, int maxHeight)
            {
                // Reads the whole file named by uriString and ignores the MIME type and the width
                // and height limits. The bytes returned are exactly the file's, which is what the
                // report comparison relies on.
                return new MemoryStream(File.ReadAllBytes(uriString));
            }
        }
    }

    internal class RegionManagerDouble : IRegionManager
    {
        /// <summary>
        /// Regions is null, and both registrations return this without storing anything, so no view
        /// is ever built or shown.
        /// </summary>
        public IRegionCollection Regions => null;

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType) => this;

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate) => this;
    }

    internal class MessageBoxServiceDouble : IMessageBoxService
    {
        private readonly List<string> errors;

        public MessageBoxServiceDouble(List<string> errors)
        {
            this.errors = errors;
        }

        public void ShowError(string message)
        {
            errors.Add(message);
        }

        public void ShowInformation(string message)
        {
        }

        /// <summary>
        /// Every yes/no/cancel question is answered Cancel, and information messages are dropped;
        /// only errors are recorded.
        /// </summary>
        public CustomDialogResults ShowYesNoCancel(string message, CustomDialogIcons icon)
        {
            return CustomDialogResults.Cancel;
        }
    }
}
