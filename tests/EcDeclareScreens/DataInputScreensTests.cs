/*
 * Tests the declaration data-input view models against a real DeclarationRepository: a view model
 * edits the declaration opened in the session, the repository saves it to a temp file, and a
 * second container reads the file back. The constructor registers the message box, image service
 * and session before RepositoriesModule runs, and the repository is resolved from that container.
 * Open puts a declaration into the session as the current project. SaveAndReopen writes it out and
 * returns what a separate session reads back. Every message box text from either side goes into
 * one list, which must stay empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.Events;
using Unity;
using Valrozo.ecDeclare.Core.Wpf;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Tests.EcDeclare;
using Xunit;

namespace Valrozo.Tests.EcDeclareScreens
{
    /// <summary>
    /// The data-input view models edit the open declaration; what they change is what
    /// DeclarationRepository saves. (The identification and declaration screens hold WPF images
    /// and cannot load without PresentationCore.)
    /// </summary>
    public class DataInputScreensTests
    {
        /// <summary>
        /// Each test gets a new container and a new file name, because xUnit builds a new instance
        /// for every test.
        /// </summary>
        private readonly UnityContainer container = new UnityContainer();
        private readonly UserSession session;
        /// <summary>
        /// Shared by the writer and by every reader's message box double, so any message raised on
        /// either side fails the check in SaveAndReopen.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        private readonly IDeclarationRepository repository;
        /// <summary>
        /// A GUID name keeps parallel or repeated runs from reading each other's declarations; the
        /// session settings go to this path plus ".settings".
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ecd");

        public DataInputScreensTests()
        {
            var messages = new MessageBoxServiceDouble(errors);
            session = new UserSession(new UserInfo(messages), path + ".settings");
            container.RegisterInstance<IMessageBoxService>(messages);
            container.RegisterInstance<IImageService>(new NoImageService());
            container.RegisterInstance<IUserSession>(session);
            // Runs after the instances above are registered, and the repository is resolved only
            // after that.
            new RepositoriesModule(container, new RegionManagerDouble());
            repository = container.Resolve<IDeclarationRepository>();
        }

        [Fact]
        public void StakeholdersFollowTheDeclarationTypeAndEditsAreSaved()
        {
            // Resolved before the declaration is opened, so the list below depends on the view
            // model noticing the session's project change.
            var viewModel = container.Resolve<StakeholdersViewModel>();
            var declaration = Open(new Declaration());

            // The default declaration type lists five stakeholder kinds; the partly completed
            // machine type drops the two notified-body entries, which leaves three.
            Assert.Equal(new[] { StakeHolderType.Manufacturer, StakeHolderType.AuthorizedRepresentative, StakeHolderType.NotifiedBodyTypeExamination, StakeHolderType.NotifiedBodyQualitySystem, StakeHolderType.TechnicalDossierReponsiblePerson },
                viewModel.StakeholderViewModels.Select(s => s.StakeHolder.StakeHolderType).ToArray());
            declaration.DeclarationType = DeclarationType.Machinery2006PartlyCompletedMachine;
            Assert.Equal(new[] { StakeHolderType.Manufacturer, StakeHolderType.AuthorizedRepresentative, StakeHolderType.TechnicalDossierReponsiblePerson },
                viewModel.StakeholderViewModels.Select(s => s.StakeHolder.StakeHolderType).ToArray());
            // Index 1 is the authorized representative in both lists, so the edit hits the
            // stakeholder that the reload looks up by type.
            viewModel.StakeholderViewModels[1].CompanyName = "ACME Europe";
            viewModel.StakeholderViewModels[1].IsActive = true;

            var saved = SaveAndReopen().Stakeholders.Single(s => s.StakeHolderType == StakeHolderType.AuthorizedRepresentative);
            Assert.Equal("ACME Europe", saved.CompanyName.OriginalText);
            Assert.True(saved.IsActive);
        }

        [Fact]
        public void DirectivesAreRemovedAndAddedAgain()
        {
            var declaration = new Declaration();
            var machinery = new Directive(new TranslatableText("2006/42/EC"), new TranslatableText("Machinery"));
            declaration.Directives.Add(machinery);
            Open(declaration);
            var viewModel = container.Resolve<DirectivesViewModel>();

            viewModel.SelectedInUsedDirectives = machinery;
            // Removing the selected used directive takes it out of the declaration itself and not
            // only out of the view.
            viewModel.RemoveItemCommand.Execute(EmptyCommandParameter.Empty);
            Assert.Empty(declaration.Directives);
            Assert.Empty(SaveAndReopen().Directives);

            // The removed directive must be listed again among the available ones, with the same
            // Id.
            viewModel.SelectedInAvailableDirectives = viewModel.AvailableDirectives.Single(d => d.Id == machinery.Id);
            viewModel.AddItemCommand.Execute(EmptyCommandParameter.Empty);
            Assert.Equal("2006/42/EC", SaveAndReopen().Directives.Single().TitleNumber.OriginalText);
        }

        [Fact]
        public void EssentialRequirementsShowForPartlyCompletedMachineryAndToggledOnesAreSaved()
        {
            var viewModel = container.Resolve<EssentialRequirementsViewModel>();
            var declaration = Open(new Declaration());
            // The view stays hidden for a new declaration and must appear once the type is
            // switched.
            Assert.False(viewModel.ShowView);
            declaration.DeclarationType = DeclarationType.Machinery2006PartlyCompletedMachine;
            Assert.True(viewModel.ShowView);

            // Index 5 is any one item; after the flip, the saved file must show that requirement,
            // and no other, as fulfilled.
            var requirement = viewModel.EssentialRequirementsCollection[5];
            requirement.Fulfilled = !requirement.Fulfilled;

            Assert.Equal(new[] { requirement.Id }, SaveAndReopen().FulfilledEssentialRequirements.Where(r => r.Fulfilled).Select(r => r.Id));
        }

        [Fact]
        public void ExportLanguagesChosenAreSaved()
        {
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            // ExportViewModel takes an event aggregator and a ProjectController; the controller is
            // created without running its constructor.
            container.RegisterInstance((ProjectController)FormatterServices.GetUninitializedObject(typeof(ProjectController)));
            Open(new Declaration());
            var viewModel = container.Resolve<ExportViewModel>();

            viewModel.LanguagesCollection.Single(l => l.Language.CultureInfo.Name == "fr-FR").Selected = true;
            viewModel.LanguagesCollection.Single(l => l.Language.CultureInfo.Name == "de-DE").Selected = true;
            // French is chosen, German is chosen, then French is cleared, so only "de-DE" should
            // reach the file.
            viewModel.LanguagesCollection.Single(l => l.Language.CultureInfo.Name == "fr-FR").Selected = false;

            Assert.Equal(new[] { "de-DE" }, SaveAndReopen().ExportOptions.ExportLanguages.Select(l => l.CultureInfo.Name));
        }

        private Declaration Open(Declaration declaration)
        {
            // The project carries both the declaration to edit and the file path the repository
            // saves to.
            session.CurrentProject = new Project { CachedDeclaration = declaration, ProjectDataConnectionString = path };
            return declaration;
        }

        /// <summary>
        /// Saves the open declaration and reads the file back in a session of its own.
        /// </summary>
        private Declaration SaveAndReopen()
        {
            repository.SaveDeclaration();
            var messages = new MessageBoxServiceDouble(errors);
            // The reader has its own session and container; it shares only the file path and the
            // error list with the writer.
            var reader = new UserSession(new UserInfo(messages), path + ".settings") { CurrentProject = new Project { ProjectDataConnectionString = path } };
            var readerContainer = new UnityContainer();
            readerContainer.RegisterInstance<IMessageBoxService>(messages);
            readerContainer.RegisterInstance<IImageService>(new NoImageService());
            readerContainer.RegisterInstance<IUserSession>(reader);
            new RepositoriesModule(readerContainer, new RegionManagerDouble());
            var saved = readerContainer.Resolve<IDeclarationRepository>().GetDeclaration();
            // Checked after the read, so an error raised while saving or loading fails the test
            // here.
            Assert.Empty(errors);
            return saved;
        }
    }

    /// <summary>
    /// An image service that returns a null stream for every request.
    /// </summary>
    internal class NoImageService : IImageService
    {
        public Stream GetImageAsStream(string uriString, string encodingMimeType, int maxWidth, int maxHeight)
        {
            return null;
        }
    }
}
