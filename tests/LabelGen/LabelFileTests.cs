/*
 * Tests what LabelDataRepository and the version 1-to-2 converter decide from a label file's root
 * and ids. A file with a newer version or a foreign root element must be refused with the reader's
 * own exception type. A version 1 document has its symbol and text part ids renamed, while other
 * ids stay as they are.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Valrozo.LabelGen.Infrastructure.Repositories;
using Valrozo.LabelGen.Model;
using Xunit;

namespace Valrozo.Tests.LabelGen
{
    /// <summary>
    /// Label files through LabelDataRepository. Whole labels need the WPF panel and brush types,
    /// which Mono lacks, so only what the reader decides before it builds a label runs here.
    /// </summary>
    public class LabelFileTests
    {
        [Theory]
        [InlineData("<SafetyLabelData fileversion=\"3\" id=\"x\" />", typeof(ReaderInvalidFileVersionException))]
        [InlineData("<Label fileversion=\"2\" id=\"x\" />", typeof(ReaderDataException))]
        public void NewerOrForeignFileIsRefusedWithTheReadersOwnException(string content, Type expected)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, content);
            // Both catalogue providers are empty, so the refusal has to come before any catalogue
            // lookup.
            var repository = new LabelDataRepository(
                new CatalogusProvider<SymbolInfo>(new CatalogusSource[0]),
                new CatalogusProvider<LabelDefinition>(new CatalogusSource[0]));

            Assert.Throws(expected, () => repository.Load(file));
            File.Delete(file);
        }

        [Fact]
        public void VersionOneFileGetsTheNamedPartIdsOnly()
        {
            // The same id is on the root and on the symbol part, to show that only the part is
            // renamed.
            const string LegacySymbolId = "455ACFC3-B024-4ba4-8524-DFF59B43D226";
            var document = XDocument.Parse(
                "<SafetyLabelData fileversion=\"1\" id=\"" + LegacySymbolId + "\"><LabelParts>" +
                "<SymbolResourceData id=\"" + LegacySymbolId + "\"><Resource id=\"123a2908-8c33-454d-9c29-4862dce86484\" /></SymbolResourceData>" +
                "<TextCustomData id=\"70CAC72A-7D81-4eb3-84D8-9E6B93A98013\" /></LabelParts></SafetyLabelData>");

            LabelDocumentConverterVersion_1_2.Convert(document);

            Assert.Equal(LegacySymbolId, (string)document.Root.Attribute("id"));
            // In document order, the symbol part becomes PART_Symbol1, the nested Resource keeps
            // its id, and the text part becomes PART_WordMessage1.
            Assert.Equal(
                new[] { "PART_Symbol1", "123a2908-8c33-454d-9c29-4862dce86484", "PART_WordMessage1" },
                document.Root.Descendants().Where(x => x.Attribute("id") != null).Select(x => (string)x.Attribute("id")));
        }
    }
}
