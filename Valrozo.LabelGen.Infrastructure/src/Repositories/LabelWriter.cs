/*
 * Serializes a SafetyLabelData into XML. Write(source) builds the root SafetyLabelData element,
 * and Write(source, stream) writes that tree as indented text to a stream. The root holds the file
 * version, layout, languages, view definitions and all label parts, and WritePart picks a writer
 * by the runtime type of each part. The writers rely on XElement skipping null content: optional
 * items such as an empty Role, a null category or a zero text size yield null, and no node appears
 * in the output. Element and attribute names, spelling included, form the file format, so changing
 * one changes what saved files contain.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    internal class LabelWriter
    {
        /// <summary>
        /// Written as the fileversion attribute of every root element. It equals the output format
        /// number of the format 1 to 2 converter.
        /// </summary>
        public const int VersionNumber = 2;

        public static XElement Write(SafetyLabelData source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("safetyLabelData", "safetyLabelData is null.");
            }
            // Children appear in the fixed order given here. ViewDefinitions and LabelParts
            // enumerate dictionary Values, so their order follows those collections. The panel
            // layout is written only by its id, and the primary language only by its language
            // code.
            return new XElement("SafetyLabelData",
                                new XAttribute("fileversion", VersionNumber),
                                new XAttribute("id", source.Id),
                                new XElement("ReorderData", source.ReorderInformation),
                                new XElement("PanelLayout", new XAttribute("id", source.PanelLayout.Id)),
                                new XElement("PrimairyLanguage", source.PrimairyLanguage.LanguageCode),
                                WriteSecondaryLanguages(source),
				                new XElement("LeadingStandard", source.LeadingStandard),
                                new XElement("ViewDefinitions", from view in source.ViewDefinitions.Values 
                                                                select WriteViewDefinition(view)),
			                    new XElement("LabelParts", from part in source.Parts.Values 
                                                           select WritePart(part)));
        }
        
        /// <summary>
        /// Emits the same tree as Write(source), through an XmlWriter that indents with four
        /// spaces.
        /// </summary>
        public static void Write(SafetyLabelData source, System.IO.Stream stream)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source", "source is null.");
            }
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "stream is null.");
            }
            // A fresh XmlWriterSettings leaves CloseOutput false, so disposing the writer at the
            // end of the using block leaves the caller's stream open for the caller to close.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, IndentChars = "    " }))
            {
                Write(source).WriteTo(writer);
                // Flush pushes buffered text into the stream before the writer is disposed.
                writer.Flush();
            }
        }

        /// <summary>
        /// Follows the shared text-part pattern of id, optional Role, optional Category and Views.
        /// ClpSignalWordElement holds the signal word level and is left out when no signal word is
        /// set. The three statement groups are always written, even when they have no translations.
        /// </summary>
        private static XElement WriteClpLabelTextData(ClpLabelTextData clpLabelTextData)
        {
            return new XElement("ClpLabelTextData",
                                new XAttribute("id", clpLabelTextData.Id),
                                String.IsNullOrEmpty(clpLabelTextData.Role)
                                    ? null
                                    : new XAttribute("Role", clpLabelTextData.Role),
                                WriteCategory(clpLabelTextData.Category),
                                new XElement("Views", from x in clpLabelTextData.Views.Values select WriteView(x)),
                                clpLabelTextData.SignalWord == null
                                    ? null
                                    : new XElement("ClpSignalWordElement", clpLabelTextData.SignalWord.Level),
                                WriteTranslatableText("HazardStatements", clpLabelTextData.HazardStatements),
                                WriteTranslatableText(
                                    "PrecautionaryStatements", clpLabelTextData.PrecautionaryStatements),
                                WriteTranslatableText(
                                    "SupplementalInformation", clpLabelTextData.SupplementalInformation)
                     );
        }

        private static XElement WriteClpProductIdentifications(ClpProductIdentificationsData data)
        {
            // IsMixture is written only when true, so a false value leaves no element. Substances
            // are written in list order.
            return new XElement("ProductIdentifiers",
                                new XAttribute("id", data.Id),
                                String.IsNullOrEmpty(data.Role) ? null : new XAttribute("Role", data.Role),
                                new XElement("Views", from x in data.Views.Values select WriteView(x)),
                                data.IsMixture ? new XElement("IsMixture", data.IsMixture) : null,
                                WriteTranslatableText("MixtureName", data.MixtureName),
                                new XElement("Substances", from substance in data.Substances select WriteClpSubstanceIdentification(substance))
                     );
        }

        private static XElement WriteClpSubstanceIdentification(ClpSubstanceIdentificationData data)
        {
            // Number is left out when null or empty; the name is always written as a translatable
            // text.
            return new XElement("Substance",
                                String.IsNullOrEmpty(data.Number) 
                                    ? null 
                                    : new XElement("Number", data.Number),
                                WriteTranslatableText("Name", data.Name)
                );
        }

        private static XElement WriteContactData(ContactData data)
        {
            // Name, Address and PhoneNumber are tested for null only, so an empty string still
            // produces an empty element.
            return new XElement("Contact",
                                new XAttribute("id", data.Id),
                                String.IsNullOrEmpty(data.Role) ? null : new XAttribute("Role", data.Role),
                                new XElement("Views", from x in data.Views.Values select WriteView(x)),
                                data.Name == null ? null : new XElement("Name", data.Name),
                                data.Address == null ? null : new XElement("Address", data.Address),
                                data.PhoneNumber == null ? null : new XElement("PhoneNumber", data.PhoneNumber)
                );
        }

        /// <summary>
        /// The type tests run in this order and the first match wins. If one part class derives
        /// from another, the more specific test has to stay above the general one. A part of any
        /// other type stops the whole write with ReaderDataException.
        /// </summary>
        private static XElement WritePart(ILabelPartData part)
        {
            if (part is SymbolResourceData)
            {
                return WriteSymbolResourceData(part as SymbolResourceData);
            }
            if (part is SymbolCustomData)
            {
                return WriteSymbolCustomData(part as SymbolCustomData);
            }
            if (part is TextCustomData)
            {
                return WriteTextCustomData(part as TextCustomData);
            }
            if (part is TextResourceData)
            {
                return WriteTextResourceData(part as TextResourceData);
            }
            if (part is SignalWordData)
            {
                return WriteSignalWordPanel(part as SignalWordData);
            }
            if (part is ClpLabelTextData)
            {
                return WriteClpLabelTextData(part as ClpLabelTextData);
            }
            if (part is ClpProductIdentificationsData)
            {
                return WriteClpProductIdentifications(part as ClpProductIdentificationsData);
            }
            if (part is ContactData)
            {
                return WriteContactData(part as ContactData);
            }
            throw new ReaderDataException("unknown part type");
        }

        private static XElement WriteSecondaryLanguages(SafetyLabelData label)
        {
            // A null or empty list returns null, so the root gets no SecondaryLanguages element at
            // all.
            if (label.SecondaryLanguages == null || !label.SecondaryLanguages.Any())
            {
                return null;
            }
            return new XElement("SecondaryLanguages", label.SecondaryLanguages.Select(language => new XElement("Language", language.LanguageCode)));
        }

        private static XElement WriteSignalWordPanel(SignalWordData signalWordData)
        {
            // HazardSeverityLevel is stored as the standard and the level joined by a dot. For
            // example, a standard that formats as A with level 3 gives the text A.3.
            return new XElement("SignalWordData",
                                new XAttribute("id", signalWordData.Id),
                                String.IsNullOrEmpty(signalWordData.Role)
                                    ? null
                                    : new XAttribute("Role", signalWordData.Role),
                                new XElement("Views", from x in signalWordData.Views.Values select WriteView(x)),
                                new XElement("HazardSeverityLevel",
                                             string.Format("{0}.{1}",
                                                           signalWordData.HazardSeverityLevel.Standard,
                                                           signalWordData.HazardSeverityLevel.Level)));
        }

        private static XElement WriteSymbolResourceData(SymbolResourceData part)
        {
            // Resource-backed symbols store only the catalogue symbol's id under Resource. Unlike
            // text parts, they carry no Views and no Category.
            return new XElement("SymbolResourceData", 
                new XAttribute("id", part.Id),
                String.IsNullOrEmpty(part.Role) ? null : new XAttribute("Role", part.Role),
                new XElement("Resource", new XAttribute("id", part.SymbolInfo.Id)));
        }

        /// <summary>
        /// The category is written as its id, which the reader parses back.
        /// </summary>
        private static XElement WriteCategory(SafetySignCategory category)
        {
            // A null category returns null, so no Category element is added.
            return category == null ? null : new XElement("Category", category.Id);
        }

        private static XElement WriteSymbolCustomData(SymbolCustomData part)
        {
            // Custom symbols keep their FileName instead of a resource reference.
            return new XElement("SymbolCustomData",
                                new XAttribute("id", part.Id),
                                String.IsNullOrEmpty(part.Role) ? null : new XAttribute("Role", part.Role),
                                WriteCategory(part.Category),
                                new XElement("FileName", part.FileName));
        }

        private static XElement WriteTextCustomData(TextCustomData textCustomData)
        {
            // FormatMultiLineText is always written, as the XML text of the boolean value.
            return new XElement("TextCustomData",
                                new XAttribute("id", textCustomData.Id),
                                String.IsNullOrEmpty(textCustomData.Role)
                                    ? null
                                    : new XAttribute("Role", textCustomData.Role),
                                new XAttribute("FormatMultiLineText", textCustomData.FormatMultiLineText),
                                WriteCategory(textCustomData.Category),
                                new XElement("Views", from x in textCustomData.Views.Values select WriteView(x)),
                                WriteTranslatableText("TranslatableText", textCustomData.Text));
        }

        private static XElement WriteTextResourceData(TextResourceData textResourceData)
        {
            // The resource key goes into the id attribute of Resource, the same shape used for
            // resource symbols.
            return new XElement("TextResourceData",
                                new XAttribute("id", textResourceData.Id),
                                String.IsNullOrEmpty(textResourceData.Role)
                                    ? null
                                    : new XAttribute("Role", textResourceData.Role),
                                WriteCategory(textResourceData.Category),
                                new XElement("Views", from x in textResourceData.Views.Values select WriteView(x)),
                                new XElement("Resource", new XAttribute("id", textResourceData.ResourceKey)));
        }

        private static XElement WriteTranslatableText(string name, TranslatableText text)
        {
            // Each translation becomes a TranslatedText element, taking its language attribute
            // from the key and its content from the value. With no translations, the named element
            // is still written, empty. The text must not be null, because Translations is called
            // on it.
            return new XElement(name, text.Translations().Select(x =>
                                        new XElement("TranslatedText", x.Value, new XAttribute("language", x.Key))));
        }

        private static XElement WriteView(View view)
        {
            // A view records the id it refers to and one ViewClient element for each client in the
            // dictionary's Values.
            return
                new XElement("View",
                    new XAttribute("refid", view.RefId),
                    view.ViewClients.Values.Select(viewClient => WriteViewClient(viewClient)));
        }

        private static XElement WriteViewClient(ViewClient viewClient)
        {
            // DisplayLanguage is always written. TextSize and RecommendedTextSize are written only
            // when greater than zero, so a value of 0 or below leaves them out.
            return
                new XElement("ViewClient",
                             new XAttribute("id", viewClient.Id),
                             new XElement("DisplayLanguage", viewClient.DisplayLanguage),
                             viewClient.TextSize > 0 ? new XElement("TextSize", viewClient.TextSize) : null,
                             viewClient.RecommendedTextSize > 0
                                 ? new XElement("RecommendedTextSize", viewClient.RecommendedTextSize)
                                 : null);
        }

        private static XElement WriteViewDefinition(ViewDefinition viewDefinition)
        {
            // Description is left out when null or empty; the id is always written.
            return
                new XElement("ViewDefinition",
                             new XAttribute("id", viewDefinition.Id),
                             String.IsNullOrEmpty(viewDefinition.Description)
                                 ? null
                                 : new XElement("Description", viewDefinition.Description)
                    );
        }
    }
}
