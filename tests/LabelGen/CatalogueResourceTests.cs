/*
 * Checks the embedded catalogue XAML as plain XML: the layout files use exactly the safety, CLP
 * and pictogram label types, and every layout's default pictogram id appears among the symbol
 * catalogues' SymbolInfo ids. Load reads each named resource from the resources assembly and
 * flattens the descendants of all the files into one array, so later filters work across the
 * files.
 */
using System.Linq;
using System.Xml.Linq;
using Valrozo.LabelGen.Model;
using Xunit;

namespace Valrozo.Tests.LabelGen
{
    /// <summary>
    /// The catalogue files InfrastructureRepositoriesModule names, found through ResourceHelper.
    /// Building the catalogue objects needs the WPF XAML reader, which Mono lacks.
    /// </summary>
    public class CatalogueResourceTests
    {
        private const string ResourcesAssembly = "Valrozo.LabelGen.Resources";
        /// <summary>
        /// Used for any layout that has no DefaultPictogramId attribute.
        /// </summary>
        private const string FactoryDefaultSymbolId = "123a2908-8c33-454d-9c29-4862dce86484";

        private static XElement[] Load(string folder, params string[] fileNames)
        {
            // Resource names take the form "Source.<folder>.<name>.xaml" inside the resources
            // assembly.
            return fileNames.SelectMany(name => XDocument.Load(ResourceHelper.GetEmbeddedFile(ResourcesAssembly, "Source." + folder + "." + name + ".xaml")).Root.Descendants()).ToArray();
        }

        [Fact]
        public void EachLabelTypeHasALayoutWhoseDefaultPictogramIsInTheSymbolCatalogue()
        {
            var symbolIds = Load("Symbols", "MandatorySymbolsCollection", "WarningSymbolsCollection", "ProhibitionSymbolsCollection", "GhsSymbolsCollection")
                .Where(x => x.Name.LocalName == "SymbolInfo").Select(x => (string)x.Attribute("Id")).ToList();
            var metaData = Load("Layouts", "SemiPanelsCollection", "GhsPanelsCollection", "PictogramOnlyPanelsCollection")
                .Where(x => x.Name.LocalName == "LabelDefinitionMetaData").ToList();

            // Distinct keeps the order in which types are first seen, so the layout files must
            // bring them up in this order.
            Assert.Equal(
                new[] { LabelTypesConstants.SafetyLabel, LabelTypesConstants.ClpLabel, LabelTypesConstants.PictogramLabel },
                metaData.Select(x => (string)x.Attribute("LabelType")).Distinct());
            Assert.All(metaData, x => Assert.Contains((string)x.Attribute("DefaultPictogramId") ?? FactoryDefaultSymbolId, symbolIds));
        }
    }
}
