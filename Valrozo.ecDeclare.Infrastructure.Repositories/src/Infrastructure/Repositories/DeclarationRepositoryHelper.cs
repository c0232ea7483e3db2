/*
 * Converts TranslatableText values to and from XML. CreateXElement writes an Invariant child for
 * the original text and one Translation child per culture that has text. The read methods rebuild
 * a TranslatableText from that same shape and never return null.
 */
namespace Valrozo.ecDeclare.Infrastructure.Repositories
{
    using System;
    using System.Linq;

    using System.Xml.Linq;

    using Model;

    using Valrozo.Infrastructure;

    public static class DeclarationRepositoryHelper
    {
        public static XElement CreateXElement(this TranslatableText input, string elementName)
        {
            // A null text yields no element, and XElement ignores null content, so an enclosing
            // element simply leaves it out.
            if (input == null) return null;
            if (string.IsNullOrEmpty(elementName))
                throw new ArgumentException("elementName is null or empty.", "elementName");

            return new XElement(
                elementName,
                input.OriginalText.CreateXElement("Invariant"),
                input.Translations().Select(translation =>
                                            string.IsNullOrEmpty(translation.Value) ? null : new XElement("Translation", new XAttribute("Culture", translation.Key), translation.Value)));
        }

        /// <summary>
        ///   Read an element by name
        /// </summary>
        public static TranslatableText ReadElementAsTranslatableText(this XElement element, string name)
        {
            // A missing parent or child element produces an empty TranslatableText rather than
            // null.
            if (element == null) return ReadValueAsTranslatableText(null);
            return ReadValueAsTranslatableText(element.Element(name));
        }

        public static TranslatableText ReadValueAsTranslatableText(this XElement element)
        {
            var result = new TranslatableText();
            if (element != null)
            {
                // get all translations defined as text
                foreach (var t in element.Elements("Translation"))
                {
                    var culture = RepositoryHelpers.ReadAttributeAsString(t, "Culture");
                    var text = RepositoryHelpers.ReadValueAsString(t);
                    // Entries lacking either a Culture attribute or text are skipped.
                    if (!string.IsNullOrEmpty(culture) && !string.IsNullOrEmpty(text))
                        result.SetText(text, culture);
                }


                // if Invariant tag is present read it from there
                if (element.Element("Invariant") != null)
                    result.OriginalText = element.ReadElementAsString("Invariant");
                else // try to get invariant text from some translation
                {
                    // This fallback runs only when no Invariant element exists: en-GB first, then
                    // en. For example, with only en="Toys", OriginalText becomes "Toys".
                    result.OriginalText = result.GetText("en-GB");
                    if (string.IsNullOrEmpty(result.OriginalText))
                        result.OriginalText = result["en"];
                }
            }
            return result;
        }
    }
}
