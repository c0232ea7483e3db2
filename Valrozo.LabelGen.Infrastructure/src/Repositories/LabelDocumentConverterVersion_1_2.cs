/*
 * Upgrades a label XML tree from file format 1 to format 2 by rewriting legacy part ids. Both
 * Convert overloads lead to ConvertLegacyPartIds. That method looks up the id attribute of each
 * descendant element in a fixed table and, when the id is found, replaces it with a PART_ name
 * such as PART_Symbol1. The tree is changed in place and the same root element is returned, so
 * callers that hold the element see the new ids. Ids not in the table, and any id on the root
 * element itself, are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    public static class LabelDocumentConverterVersion_1_2
    {
        /// <summary>
        /// Together with InFileFormatNumber, this states that the converter turns format 1 into
        /// format 2. The output number 2 matches LabelWriter.VersionNumber in the writer.
        /// </summary>
        public static int OutFileFormatNumber { get { return 2; } }
        public static int InFileFormatNumber { get { return 1; } }

        /// <summary>
        /// Validates the element and rewrites the ids of its descendants. It returns the same
        /// instance, not a copy, so the result and the argument are one tree.
        /// </summary>
        public static XElement Convert(XElement element)
        {
            if(element == null)
            {
                throw new ArgumentNullException("element", "element is null.");
            }

            ConvertLegacyPartIds(element);

            return element;
        }

        /// <summary>
        /// Works on the document's root. A document without a root passes null on, and the element
        /// overload then throws ArgumentNullException for element.
        /// </summary>
        public static XElement Convert(XDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "document is null.");
            }

            return Convert(document.Root);
        }

        /// <summary>
        /// Only descendants are visited, because Descendants excludes the starting element, so an
        /// id on root itself is never converted. Matching uses the exact attribute name id;
        /// elements that carry other attributes only are ignored.
        /// </summary>
        private static void ConvertLegacyPartIds(XElement root)
        {
            var convertTable = GetConvertionTableForLegacyPartIds();

            // ToList collects the elements that carry an id before any value changes, so the query
            // runs once over the unchanged tree.
            var xElements = (from x in root.Descendants()
                                 where x.Attribute("id") != null
                                 select x).ToList();
            foreach (var xElement in xElements)
            {
                var attribute = xElement.Attribute("id");
                string newValue = null;
                // The cast reads the attribute's string value. TryGetValue leaves newValue null on
                // a miss, so unknown ids skip the assignment below. The default dictionary
                // comparer is ordinal and case-sensitive, so an id whose letter case differs from
                // its key is not converted.
                convertTable.TryGetValue((string)attribute, out newValue);
                if (newValue != null)
                {
                    // Only the value is replaced; the element keeps its other attributes and
                    // children. For example, an id found in the table under PART_WordMessage1
                    // becomes the text PART_WordMessage1.
                    attribute.Value = newValue;
                }
            }
        }

        /// <summary>
        /// Maps each legacy id to the PART_ name that format 2 uses. Many keys share one target, so
        /// the legacy id cannot be recovered from the result. Targets run from PART_Symbol1 to
        /// PART_Symbol5, up to PART_WordMessage3, and only PART_SignalWord1 for signal words. A
        /// fresh dictionary is built and returned on every call, so each conversion builds one
        /// table.
        /// </summary>
        private static Dictionary<string, string> GetConvertionTableForLegacyPartIds()
        {
            return new Dictionary<string, string>
                       {
                           {"9b772e5a-0fb9-4e5d-8cfc-d7b9de7cc556", "PART_Symbol1"},
                           {"e66f8c5f-5db3-4ace-862d-e3a8b5fe57bc", "PART_SignalWord1"},
                           {"9d661fa6-3a0b-4593-9a84-9b4c9a49c38c", "PART_WordMessage1"},
                           {"455ACFC3-B024-4ba4-8524-DFF59B43D226", "PART_Symbol1"},
                           {"EC19448C-2513-49e4-85D3-E2D6712F3AD2", "PART_SignalWord1"},
                           {"70CAC72A-7D81-4eb3-84D8-9E6B93A98013", "PART_WordMessage1"},
                           {"695C049E-918E-439e-868F-CCAECFDE1ED7", "PART_SignalWord1"},
                           {"C93B2092-070E-4e50-9AD9-6806D44650A0", "PART_Symbol1"},
                           {"0882B112-7DA5-4fa4-846D-98CA5EC154DB", "PART_WordMessage1"},
                           {"e6b0b2a7-8087-455d-9287-9f004ca19753", "PART_SignalWord1"},
                           {"8aa8b432-fd88-4e4e-8930-9a090300052d", "PART_Symbol1"},
                           {"f1b401b7-dee9-43ef-b9e8-f36044baf951", "PART_WordMessage1"},
                           {"E1DE0A0A-7F95-400c-8FED-E986777E149F", "PART_Symbol1"},
                           {"59473B54-10CF-43ee-A546-50F62792A592", "PART_SignalWord1"},
                           {"5E02548C-EA11-47e3-9935-E8F53932F71D", "PART_WordMessage1"},
                           {"EEA76DB9-F991-4cb3-9810-0481DE852E98", "PART_Symbol2"},
                           {"EBDAAE32-E9AE-42a2-90ED-5243A2CC8650", "PART_Symbol1"},
                           {"DE72F610-28A3-4803-A817-E07088004E85", "PART_SignalWord1"},
                           {"1E07B756-CEEE-43a2-8A9A-59F67FEE0C67", "PART_WordMessage1"},
                           {"9DDA93F7-9479-4336-ADA3-318480022539", "PART_SignalWord1"},
                           {"A096A05E-91CF-40c0-8BBB-B2E5F1C4799E", "PART_WordMessage1"},
                           {"075C2DE1-78E7-459e-8BA6-079F24440C1E", "PART_Symbol1"},
                           {"ED1A20F4-B774-434a-A5E0-1C209AF82DFF", "PART_Symbol2"},
                           {"D506E23B-0149-4f7b-8E7C-F90FB05D373F", "PART_Symbol3"},
                           {"6ED27B81-EC73-4315-9971-7664128BEE89", "PART_SignalWord1"},
                           {"1EA73DE9-C66A-4d3e-BF50-5D38D0E79956", "PART_Symbol1"},
                           {"847C3D40-0E1E-4fc1-8BB6-6D7A19ED7A04", "PART_Symbol2"},
                           {"31654E3C-0649-4364-B2DD-E0FC9D756C9E", "PART_Symbol3"},
                           {"73C3CD50-6BF8-424a-A20A-8F51BA0D7EDC", "PART_WordMessage1"},
                           {"A05A8707-FED7-4852-87B7-AF371933E9EF", "PART_SignalWord1"},
                           {"1E4BCF43-65E9-4700-A55E-DFC968C14097", "PART_Symbol1"},
                           {"4576FD83-F038-4bb7-9398-3BEFE6A86866", "PART_Symbol2"},
                           {"75BCE28D-BC61-4e1f-88B8-7F930EB1D464", "PART_Symbol3"},
                           {"443B1EDE-1B99-479a-B10C-FEE698288C27", "PART_WordMessage1"},
                           {"BFC7781D-2A50-4160-9AA7-E3DFB240ADD2", "PART_SignalWord1"},
                           {"1474694E-41D2-4fd5-8034-4750D6471A31", "PART_Symbol1"},
                           {"B673591B-106A-4472-9B01-BC95CFDD3A5D", "PART_Symbol1"},
                           {"3259FCB1-8D69-4938-B82E-FA986069CB0B", "PART_WordMessage1"},
                           {"12961A60-E6BF-4358-8BE9-D4974F43E556", "PART_Symbol2"},
                           {"03F71C13-3E26-4332-892A-A38DE0E95DC3", "PART_WordMessage2"},
                           {"758fc33c-8534-4009-9962-abfbc0aa683d", "PART_Symbol1"},
                           {"a93cddd9-2d98-4743-9912-eb4d8db5d719", "PART_WordMessage1"},
                           {"8c907d5b-31bb-4da7-b093-49438a70f399", "PART_Symbol2"},
                           {"6c1f96f0-deb6-4912-af01-76b150dc2ebd", "PART_WordMessage2"},
                           {"70990c45-1988-43f9-9134-47854a15f1d7", "PART_Symbol3"},
                           {"351d6f03-fc9e-4bf1-83a6-105d310844ae", "PART_WordMessage3"},
                           {"E66004B9-139D-4b24-A462-57C2BA3DA710", "PART_Symbol1"},
                           {"F67A5A4E-B6CB-42ca-9D42-4ADC3C2301A0", "PART_WordMessage1"},
                           {"c46aee3a-2ae7-4718-bf12-f53982c45044", "PART_Symbol1"},
                           {"e50ba2b3-d3b3-4557-b6f1-d74c59bf4fb6", "PART_WordMessage1"},
                           {"be5cc936-01eb-4ec0-9a99-01efc4f3856b", "PART_WordMessage1"},
                           {"777874a9-bc6f-487c-a026-76746ad82842", "PART_Symbol1"},
                           {"15ed4b81-e031-4af4-89fa-3e1917cf8359", "PART_SignalWord1"},
                           {"22e6c52d-51b8-4759-b477-9b770ce1225f", "PART_Symbol1"},
                           {"5e8a8280-6c8a-4249-a265-85a682bb3ae6", "PART_WordMessage1"},
                           {"1e81ad64-88f3-4319-8e79-d5aea3e7fc5a", "PART_Symbol2"},
                           {"be4a6108-3b98-44bf-8345-6c39ef2249dd", "PART_WordMessage2"},
                           {"454c0420-718f-4a3c-9da6-0bf46df5fdcd", "PART_Symbol3"},
                           {"59c03eff-7198-4e7c-8818-10697e86d6bd", "PART_WordMessage3"},
                           {"AED012C6-D689-48dc-A6D6-F03F865A9CC7", "PART_SignalWord1"},
                           {"F76B8AA3-421B-45dc-BD3B-6E51A364943F", "PART_WordMessage1"},
                           {"60082f09-5745-4afa-9722-ff6a947b6936", "PART_SignalWord1"},
                           {"f2fd08d3-5a68-4854-9c8b-2c1f0052935d", "PART_WordMessage1"},
                           {"3BFDEFA0-A728-4b2a-9E29-B97F9507502E", "PART_Symbol1"},
                           {"4BC9A614-378D-476e-86BA-51A423D74B7C", "PART_Symbol1"},
                           {"8370BEB2-E663-4300-BBC3-E3927C2E06F9", "PART_Symbol2"},
                           {"e0842f66-e323-49e9-b905-8157a8b89f1e", "PART_Symbol1"},
                           {"ea50ea22-db77-4a2a-8b70-7bb6e7d3697c", "PART_Symbol2"},
                           {"8e60022c-38c5-4a3f-9f4c-982b79f474f8", "PART_Symbol3"},
                           {"c0da6ef6-e778-4976-83cc-7a524b423eb3", "PART_Symbol1"},
                           {"92f156f4-67b1-4a37-bfcb-a8a2309dedad", "PART_Symbol2"},
                           {"993440be-b604-4b52-a7f8-f2ed581f7560", "PART_Symbol3"},
                           {"3fafe725-93a6-4c0b-aeb4-f04aab4b8c8e", "PART_Symbol4"},
                           {"26fb3f27-0195-438a-a8aa-36dd8a952a48", "PART_Symbol1"},
                           {"58744d4c-de1e-4224-ba95-accbd28dfc53", "PART_Symbol2"},
                           {"a0e41cf1-86e6-4f1c-8cea-e4b16bcdb95f", "PART_Symbol3"},
                           {"aa55f196-7003-4512-82fb-ae133d1a76cf", "PART_Symbol4"},
                           {"858100c4-c8bf-4b5f-be18-24473397b686", "PART_Symbol5"},
                       };
        }
    }
}
