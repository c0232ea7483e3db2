using System;
using System.IO;
using Valrozo.ecDeclare.Model;
using Valrozo.ecDeclare.Reporting;
using Xunit;
namespace Valrozo.Tests.Reporting
{
    public class TmpDebug
    {
        [Fact]
        public void Dump()
        {
            var p = Path.Combine(Path.GetDirectoryName(typeof(TmpDebug).Assembly.Location), "templates", "neutral", "wordprocessing", "default", "template.rtf");
            var d = new Declaration { DeclarationType = DeclarationType.Machine, PlaceOfSigning = "Linz", DateOfSigning = new DateTime(2026, 3, 5), WhoIsSigning = StakeHolderType.AuthorizedRepresentative };
            var m = new Stakeholder { StakeHolderType = StakeHolderType.Manufacturer, IsActive = true, CompanyName = new TranslatableText("Acme Machines"), Country = new TranslatableText("Austria"), Address = new TranslatableText("Main St 1\n4020 Linz"), Name = new TranslatableText("Jane Doe"), Position = new TranslatableText("CEO") };
            d.Stakeholders.Add(m);
            d.Stakeholders.Add(new Stakeholder { StakeHolderType = StakeHolderType.AuthorizedRepresentative, IsActive = true, CompanyName = new TranslatableText("Rep Ltd"), Name = new TranslatableText("John Roe") });
            d.Stakeholders.Add(new Stakeholder { StakeHolderType = StakeHolderType.NotifiedBodyTypeExamination, IsActive = true, CompanyName = new TranslatableText("TUV"), IndentificationNumber = "0123" });
            d.TypeExaminationCertificateNumber = "CERT-9";
            var t = new TranslatableText("Electromagnetic compatibility"); t.SetText("Elektromagnetische Verträglichkeit", "de-DE");
            d.Directives.Add(new Directive(new TranslatableText("2014/30/EU"), t, new TranslatableText("OJ L 96")));
            d.Directives.Add(new Directive(new TranslatableText("2014/35/EU"), new TranslatableText("Low voltage")));
            d.Standards.Add(new ecDeclare.Model.Standard(new TranslatableText("EN ISO 12100:2010"), new TranslatableText("Safety of machinery")));
            d.Identification.GenericName.OriginalText = "Packing machine";
            d.ExportOptions.ExportLanguages.Add(Language.English);
            d.ExportOptions.ExportLanguages.Add(Language.German);
            var session = new Valrozo.ecDeclare.Infrastructure.UserSession(new Valrozo.Infrastructure.UserInfo(new Valrozo.Tests.EcDeclare.MessageBoxServiceDouble(new System.Collections.Generic.List<string>())), "/tmp/x.xml");
            session.UserInfo.IsEvaluating = true;
            session.CurrentProject = new Valrozo.ecDeclare.Infrastructure.Project { CachedDeclaration = d };
            var data = new ReportDataService(session, new Repo(d)).GetReportGeneratorData();
            foreach (var kv in data.DeclarationReportModel.StaticTexts) foreach (var line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(p), "../../../" + kv.Key.Substring(0, 2) + "/shared/localization.xml"))) { var i = line.IndexOf("key=\""); if (i < 0) continue; var k = line.Substring(i + 5, line.IndexOf('"', i + 5) - i - 5); var v = line.Substring(line.IndexOf('>') + 1, line.LastIndexOf('<') - line.IndexOf('>') - 1); kv.Value[k] = v; }
            var r = new WordProcessorReporter();
            var g = r.Generate(p, data);
            foreach (var e in new[] { "docx", "html", "pdf", "rtf", "txt" }) r.Save(g.Result, "/tmp/rep." + e);
            using (var w = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open("/tmp/rep.docx", false))
                File.WriteAllLines("/tmp/rep.validate", System.Linq.Enumerable.Select(new DocumentFormat.OpenXml.Validation.OpenXmlValidator().Validate(w), x => x.Description + " @ " + x.Path?.XPath));
            using (var pd = new Aspose.Words.Rendering.AsposeWordsPrintDocument(g.Result))
            using (var bmp = new System.Drawing.Bitmap(850, 1100))
            {
                var mm = typeof(Aspose.Words.Rendering.AsposeWordsPrintDocument).GetMethod("OnPrintPage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                var b = typeof(Aspose.Words.Rendering.AsposeWordsPrintDocument).GetMethod("OnBeginPrint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                b.Invoke(pd, new object[] { new System.Drawing.Printing.PrintEventArgs() });
                for (int i = 0; i < 2; i++) {
                using (var gr = System.Drawing.Graphics.FromImage(bmp)) {
                    gr.Clear(System.Drawing.Color.White);
                    var e = new System.Drawing.Printing.PrintPageEventArgs(gr, new System.Drawing.Rectangle(100, 100, 650, 900), new System.Drawing.Rectangle(0, 0, 850, 1100), null);
                    mm.Invoke(pd, new object[] { e });
                    File.WriteAllText("/tmp/rep.pages", e.HasMorePages.ToString());
                }
                bmp.Save("/tmp/rep-print" + i + ".png", System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            File.WriteAllText("/tmp/rep2.txt", new Aspose.Words.Document("/tmp/rep.rtf").GetText());
        }
        private class Repo : IDeclarationRepository {
            Declaration d; public Repo(Declaration d) { this.d = d; }
            public Valrozo.Infrastructure.CanOpenResult CanOpenProject(string p) => null;
            public Stream GetBusinessLogoImage() => null;
            public Declaration GetDeclaration() => d;
            public Stream GetProductImage() => null;
            public Stream GetSignatureImage() => null;
            public void SaveDeclaration() {}
        }
    }
}
