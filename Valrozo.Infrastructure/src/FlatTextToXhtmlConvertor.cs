using System.Xml.Linq;
using System.Linq;

namespace Valrozo.Infrastructure
{
    /// <summary>
    /// The FlatTextToXhtmlConvertor class convert flat text to xhmlt element
    /// for visualization in DocumentViewer.
    /// </summary>
    public static class FlatTextToXhtmlConvertor
    {
        /// <summary>
        /// Convert flat text value to XML element.
        /// </summary>
        /// <param name="value">The flat text.</param>
        /// <returns>The XML element.</returns>
        public static XElement Convert(string value)
        {
            // Null or empty text yields null rather than an empty div, so callers must check the
            // result.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            XName xName = "div";
            // Splitting on "\n" only keeps any "\r" at line ends, and None keeps blank lines as
            // empty paragraphs, e.g. "a\n\nb" gives three p elements.
            string[] values = value.Split(new string[] { "\n" },
                System.StringSplitOptions.None);

            XElement xElement = new XElement(xName, values.Select(
                line => new XElement("p", line)));

            return xElement;
        }
    }
}
