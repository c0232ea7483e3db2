/*
 * Tests the user-defined document and stakeholder lists, which are saved as files under fixed
 * paths, and the command-line processor's handling of a missing file. The lists are saved through
 * repositories resolved from a container set up by RepositoriesModule, and then loaded back and
 * compared field by field. Under Mono the saved files are copied to forward-slash paths before
 * loading. Dispose removes both the saved files and those copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity;
using Valrozo.ecDeclare.Core.Wpf;
using Valrozo.ecDeclare.Infrastructure;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.EcDeclare
{
    public class UserDefinedListsTests : IDisposable
    {
        /// <summary>
        /// The four fixed paths the repositories save to, which Dispose and MirrorForMono both work
        /// from.
        /// </summary>
        private static readonly string[] UserFiles = { PathHelper.CustomDefinedDirectivesPath, PathHelper.CustomDefinedStandardsPath, PathHelper.CustomDefinedSpecificationsPath, PathHelper.StakeholdersLibraryPath };

        /// <summary>
        /// The lists are saved in the user's application data; the test leaves none behind.
        /// </summary>
        public void Dispose()
        {
            // Each path is also tried with its backslashes turned into slashes, so the copies made
            // by MirrorForMono are deleted as well; only files that exist are deleted.
            foreach (var path in UserFiles.Concat(UserFiles.Select(p => p.Replace('\\', '/'))).Where(File.Exists))
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UserDefinedDocumentsAndStakeholdersAreSavedAndListed()
        {
            var container = new UnityContainer();
            new RepositoriesModule(container, new RegionManagerDouble());
            var documents = container.Resolve<IDocumentRepository>();
            var stakeholders = container.Resolve<IStakeholderRepository>();
            // The third text becomes PublicationNumber, which the load below checks.
            var directive = new Directive(new TranslatableText("2009/125/EC"), new TranslatableText("Ecodesign"), new TranslatableText("OJ L 285, 31.10.2009, p. 10"));
            // The title text is left null while the number, publication and alternative number are
            // set, and each is checked after the reload.
            var standard = new ecDeclare.Model.Standard(new TranslatableText("EN 1037"), null, new TranslatableText("OJ C 110, 8.4.2011")) { AlternativeNumber = new TranslatableText("ISO 14118") };
            var specification = new Specification(new TranslatableText("WI-7"), new TranslatableText("Works rule"));
            // A German title is added beside the original text, and the reload must keep it under
            // "de-DE".
            specification.TitleText.SetText("Werksnorm", "de-DE");

            // A blank Directive is saved next to the real one; the Single() below expects only the
            // real directive, by Id, in the loaded list.
            documents.SaveUserDefined(DocumentType.Directive, new List<DocumentBase> { directive, new Directive() });
            documents.SaveUserDefined(DocumentType.Standard, new List<DocumentBase> { standard });
            documents.SaveUserDefined(DocumentType.Specification, new List<DocumentBase> { specification });
            stakeholders.SaveUserDefined(new List<Stakeholder> { new Stakeholder { CompanyName = new TranslatableText("ACME"), IndentificationNumber = "0123" } });
            // Runs after every save and before any load, so that on Mono each load finds the copy
            // of what was just written.
            MirrorForMono(UserFiles);

            var directives = documents.LoadUserDefined(DocumentType.Directive);
            Assert.Equal(directive.Id, directives.Single().Id);
            Assert.Equal("OJ L 285, 31.10.2009, p. 10", directives.Single().PublicationNumber.OriginalText);
            var standards = documents.LoadUserDefined(DocumentType.Standard);
            Assert.Equal("EN 1037", standards.Single().TitleNumber.OriginalText);
            Assert.Equal("OJ C 110, 8.4.2011", standards.Single().PublicationNumber.OriginalText);
            Assert.Equal("ISO 14118", standards.Single().AlternativeNumber.OriginalText);
            var specifications = documents.LoadUserDefined(DocumentType.Specification);
            Assert.IsType<Specification>(specifications.Single());
            Assert.Equal("Werksnorm", specifications.Single().TitleText.GetText("de-DE"));
            var stakeholder = stakeholders.LoadUserDefined().Single();
            Assert.Equal("ACME", stakeholder.CompanyName.OriginalText);
            Assert.Equal("0123", stakeholder.IndentificationNumber);
        }

        /// <summary>
        /// Under Mono, XDocument.Save writes "Data\X.xml" as one file name while XDocument.Load
        /// reads the path as the URI ".../Data/X.xml"; the copy lets the load find what was saved.
        /// </summary>
        private static void MirrorForMono(params string[] paths)
        {
            // Only paths that contain a backslash are copied, and only when the platform separator
            // is '/'; on Windows the loop does nothing.
            foreach (var path in paths.Where(p => Path.DirectorySeparatorChar == '/' && p.Contains('\\')))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path.Replace('\\', '/')));
                // The copy overwrites any earlier copy, so a rerun always loads the latest save.
                File.Copy(path, path.Replace('\\', '/'), true);
            }
        }

        [Fact]
        public void CommandLineNamingAMissingFileIsReportedAndOpensNothing()
        {
            // The test relies on no file of this name existing in the temp folder.
            var missing = Path.Combine(Path.GetTempPath(), "missing-declaration.ecd");
            var opened = new List<string>();
            var errors = new List<string>();
            var processor = new CommandLineArgumentsProcessor(
                new CommandLineArgumentsParser(new[] { "/action:open", "/file:" + missing }), opened.Add);
            processor.CommandLineError += (s, e) => errors.Add(e.ErrorMessage);

            processor.ExecuteCommandLineCommands();

            Assert.Empty(opened);
            // Exactly one error is reported, and it names the missing path.
            Assert.Contains(missing, errors.Single());
        }
    }
}
