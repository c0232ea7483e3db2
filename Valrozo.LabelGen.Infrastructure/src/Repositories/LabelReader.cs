/*
 * Builds a SafetyLabelData object from an XML label document read from a stream. Read parses the
 * stream into an XElement tree, and ReadLabelData then checks the root name and file version. It
 * upgrades older trees in place through LabelDocumentConverterVersion_1_2, resolves the panel
 * layout from the layout catalogus, and fills in the languages, view definitions and parts. Each
 * child of LabelParts goes by element name to a reader that validates its required attributes and
 * children, builds a part object and adds it to Parts under its id. The two catalogus fields are
 * the only instance state, and just the methods that use them are instance methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Linq;

using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    internal class LabelReader
    {
        /// <summary>
        /// Files with a higher fileversion are rejected by ValidateVersion, and files with a lower
        /// one are converted before reading.
        /// </summary>
        public const int CurrentFileVersion = 2;

        /// <summary>
        /// Resolves the PanelLayout id of the document into the LabelDefinition handed to the
        /// SafetyLabelData constructor.
        /// </summary>
        private ICatalogus<LabelDefinition> labelPanelLayoutCatalogus;
        /// <summary>
        /// Resolves the Resource id of each SymbolResourceData part into its SymbolInfo.
        /// </summary>
        private ICatalogus<SymbolInfo> symbolCatalogus;

        /// <summary>
        /// Both catalogi are required because ReadLabelData and ReadSymbolResourceDataElement
        /// dereference them without checks.
        /// </summary>
        public LabelReader(ICatalogus<SymbolInfo> symbolCatalogus, ICatalogus<LabelDefinition> labelPanelLayoutCatalogus)
        {
            if (symbolCatalogus == null)
            {
                throw new ArgumentNullException("symbolCatalogus", "symbolCatalogus is null.");
            }

            if (labelPanelLayoutCatalogus == null)
            {
                throw new ArgumentNullException("labelPanelLayoutCatalogus", "labelPanelLayoutCatalogus is null.");
            }

            this.symbolCatalogus = symbolCatalogus;
            this.labelPanelLayoutCatalogus = labelPanelLayoutCatalogus;
        }

        /// <summary>
        /// Parsing and validation errors from the helpers propagate unchanged, so a caller may see
        /// ReaderDataException, ReaderInvalidFileVersionException, XmlException, FormatException or
        /// InvalidOperationException.
        /// </summary>
        public SafetyLabelData Read(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "stream is null.");
            }

            XElement rootElement = GetRootElementFromStream(stream);
            SafetyLabelData safetyLabelData = ReadLabelData(rootElement);

            return safetyLabelData;
        }

        /// <summary>
        /// Reads the attribute again on every call, so the answer reflects whatever value the
        /// attribute holds at that moment.
        /// </summary>
        private static bool FileIsCreatedWithOlderVersionOfLabelGen(XElement rootElement)
        {
            int fileVersion = ReadFileVersion(rootElement);
            return fileVersion < LabelReader.CurrentFileVersion;
        }

        /// <summary>
        /// Depth-first search returning the first panel whose PanelId equals id, or null. With a
        /// root "A" whose children are "B" (containing "C") and "D", a search for "C" visits A, B,
        /// C and stops there, never reaching D.
        /// </summary>
        private static BasePanel GetPanel(BasePanel panel, string id)
        {
            BasePanel result = null;
            if (panel.PanelId == id)
            {
                result = panel;
            }
            else if (panel is CompositeContentPanel)
            {
                foreach (BasePanel childPanel in (panel as CompositeContentPanel).ChildPanels)
                {
                    BasePanel foundPanel = GetPanel(childPanel, id);
                    if (foundPanel != null)
                    {
                        result = foundPanel;
                        break;
                    }
                }
            }

            return result;
        }

        private static XElement GetRootElementFromStream(Stream stream)
        {
            // Skipping whitespace, comments and processing instructions keeps only elements and
            // text in the tree that the readers walk.
            var settings = new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true, IgnoreProcessingInstructions = true };
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                // MoveToContent moves past the XML declaration to the first content node, so
                // ReadFrom reads the root element with its whole subtree.
                reader.MoveToContent();
                return (XElement)XElement.ReadFrom(reader);
            }
        }

        /// <summary>
        /// Category is optional and yields null when absent. Otherwise the TypeConverter registered
        /// for SafetySignCategory parses the text using the invariant culture.
        /// </summary>
        private static SafetySignCategory ReadCategory(XElement labelPartElement)
        {
            SafetySignCategory result = null;
            if (labelPartElement.Element("Category") != null)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(SafetySignCategory));
                result = (SafetySignCategory)converter.ConvertFromInvariantString(labelPartElement.Element("Category").Value);
            }

            return result;
        }

        /// <summary>
        /// The three statement children must exist but may be empty, and the signal word is
        /// optional. All three texts are read against the primary language set earlier in
        /// ReadLabelData.
        /// </summary>
        private static void ReadClpLabelTextDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            ValidateHasRequiredChildElement(labelPartElement, "HazardStatements");
            ValidateHasRequiredChildElement(labelPartElement, "PrecautionaryStatements");
            ValidateHasRequiredChildElement(labelPartElement, "SupplementalInformation");
            string id = ReadId(labelPartElement);
            ClpSignalWordData signalWordData = ReadClpSignalWord(labelPartElement);
            var hazardStatements = ReadTranlatableText(labelPartElement.Element("HazardStatements"), safetyLabelData.PrimairyLanguage);
            var precautionaryStatements = ReadTranlatableText(labelPartElement.Element("PrecautionaryStatements"), safetyLabelData.PrimairyLanguage);
            var supplementalInformation = ReadTranlatableText(labelPartElement.Element("SupplementalInformation"), safetyLabelData.PrimairyLanguage);

            var dataItem = new ClpLabelTextData(id, signalWordData, hazardStatements, precautionaryStatements, supplementalInformation) { Role = ReadRole(labelPartElement), Category = ReadCategory(labelPartElement) };
            ReadViewsData(safetyLabelData.PanelLayout, dataItem, labelPartElement);

            safetyLabelData.Parts.Add(ReadId(labelPartElement), dataItem);
        }

        /// <summary>
        /// Returns null when the child is missing; otherwise ClpSignalWordData.Parse receives the
        /// element's text.
        /// </summary>
        private static ClpSignalWordData ReadClpSignalWord(XElement labelPartElement)
        {
            if (labelPartElement.Element("ClpSignalWordElement") == null)
            {
                return null;
            }

            return ClpSignalWordData.Parse((string)labelPartElement.Element("ClpSignalWordElement"));
        }

        /// <summary>
        /// Only the id is required. Name, Address and PhoneNumber become null when their elements
        /// are missing, because the explicit string conversion of a null XElement yields null.
        /// </summary>
        private static void ReadContactDataElement(XElement partElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(partElement, "id", true);
            string id = ReadId(partElement);
            string name = (string)partElement.Element("Name");
            string address = (string)partElement.Element("Address");
            string phoneNumber = (string)partElement.Element("PhoneNumber");
            var dataItem = new ContactData(id, name, address, phoneNumber) { Role = ReadRole(partElement) };
            ReadViewsData(safetyLabelData.PanelLayout, dataItem, partElement);
            safetyLabelData.Parts.Add(ReadId(partElement), dataItem);
        }

        private static int ReadFileVersion(XElement rootElement)
        {
            // ValidateVersion checks that the attribute exists before this runs. Non-numeric text
            // makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(rootElement.Attribute("fileversion").Value);
        }

        private static string ReadId(XElement elementWithId)
        {
            return elementWithId.Attribute("id").Value;
        }

        private static void ReadProductIdentifiersElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            // A missing IsMixture element yields false. When present, its text must be a valid
            // xs:boolean or the conversion throws.
            bool isMixture = ((bool?)labelPartElement.Element("IsMixture")) ?? false;
            var mixtureName = ReadTranlatableText(labelPartElement.Element("MixtureName"), safetyLabelData.PrimairyLanguage);

            // ReadSubstances is an iterator, so substances are read only when the constructor or
            // later code enumerates the sequence, and each enumeration reads the XML again.
            var productIdentifier = new ClpProductIdentificationsData(ReadId(labelPartElement), mixtureName, ReadSubstances(labelPartElement, safetyLabelData)) { Role = ReadRole(labelPartElement), IsMixture = isMixture };
            ReadViewsData(safetyLabelData.PanelLayout, productIdentifier, labelPartElement);

            safetyLabelData.Parts.Add(productIdentifier.Id, productIdentifier);
        }

        private static string ReadRefId(XElement elementWithRefId)
        {
            return elementWithRefId.Attribute("refid").Value;
        }

        /// <summary>
        /// Returns null rather than an empty string when the Role attribute is missing.
        /// </summary>
        private static string ReadRole(XElement elementWithId)
        {
            XAttribute attribute = elementWithId.Attribute("Role");
            if (attribute == null)
            {
                return null;
            }

            return (string)attribute;
        }

        private static void ReadSecondaryLanguages(XElement rootElement, SafetyLabelData labelData)
        {
            XElement languagesElement = rootElement.Element("SecondaryLanguages");
            if (languagesElement == null)
            {
                return;
            }

            // Every child element is parsed as a language regardless of its element name.
            foreach (var element in languagesElement.Elements())
            {
                labelData.SecondaryLanguages.Add(Language.Parse((string)element));
            }
        }

        /// <summary>
        /// Mirrors ReadCategory: null when the element is absent, otherwise a TypeConverter parse
        /// with the invariant culture.
        /// </summary>
        private static HazardSeverityLevel ReadSeverityLevel(XElement labelPartElement)
        {
            HazardSeverityLevel result = null;
            if (labelPartElement.Element("HazardSeverityLevel") != null)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(HazardSeverityLevel));
                result = (HazardSeverityLevel)converter.ConvertFromInvariantString(labelPartElement.Element("HazardSeverityLevel").Value);
            }

            return result;
        }

        private static void ReadSignalWordDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            // Because the element must be present and non-empty, ReadSeverityLevel never returns
            // null for this part.
            ValidateHasRequiredChildElement(labelPartElement, "HazardSeverityLevel", true);
            var dataItem = new SignalWordData(ReadId(labelPartElement)) { Role = ReadRole(labelPartElement), HazardSeverityLevel = ReadSeverityLevel(labelPartElement) };
            ReadViewsData(safetyLabelData.PanelLayout, dataItem, labelPartElement);
            safetyLabelData.Parts.Add(ReadId(labelPartElement), dataItem);
        }

        /// <summary>
        /// Missing and empty children both give string.Empty. Value concatenates all descendant
        /// text, so nested markup is flattened.
        /// </summary>
        private static string ReadStringElementOrDefault(XElement currentElement, string childElementName)
        {
            XElement childElement = currentElement.Element(childElementName);
            if (childElement == null || string.IsNullOrEmpty(childElement.Value))
            {
                return string.Empty;
            }
            else
            {
                return childElement.Value;
            }
        }

        private static IEnumerable<ClpSubstanceIdentificationData> ReadSubstances(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            // A missing Substances element gives an empty sequence instead of an error.
            var substances = labelPartElement.Element("Substances");
            if (substances == null)
            {
                yield break;
            }

            foreach (var substance in substances.Elements("Substance"))
            {
                var translatableName = ReadTranlatableText(substance.Element("Name"), safetyLabelData.PrimairyLanguage);
                // Number is optional, and a missing element gives a null value.
                var cas = (string)substance.Element("Number");
                var dataItem = new ClpSubstanceIdentificationData(translatableName, cas);
                yield return dataItem;
            }
        }

        /// <summary>
        /// Unlike most part readers, this one reads no Views and finds its panel through LayoutItem
        /// instead of PanelLayout.
        /// </summary>
        private static void ReadSymbolCustomDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            ValidateHasRequiredChildElement(labelPartElement, "FileName", true);
            string id = ReadId(labelPartElement);
            safetyLabelData.Parts.Add(id, new SymbolCustomData(GetPanel(safetyLabelData.LayoutItem, id), labelPartElement.Element("FileName").Value, null) { Role = ReadRole(labelPartElement), Category = ReadCategory(labelPartElement) });
        }

        private static void ReadTextCustomDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            // FormatMultiLineText must be present and non-empty. Convert.ToBoolean then accepts
            // "True" or "False" in any letter case and throws FormatException for anything else.
            ValidateHasRequiredAttribute(labelPartElement, "FormatMultiLineText", true);
            ValidateHasRequiredChildElement(labelPartElement, "TranslatableText");
            var translatableText = ReadTranlatableText(labelPartElement.Element("TranslatableText"), safetyLabelData.PrimairyLanguage);
            var dataItem = new TextCustomData(ReadId(labelPartElement), translatableText) { Role = ReadRole(labelPartElement), Category = ReadCategory(labelPartElement), FormatMultiLineText = Convert.ToBoolean(labelPartElement.Attribute("FormatMultiLineText").Value) };
            ReadViewsData(safetyLabelData.PanelLayout, dataItem, labelPartElement);
            safetyLabelData.Parts.Add(ReadId(labelPartElement), dataItem);
        }

        /// <summary>
        /// The part stores the id of its Resource child as the reference; the text itself is not
        /// looked up here.
        /// </summary>
        private static void ReadTextResourceDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            ValidateHasRequiredChildElement(labelPartElement, "Resource");
            XElement resourceElement = labelPartElement.Element("Resource");
            ValidateHasRequiredAttribute(resourceElement, "id", true);
            var dataItem = new TextResourceData(ReadId(labelPartElement), resourceElement.Attribute("id").Value) { Role = ReadRole(labelPartElement), Category = ReadCategory(labelPartElement) };
            ReadViewsData(safetyLabelData.PanelLayout, dataItem, labelPartElement);
            safetyLabelData.Parts.Add(ReadId(labelPartElement), dataItem);
        }

        /// <summary>
        /// Puts OriginalText under the primary language's code, then adds each TranslatedText under
        /// its language attribute. With primary language "nl", an OriginalText of "Gevaar" and one
        /// TranslatedText with language "de" and text "Gefahr" gives entries for "nl" and "de". An
        /// empty OriginalText adds no primary entry.
        /// </summary>
        private static TranslatableText ReadTranlatableText(XElement translatableTextElement, Language primaryLanguage)
        {
            TranslatableText translatableText = new TranslatableText();

            string originalText = ReadStringElementOrDefault(translatableTextElement, "OriginalText");
            if (!string.IsNullOrEmpty(originalText))
            {
                translatableText.SetText(originalText, primaryLanguage.LanguageCode);
            }

            // Read translated texts
            foreach (var element in translatableTextElement.Elements("TranslatedText"))
            {
                // Every TranslatedText must carry a non-empty language attribute, even when its
                // own text is empty.
                ValidateHasRequiredAttribute(element, "language", true);
                translatableText.SetText(element.Value, element.Attribute("language").Value);
            }

            return translatableText;
        }

        /// <summary>
        /// The client's id is a panel id searched for in the layout. Both text sizes default to 0
        /// when missing.
        /// </summary>
        private static void ReadViewClient(LabelDefinition labelDefinition, View view, XElement viewClientElement)
        {
            ValidateHasRequiredAttribute(viewClientElement, "id", true);
            string viewDefinitionId = ReadId(viewClientElement);
            string displayLanguage = (string)viewClientElement.Element("DisplayLanguage");
            double recommendedTextSize = ((double?)viewClientElement.Element("RecommendedTextSize")) ?? 0;
            double textSize = ((double?)viewClientElement.Element("TextSize")) ?? 0;

            BasePanel panel = GetPanel(labelDefinition, viewDefinitionId);

            // The sized constructor is used only when both sizes are positive. For example,
            // RecommendedTextSize 8 with TextSize missing gives 8 and 0, so the short constructor
            // is chosen and both sizes are dropped.
            if (recommendedTextSize > 0 && textSize > 0)
            {
                view.ViewClients.Add(viewDefinitionId, new ViewClient(panel, displayLanguage, recommendedTextSize, textSize));
            }
            else
            {
                view.ViewClients.Add(viewDefinitionId, new ViewClient(panel, displayLanguage));
            }
        }

        /// <summary>
        /// Each View element becomes a View keyed by its refid in the item's Views, holding one
        /// ViewClient per ViewClient child.
        /// </summary>
        private static void ReadViewData(LabelDefinition labelDefinition, IViewEnabled viewEnabledItem, XElement viewDataElement)
        {
            ValidateHasRequiredAttribute(viewDataElement, "refid", true);
            string refId = ReadRefId(viewDataElement);
            View view = new View() { RefId = refId };
            foreach (var element in viewDataElement.Elements("ViewClient"))
            {
                ReadViewClient(labelDefinition, view, element);
            }

            viewEnabledItem.Views.Add(refId, view);
        }

        /// <summary>
        /// ViewDefinitions is optional. Each ViewDefinition needs a non-empty id, while its
        /// Description may be missing, which gives null.
        /// </summary>
        private static void ReadViews(XElement rootElement, SafetyLabelData safetyLabelData)
        {
            XElement viewsElement = rootElement.Element("ViewDefinitions");
            if (viewsElement == null)
            {
                return;
            }

            foreach (var element in viewsElement.Elements("ViewDefinition"))
            {
                ValidateHasRequiredAttribute(element, "id", true);
                string id = ReadId(element);
                string description = (string)element.Element("Description");
                safetyLabelData.ViewDefinitions.Add(id, new ViewDefinition(id, description));
            }
        }

        /// <summary>
        /// Parts without a Views element simply get no views.
        /// </summary>
        private static void ReadViewsData(LabelDefinition labelDefinition, IViewEnabled viewEnabledItem, XElement labelPartElement)
        {
            XElement viewsElement = labelPartElement.Element("Views");
            if (viewsElement == null)
            {
                return;
            }

            foreach (var element in viewsElement.Elements("View"))
            {
                ReadViewData(labelDefinition, viewEnabledItem, element);
            }
        }

        /// <summary>
        /// With checkForContent true, an attribute whose value is empty counts as missing.
        /// </summary>
        private static void ValidateHasRequiredAttribute(XElement currentElement, string attributeName, bool checkForContent)
        {
            if (currentElement.Attribute(attributeName) == null || (checkForContent && string.IsNullOrEmpty(currentElement.Attribute(attributeName).Value)))
            {
                throw new ReaderDataException(string.Format("Element '{0}' is missing required attribute '{1}' or the attribute has no content.", currentElement.Name, attributeName));
            }
        }

        /// <summary>
        /// With the default checkForContent false, only presence is checked, so an empty element
        /// passes. Value includes all descendant text.
        /// </summary>
        private static void ValidateHasRequiredChildElement(XElement currentElement, string childElementName, bool checkForContent = false)
        {
            if (currentElement.Element(childElementName) == null || (checkForContent && string.IsNullOrEmpty(currentElement.Element(childElementName).Value)))
            {
                throw new ReaderDataException(string.Format("Element '{0}' is missing required child element '{1}' or the element has no content.", currentElement.Name, childElementName));
            }
        }

        private static void ValidateRoot(XElement rootElement)
        {
            if (rootElement == null)
            {
                throw new ReaderDataException("Root element is null.");
            }

            // The string converts to an XName with no namespace, so a root element with a
            // namespace fails this check.
            if (rootElement.Name != "SafetyLabelData")
            {
                throw new ReaderDataException("Name of root element is not correct.");
            }
        }

        /// <summary>
        /// Only newer files are rejected; files with the same or an older version pass on.
        /// </summary>
        private static void ValidateVersion(XElement rootElement)
        {
            ValidateHasRequiredAttribute(rootElement, "fileversion", true);
            int fileVersion = ReadFileVersion(rootElement);
            if (fileVersion > LabelReader.CurrentFileVersion)
            {
                throw new ReaderInvalidFileVersionException(string.Format("Required file version = {0}, actual version = {1}", LabelReader.CurrentFileVersion, fileVersion));
            }
        }

        private SafetyLabelData ReadLabelData(XElement rootElement)
        {
            ValidateRoot(rootElement);

            ValidateVersion(rootElement);

            // Conversion changes rootElement in place and runs before the id, language, standard
            // and layout checks below, so those checks apply to the converted tree.
            if (FileIsCreatedWithOlderVersionOfLabelGen(rootElement))
            {
                LabelDocumentConverterVersion_1_2.Convert(rootElement);
            }

            // Root
            ValidateHasRequiredAttribute(rootElement, "id", true);
            
            // PrimairyLanguage
            ValidateHasRequiredChildElement(rootElement, "PrimairyLanguage", true);

            // LeadingStandard
            ValidateHasRequiredChildElement(rootElement, "LeadingStandard", true);
            
            // PanelLayout
            ValidateHasRequiredChildElement(rootElement, "PanelLayout");
            ValidateHasRequiredAttribute(rootElement.Element("PanelLayout"), "id", true);
            string panelLayoutId = ReadId(rootElement.Element("PanelLayout"));
            // The layout is looked up by the PanelLayout id attribute, so that attribute must be
            // present and non-empty first.
            LabelDefinition layoutItem = this.labelPanelLayoutCatalogus.FindWithKey(panelLayoutId);

            // PrimairyLanguage is set here, before ReadParts, because every part reader that reads
            // translatable text uses it. Enum.Parse is case-sensitive and throws ArgumentException
            // for a name that StandardCode does not define.
            var safetyLabelData = new SafetyLabelData(layoutItem)
            {
                ReorderInformation = ReadStringElementOrDefault(rootElement, "ReorderData"),
                PrimairyLanguage = Language.Parse(rootElement.Element("PrimairyLanguage").Value),
                LeadingStandard = (StandardCode)Enum.Parse(typeof(StandardCode), rootElement.Element("LeadingStandard").Value),
                ConvertedFromOlderVersionOfLabelGen = FileIsCreatedWithOlderVersionOfLabelGen(rootElement)
            };
            
            // SecondaryLanguages
            ReadSecondaryLanguages(rootElement, safetyLabelData);

            // ViewsDefinitions
            ReadViews(rootElement, safetyLabelData);

            // Parts
            ReadParts(rootElement, safetyLabelData);

            return safetyLabelData;
        }

        /// <summary>
        /// Parts are read in document order. Each reader adds to the same Parts collection, keyed
        /// by the part's id.
        /// </summary>
        private void ReadParts(XElement rootElement, SafetyLabelData safetyLabelData)
        {
            XElement partsElement = rootElement.Element("LabelParts");
            if (partsElement == null)
            {
                return;
            }

            foreach (var labelpartElement in partsElement.Elements())
            {
                // Matching uses the local name, so a namespace on a part element is ignored.
                switch (labelpartElement.Name.LocalName)
                {
                    case "SymbolCustomData":
                        ReadSymbolCustomDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "SymbolResourceData":
                        ReadSymbolResourceDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "TextCustomData":
                        ReadTextCustomDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "TextResourceData":
                        ReadTextResourceDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "SignalWordData":
                        ReadSignalWordDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "ClpLabelTextData":
                        ReadClpLabelTextDataElement(labelpartElement, safetyLabelData);
                        break;
                    case "ProductIdentifiers":
                        ReadProductIdentifiersElement(labelpartElement, safetyLabelData);
                        break;
                    case "Contact":
                        ReadContactDataElement(labelpartElement, safetyLabelData);
                        break;
                    default:
                        // An unknown element name throws InvalidOperationException instead of
                        // ReaderDataException, so callers catching only ReaderDataException miss
                        // it.
                        throw new InvalidOperationException("Unknown part");
                }
            }
        }

        /// <summary>
        /// This is an instance method because it needs symbolCatalogus. The symbol is found by the
        /// Resource id and the panel by the part's own id, and no category or views are read.
        /// </summary>
        private void ReadSymbolResourceDataElement(XElement labelPartElement, SafetyLabelData safetyLabelData)
        {
            ValidateHasRequiredAttribute(labelPartElement, "id", true);
            ValidateHasRequiredChildElement(labelPartElement, "Resource");
            XElement resourceElement = labelPartElement.Element("Resource");
            ValidateHasRequiredAttribute(resourceElement, "id", true);
            SymbolInfo symbolInfo = this.symbolCatalogus.FindWithKey(ReadId(resourceElement));
            var panel = GetPanel(safetyLabelData.PanelLayout, ReadId(labelPartElement));
            string role = ReadRole(labelPartElement);
            safetyLabelData.Parts.Add(ReadId(labelPartElement), new SymbolResourceData(panel, symbolInfo) { Role = role });
        }
    }
}
