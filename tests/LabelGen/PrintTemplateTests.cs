/*
 * Saves one default print template through the repository, reads it back and checks its name and
 * some dimensions. The test then puts the template file back as it was before the test ran.
 */
using System.IO;
using System.Linq;
using Valrozo.LabelGen.Infrastructure;
using Xunit;

namespace Valrozo.Tests.LabelGen
{
    public class PrintTemplateTests
    {
        [Fact]
        public void SavedTemplatesAreListedAgainAndTheShippedDefaultsStayRestorable()
        {
            string path = PathHelper.PrintTemplatePath;
            // Holds the file's current content, or null when there is no file, so the finally
            // block can restore that state; null means the test created the file and must delete
            // it.
            string before = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                var template = PrintTemplateRepository.CreateDefaultPrintTemplate();
                PrintTemplateRepository.SavePrintTemplates(new[] { template });

                var listed = PrintTemplateRepository.LoadPrintTemplates().Single();
                Assert.Equal(template.Name, listed.Name);
                // Lengths are compared in meters to nine decimal places, so small rounding from
                // storing 0.1 m still passes.
                Assert.Equal(0.1, listed.LabelWidth.ValueInMeters, 9);
                Assert.Equal(0.005, listed.PageMarginTop.ValueInMeters, 9);
                // A second load through the overload taking false must also give exactly one
                // template, since Single throws on zero or several.
                Assert.Equal(2, PrintTemplateRepository.LoadPrintTemplates(false).Single().NumberOfColumns);
            }
            finally
            {
                if (before == null)
                {
                    File.Delete(path);
                }
                else
                {
                    File.WriteAllText(path, before);
                }
            }
        }
    }
}
