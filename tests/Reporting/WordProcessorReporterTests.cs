/*
 * Takes a Declaration through the report data service into WordProcessorReporter and then into
 * generated and saved documents. Each test builds a declaration with NewDeclaration and turns it
 * into ReportData through a Unity container wired with doubles and the current session. It then
 * generates from the default RTF template and inspects the text or the saved files. Errors shown
 * through the message box double collect in errors, which the export test expects to stay empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf.IO;
using Valrozo.ecDeclare.Infrastructure;
using Unity;
using Valrozo.ecDeclare.Core.Wpf;
using Valrozo.ecDeclare.Model;
using Valrozo.ecDeclare.Reporting;
using Valrozo.Infrastructure;
using Valrozo.Tests.EcDeclare;
using Valrozo.Tests.EcDeclareScreens;
using Xunit;

namespace Valrozo.Tests.Reporting
{
    public class WordProcessorReporterTests
    {
        /// <summary>
        /// This is the default RTF template copied next to the test assembly.
        /// </summary>
        private static readonly string TemplatePath = Path.Combine(Path.GetDirectoryName(typeof(WordProcessorReporterTests).Assembly.Location), "templates", "neutral", "wordprocessing", "default", "template.rtf");
        private readonly List<string> errors = new List<string>();
        private readonly UserSession session;

        public WordProcessorReporterTests()
        {
            // Each test instance gets its own settings file path in the temp folder.
            session = new UserSession(new UserInfo(new MessageBoxServiceDouble(errors)), TempPath(".xml"));
        }

        [Fact]
        public void DeclarationIsExportedAsDocxHtmlAndPdfInBothExportLanguages()
        {
            var declaration = NewDeclaration(DeclarationType.Machine);
            var title = new TranslatableText("Electromagnetic compatibility");
            // A German title is set so the two-language export can be checked for both texts.
            title.SetText("Elektromagnetische Verträglichkeit", "de-DE");
            declaration.Directives.Add(new Directive(new TranslatableText("2014/30/EU"), title));
            declaration.Standards.Add(new ecDeclare.Model.Standard(new TranslatableText("EN ISO 12100:2010"), new TranslatableText("Safety of machinery")));
            var signature = TempPath(".png");
            // A 4 by 2 pixel PNG written to disk gives the declaration a real signature file.
            using (var bitmap = new Bitmap(4, 2)) bitmap.Save(signature, ImageFormat.Png);
            declaration.Signature = new AttachedImageInfo { FileName = signature, Status = AttachedImageStatusEnum.FileNameAssigned };
            var reporter = new WordProcessorReporter();

            var generated = reporter.Generate(TemplatePath, ReportData(declaration));
            var files = new[] { ".docx", ".html", ".pdf" }.Select(TempPath).ToArray();
            // The same generated document is saved three times, and only the file extension
            // differs between the saves.
            var saved = files.Select(file => reporter.Save(generated.Result, file)).ToArray();

            Assert.False(generated.HasErrors);
            Assert.All(saved, result => Assert.True(result.IsSaved));
            // HTML entities are decoded so that umlauts compare as plain characters.
            string html = WebUtility.HtmlDecode(File.ReadAllText(files[1]));
            using (var word = WordprocessingDocument.Open(files[0], false))
            {
                Assert.Equal(2, word.MainDocumentPart.ImageParts.Count());
                foreach (var text in new[] { word.MainDocumentPart.Document.Body.InnerText, html })
                {
                    // Every value must appear in both the docx body and the HTML. The English and
                    // German forms of the country, the directive title and the signing date show
                    // that both export languages were rendered.
                    foreach (var value in new[] { "Acme Machines", "Austria", "Österreich", "2014/30/EU", "Electromagnetic compatibility", "Elektromagnetische Verträglichkeit", "EN ISO 12100:2010", "March 2026", "März 2026" })
                        Assert.Contains(value, text);
                }
            }
            // The PDF is opened in import mode only to count its pages.
            Assert.Equal(2, PdfReader.Open(files[2], PdfDocumentOpenMode.Import).PageCount);
            Assert.Empty(errors);
        }

        [Fact]
        public void PartlyCompletedMachineKeepsItsBlocksAndLosesTheOthers()
        {
            var declaration = NewDeclaration(DeclarationType.Machinery2006PartlyCompletedMachine);
            // Unlike the manufacturer, this stakeholder is not marked active, and its company name
            // is expected to be absent from the output.
            declaration.Stakeholders.Add(new Stakeholder { StakeHolderType = StakeHolderType.NotifiedBodyTypeExamination, CompanyName = new TranslatableText("Inactive Body") });
            var data = ReportData(declaration);
            // Static texts are replaced with unique markers in every language, so the assertions
            // can tell which template blocks remained.
            foreach (var texts in data.DeclarationReportModel.StaticTexts.Values)
            {
                texts["TitleIIA"] = "ANNEX-II-A";
                texts["TitleIIB"] = "ANNEX-II-B";
                texts["SignedForManufacturer"] = "SIGNED-BY-MANUFACTURER";
                texts["SignedForAuthorizedRepresentative"] = "SIGNED-BY-REPRESENTATIVE";
            }

            string text = new WordProcessorReporter().Generate(TemplatePath, data).Result.GetText();

            Assert.Contains("ANNEX-II-B", text);
            Assert.Contains("SIGNED-BY-MANUFACTURER", text);
            foreach (var removed in new[] { "ANNEX-II-A", "SIGNED-BY-REPRESENTATIVE", "Inactive Body", "Block" })
                Assert.DoesNotContain(removed, text);
        }

        [Fact]
        public void PartlyCompletedMachineExportedAsWord972003TicksItsFulfilledRequirementsOnly()
        {
            var declaration = NewDeclaration(DeclarationType.Machinery2006PartlyCompletedMachine);
            // Single throws unless exactly one requirement carries this number.
            declaration.FulfilledEssentialRequirements.Single(r => r.Number == "1.1.2").Fulfilled = true;
            declaration.FulfilledEssentialRequirements.Single(r => r.Number == "1.2.4.1").Fulfilled = true;
            var reporter = new WordProcessorReporter();
            var file = TempPath(".doc");

            var saved = reporter.Save(reporter.Generate(TemplatePath, ReportData(declaration)).Result, file);

            Assert.True(saved.IsSaved);
            // The .doc file is read back with Aspose.Words to get its plain text.
            string text = new Aspose.Words.Document(file).GetText();
            Assert.Contains("1.1.3 []", text);
            Assert.Equal(new[] { "1.1.2", "1.2.4.1" }, Regex.Matches(text, @"([0-9.]+) \[X\]").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
        }

        [Fact]
        public void MissingTemplateIsReported()
        {
            // The path lies inside a new GUID-named directory that is never created, so the
            // template cannot exist.
            var result = new WordProcessorReporter().Generate(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "template.rtf"), ReportData(NewDeclaration(DeclarationType.Machine)));

            Assert.False(result.HasResult);
            Assert.Equal("Cannot find template file.", result.ErrorMessage);
        }

        [Fact]
        public void FormatThatCannotBeWrittenIsReportedAndNotSaved()
        {
            var reporter = new WordProcessorReporter();
            var document = reporter.Generate(TemplatePath, ReportData(NewDeclaration(DeclarationType.Machine))).Result;

            // The .odt extension serves as a format the reporter does not write, so the result
            // must report not saved with the expected message.
            var result = reporter.Save(document, TempPath(".odt"));

            Assert.False(result.IsSaved);
            Assert.Equal("Export to the chosen file format is not supported.", result.ErrorMessage);
        }

        private static Declaration NewDeclaration(DeclarationType type)
        {
            // The signing date of 5 March 2026 is what the export test looks for as March 2026 and
            // März 2026.
            var declaration = new Declaration { DeclarationType = type, PlaceOfSigning = "Linz", DateOfSigning = new DateTime(2026, 3, 5) };
            var manufacturer = new Stakeholder { StakeHolderType = StakeHolderType.Manufacturer, IsActive = true, CompanyName = new TranslatableText("Acme Machines"), Country = new TranslatableText("Austria") };
            manufacturer.Country.SetText("Österreich", "de-DE");
            declaration.Stakeholders.Add(manufacturer);
            declaration.ExportOptions.ExportLanguages.Add(Language.English);
            declaration.ExportOptions.ExportLanguages.Add(Language.German);
            return declaration;
        }

        private static string TempPath(string extension)
        {
            // GUID file names keep files from different tests apart in the shared temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        private ReportData ReportData(Declaration declaration)
        {
            // The declaration reaches the report data service through the session's current
            // project.
            session.CurrentProject = new Project { CachedDeclaration = declaration };
            var container = new UnityContainer();
            container.RegisterInstance<IMessageBoxService>(new MessageBoxServiceDouble(errors));
            container.RegisterInstance<IImageService>(new NoImageService());
            container.RegisterInstance<IUserSession>(session);
            // Only the module's construction against the container matters here, and the object
            // itself is not kept.
            new RepositoriesModule(container, new RegionManagerDouble());
            // The service is resolved from the container, so it receives the doubles and the
            // session registered above.
            container.RegisterType<IReportDataService, ReportDataService>();
            return container.Resolve<IReportDataService>().GetReportGeneratorData();
        }
    }
}
