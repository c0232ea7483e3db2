using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.Linq;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Contains repository helper methods.
    /// </summary>
    public static class RepositoryHelpers
    {
        #region Public Methods

        /// <summary>
        /// Creates an <see cref="XAttribute"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns>An <see cref="XAttribute"/> instance containing the input specified, or <see langword="null" /> when the input string is <see langword="null" /> or empty.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="attributeName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XAttribute CreateXAttribute(this string input, string attributeName)
        {
            // A null or empty input gives a null attribute, which XElement ignores when it is
            // added, so empty values are simply left out.
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException("attributeName is null or empty.", "attributeName");
            }

            if (!string.IsNullOrEmpty(input))
            {
                return new XAttribute(attributeName, input);
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified, or <see langword="null" /> when the input string is <see langword="null" /> or empty.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this string input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            if (!string.IsNullOrEmpty(input))
            {
                return new XElement(elementName, input);
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified, or <see langword="null" /> when the input is <see langword="false" />.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this bool input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            if (input)
            {
                // Only true is written, as "true". A reader sees false both for an absent element
                // and for an element that reads as false.
                return new XElement(elementName, input);
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified, or <see langword="null" /> when the input <see cref="DateTime" /> contains the default value.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this DateTime input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            // The default DateTime (MinValue) counts as "no value" and is not written, which
            // matches ReadValueAsDatetime returning the default for an absent element.
            if (input != default(DateTime))
            {
                // Using the invariant culture keeps the text parseable by ReadValueAsDatetime on
                // any machine culture.
                return new XElement(elementName, input.ToString(CultureInfo.InvariantCulture));
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified, or <see langword="null" /> when the input is 0.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this int input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            if (input != 0)
            {
                return new XElement(elementName, input);
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified, or <see langword="null" /> when the input is 0.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this double input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            // Only an exact 0 is dropped. NaN is not equal to 0, so it is written as "NaN".
            if (input != 0)
            {
                return new XElement(elementName, input.ToString(CultureInfo.InvariantCulture));
            }

            return null;
        }

        /// <summary>
        /// Creates an <see cref="XElement"/> instance containing the input specified.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <param name="elementName">The element name.</param>
        /// <returns>An <see cref="XElement"/> instance containing the input specified.</returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="elementName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static XElement CreateXElement(this Enum input, string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                throw new ArgumentException("elementName is null or empty.", "elementName");
            }

            // Unlike the other overloads, an enum is always written, including its zero value, and
            // the element holds the member name.
            return new XElement(elementName, input);
        }

        /// <summary>
        /// Determines whether the input string is <b>not</b> <see langword="null" /> or empty.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <returns><see langword="true" /> if the input is <b>not</b> <see langword="null" /> or empty; otherwise, <see langword="false" />.</returns>
        public static bool IsNotNullOrEmpty(this string input)
        {
            return !string.IsNullOrEmpty(input);
        }

        /// <summary>
        /// Reads an attribute value from the element as <see cref="string"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="attributeName">The attribute name.</param>
        /// <returns>The string value of the attribute.</returns>
        /// <remarks>If the attribute does not exist, <see langword="null" /> is returned.</remarks>
        /// <exception cref="ArgumentException">
        /// <paramref name="attributeName"/> is <see langword="null" /> or empty.
        /// </exception>
        public static string ReadAttributeAsString(this XElement element, string attributeName)
        {
            if (string.IsNullOrEmpty(attributeName))
            {
                throw new ArgumentException("attributeName is null or empty.", "attributeName");
            }

            // The name check runs before the null check, so an empty name throws even when element
            // is null.
            if (element == null)
            {
                return null;
            }

            XAttribute attribute = element.Attribute(attributeName);
            if (attribute != null)
            {
                return (string)attribute;
            }

            return null;
        }

        /// <summary>
        /// Reads the element as a <see cref="bool"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, <see langword="false" /> is returned.</remarks>
        public static bool ReadElementAsBoolean(this XElement element, string name)
        {
            if (element == null)
            {
                return ReadValueAsBoolean(null);
            }

            return ReadValueAsBoolean(element.Element(name));
        }

        /// <summary>
        /// Reads the element as a <see cref="DateTime"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, <see cref="DateTime.MinValue" /> is returned.</remarks>
        public static DateTime ReadElementAsDateTime(this XElement element, string name)
        {
            if (element == null)
            {
                return ReadValueAsDatetime(null);
            }

            return ReadValueAsDatetime(element.Element(name));
        }

        /// <summary>
        /// Reads the element as a <see cref="Enum"/> instance.
        /// </summary>
        /// <typeparam name="T">The type of the enum.</typeparam>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, <paramref name="defaultValue"/> is returned.</remarks>
        public static T ReadElementAsEnum<T>(this XElement element, string name, T defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            return ReadValueAsEnum<T>(element.Element(name), defaultValue);
        }

        /// <summary>
        /// Reads the element as a <see cref="int"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, 0 is returned.</remarks>
        public static int ReadElementAsInt32(this XElement element, string name)
        {
            if (element == null)
            {
                return ReadValueAsInt32(null);
            }

            return ReadValueAsInt32(element.Element(name));
        }

        /// <summary>
        /// Reads the element as a <see cref="string"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <returns>The value of the element.</returns>
        public static string ReadElementAsString(this XElement element, string name)
        {
            if (element == null)
            {
                return ReadValueAsString(null);
            }

            return ReadValueAsString(element.Element(name));
        }

        /// <summary>
        /// Reads an element value as a <see cref="bool"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The value of the element.</returns>
        public static bool ReadValueAsBoolean(this XElement element)
        {
            if (element == null)
            {
                return false;
            }

            // The explicit cast accepts xs:boolean text ("true", "false", "1", "0") and throws
            // FormatException for anything else.
            return (bool)element;
        }

        /// <summary>
        /// Reads the value of the <paramref name="collectionElement"/> as a <see cref="Collection{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the collection.</typeparam>
        /// <param name="collectionElement">The collection element.</param>
        /// <param name="itemElementName">Name of the item elements.</param>
        /// <param name="CreateCollectionFunction">The create collection function.</param>
        /// <param name="CreateObjectFunction">The create object function.</param>
        /// <returns>The result <see cref="Collection{T}"/> instance.</returns>
        public static Collection<T> ReadValueAsCollection<T>(this XElement collectionElement, string itemElementName, Func<Collection<T>> CreateCollectionFunction, Func<XElement, T> CreateObjectFunction) where T : class
        {
            // The factory always runs, so an absent collection element gives an empty collection
            // rather than null.
            Collection<T> result = CreateCollectionFunction.Invoke();
            if (collectionElement == null)
            {
                return result;
            }

            foreach (XElement templateElement in collectionElement.Elements(itemElementName))
            {
                T constructedObject = CreateObjectFunction.Invoke(templateElement);
                // A factory result of null skips that item, which lets the factory reject invalid
                // items without aborting the whole read.
                if (constructedObject != null)
                {
                    result.Add(constructedObject);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads an element value as a <see cref="DateTime"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, <see cref="DateTime.MinValue" /> is returned.</remarks>
        public static DateTime ReadValueAsDatetime(this XElement element)
        {
            // An absent element or an empty value gives DateTime.MinValue, the same value
            // CreateXElement leaves unwritten.
            if (element == null || string.IsNullOrEmpty(element.Value))
            {
                return default(DateTime);
            }

            try
            {
                // Unparseable text also gives MinValue, so a read failure and a missing value look
                // the same to callers.
                return DateTime.Parse(element.Value, CultureInfo.InvariantCulture);
            }
            catch 
            {
                // Make sure a DateTime is returned when the element cannot be parsed.
                return default(DateTime);
            }
        }

        /// <summary>
        /// Reads an element value as a <see cref="Enum"/> instance.
        /// </summary>
        /// <typeparam name="T">The type of the enum.</typeparam>
        /// <param name="element">The element.</param>
        /// <param name="defaultValue">The default.</param>
        /// <returns>The value of the element.</returns>
        public static T ReadValueAsEnum<T>(this XElement element, T defaultValue)
        {
            if (element == null)
            {
                return defaultValue;
            }

            // Unlike the other readers, an unknown or empty value throws ArgumentException here
            // instead of returning defaultValue. Matching is case-sensitive.
            return (T)Enum.Parse(typeof(T), element.Value);
        }

        /// <summary>
        /// Reads an element value as a <see cref="int"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The value of the element.</returns>
        /// <remarks>If the element does not exist, 0 is returned.</remarks>
        public static int ReadValueAsInt32(this XElement element)
        {
            if (element == null)
            {
                return 0;
            }

            // Non-numeric text throws FormatException; only an absent element gives 0.
            return (int)element;
        }

        /// <summary>
        /// Reads an element value as a <see cref="string"/> instance.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The value of the element.</returns>
        public static string ReadValueAsString(this XElement element)
        {
            if (element == null)
            {
                return null;
            }

            // The cast gives the concatenated text of all descendant text nodes, and an empty
            // element gives "".
            return (string)element;
        }

        #endregion
    }
}
