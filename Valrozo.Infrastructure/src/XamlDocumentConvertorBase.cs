using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;
namespace Valrozo.Infrastructure
{
    /// <summary>
    /// Base class for xaml convertors, this class is builds on top of <see cref="XDocument"/>.
    /// </summary>
    /// <typeparam name="T">Type of the converted value.</typeparam>
    public abstract class XamlDocumentConvertorBase<T> where T : class
    {
        #region Private Types

        /// <summary>
        /// Represents information about a list.
        /// </summary>
        protected class ListInfo
        {
            #region Constructors and Destructor

            /// <summary>
            /// Initializes a new instance of the <see cref="ListInfo" /> class.
            /// </summary>
            /// <param name="listType">Type of the list.</param>
            /// <param name="currentIndex">Index of the current.</param>
            public ListInfo(XamlListType listType, int currentIndex)
            {
                this.ListType = listType;
                // CurrentIndex starts one below the first item number; OnListItemStart increments
                // it before each item. For StartIndex 3, the first item gets index 3.
                this.CurrentIndex = currentIndex;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Gets or sets the index of the current.
            /// </summary>
            /// <value>The index of the current.</value>
            public int CurrentIndex
            {
                get;
                set;
            }

            /// <summary>
            /// Gets or sets the type of the list.
            /// </summary>
            /// <value>The type of the list.</value>
            public XamlListType ListType
            {
                get;
                private set;
            }

            #endregion
        }

        /// <summary>
        /// Represents a type of a xaml list.
        /// </summary>
        protected enum XamlListType
        {
            /// <summary>
            /// Unordered-list markers are not visible
            /// </summary>
            None,

            /// <summary>
            /// Unordered-list markers have the default shape of a solid round bullet
            /// </summary>
            Disc,

            /// <summary>
            /// Unordered-list markers have the shape of a hollow round bullet
            /// </summary>
            Circle,

            /// <summary>
            /// Unordered-list markers have the shape of a solid square
            /// </summary>
            Square,

            /// <summary>
            /// Unordered-list markers have the shape of a hollow square
            /// </summary>
            Box,

            /// <summary>
            /// Lowercase roman numerals (i, ii , iii, iv, v, etc.).
            /// </summary>
            LowerRoman,

            /// <summary>
            /// Uppercase roman numerals (I, II , III, IV, V, etc.).
            /// </summary>
            UpperRoman,

            /// <summary>
            /// Lowercase Latin letters (a, b, c, etc.).
            /// </summary>
            LowerLatin,

            /// <summary>
            /// Uppercase Latin letters (A, B, C, etc.).
            /// </summary>
            UpperLatin,

            /// <summary>
            /// Decimal numbers (1, 2, 3, etc.).
            /// </summary>
            Decimal
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets or sets the converted value.
        /// </summary>
        /// <value>The converted value.</value>
        protected T ConvertedValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the started lists.
        /// </summary>
        /// <value>The started lists.</value>
        protected Stack<ListInfo> StartedLists
        {
            get;
            set;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Converts the specified document xaml.
        /// </summary>
        /// <param name="documentXaml">The document xaml.</param>
        /// <returns>
        /// The converted value.
        /// </returns>
        public T Convert(string documentXaml)
        {
            if (string.IsNullOrEmpty(documentXaml))
            {
                return null;
            }

            this.Initialize();

            // The markup is wrapped in a single Content root so that several top-level elements
            // form one valid XML document. Markup that is still not well-formed makes Parse throw,
            // and in that case Teardown does not run.
            XDocument sourceDocument = XDocument.Parse(string.Format("<Content>{0}</Content>", documentXaml), LoadOptions.None);
            
            this.OnRootStart(sourceDocument.Root);
            this.ProcessChilds(sourceDocument.Root);
            this.OnRootEnd(sourceDocument.Root);

            // Subclasses set ConvertedValue in their Teardown override; the base Teardown only
            // clears StartedLists.
            this.Teardown();

            return this.ConvertedValue;
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Normalizes the the whitespace of the specified text, and removes any insignificant whitespace.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The normalized text.</returns>
        protected static string StripInsignificantWhiteSpace(string text)
        {
            // Only the trimmed text is scanned. Trim removes outer whitespace, so index 0 is never
            // whitespace.
            StringBuilder sb = new StringBuilder(text.Trim());

            // Scanning backwards lets characters be removed without shifting the positions still
            // to be checked.
            for (int i = sb.Length - 1; i >= 0; i--)
            {
                char character = sb[i];
                if (char.IsWhiteSpace(character))
                {
                    // Every whitespace character other than a plain space is removed, and a space
                    // is kept only when the character before it is not a space. For "a  \tb" the
                    // result is "a b".
                    if (i == 0 || character != ' ' || sb[i - 1] == ' ')
                    {
                        sb.Remove(i, 1);
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected virtual void Initialize()
        {
            this.StartedLists = new Stack<ListInfo>();
        }

        /// <summary>
        /// Determines whether the list type is an ordered list.
        /// </summary>
        /// <param name="listType">Type of the list.</param>
        /// <returns><see langword="true"/> if the list type is an ordered list; otherwise, <see langword="false"/>.</returns>
        protected bool IsOrderedList(XamlListType listType)
        {
            if (listType == XamlListType.LowerRoman || 
                listType == XamlListType.UpperRoman ||
                listType == XamlListType.LowerLatin ||
                listType == XamlListType.UpperLatin ||
                listType == XamlListType.Decimal)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called when a "List" element end is hit.
        /// </summary>
        /// <param name="listElement">The list element.</param>
        protected virtual void OnListEnd(XElement listElement)
        {
            // This must pair with the push in OnListStart; a subclass override that skips base
            // would leave outer lists reading the wrong index.
            this.StartedLists.Pop();
        }

        /// <summary>
        /// Called when a "ListItem" element end is hit.
        /// </summary>
        /// <param name="listItemElement">The list item element.</param>
        /// <param name="firstItemInParentContainer">if set to <see langword="true"/> if this is the first item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="lastItemInParentContainer">if set to <see langword="true"/> if this is the last item in the parent container; otherwise, <see langword="false"/>.</param>
        protected virtual void OnListItemEnd(XElement listItemElement, bool firstItemInParentContainer, bool lastItemInParentContainer)
        {
        }

        /// <summary>
        /// Called when a "ListItem" element start is hit.
        /// </summary>
        /// <param name="listItemElement">The list item element.</param>
        /// <param name="firstItemInParentContainer">if set to <see langword="true"/> if this is the first item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="lastItemInParentContainer">if set to <see langword="true"/> if this is the last item in the parent container; otherwise, <see langword="false"/>.</param>
        protected virtual void OnListItemStart(XElement listItemElement, bool firstItemInParentContainer, bool lastItemInParentContainer)
        {
            // Set the index of the list one level down
            ListInfo currentIndexList = this.StartedLists.Peek();
            // Peek throws when no list is open, so a ListItem outside any List makes the
            // conversion fail.
            currentIndexList.CurrentIndex = currentIndexList.CurrentIndex + 1;
        }

        /// <summary>
        /// Called when a "List" element start is hit.
        /// </summary>
        /// <param name="listElement">The list element.</param>
        protected virtual void OnListStart(XElement listElement)
        {
            string listTypeString = (string)listElement.Attribute("MarkerStyle");

            XamlListType listType;
            if (!string.IsNullOrEmpty(listTypeString))
            {
                // Marker names must match the XamlListType members exactly; an unknown style
                // throws ArgumentException.
                listType = (XamlListType)Enum.Parse(typeof(XamlListType), listTypeString);
            }
            else
            {
                listType = XamlListType.None;
            }

            int startIndex = 0;
            string startIndexString = (string)listElement.Attribute("StartIndex");
            int startIndexValue;
            // A missing or non-numeric StartIndex gives index 0, so numbering starts at 1.
            if (!string.IsNullOrEmpty(startIndexString) && int.TryParse(startIndexString, out startIndexValue))
            {
                startIndex = startIndexValue - 1; // Convert count to index (-1)
            }

            this.StartedLists.Push(new ListInfo(listType, startIndex));
        }

        /// <summary>
        /// Called when a "Paragraph" content is hit.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="firstItemInParentContainer">if set to <see langword="true"/> if this is the first item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="lastItemInParentContainer">if set to <see langword="true"/> if this is the last item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="nextIsParagraph">if set to <see langword="true"/> if the next item is a paragraph; otherwise, <see langword="false"/>.</param>
        protected virtual void OnParagraphContent(string content, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
        }

        /// <summary>
        /// Called when a "Paragraph" end is hit.
        /// </summary>
        /// <param name="paragraphElement">The paragraph element.</param>
        /// <param name="firstItemInParentContainer">if set to <see langword="true" /> if this is the first item in the parent container; otherwise, <see langword="false" />.</param>
        /// <param name="lastItemInParentContainer">if set to <see langword="true" /> if this is the last item in the parent container; otherwise, <see langword="false" />.</param>
        /// <param name="nextIsParagraph">if set to <see langword="true" /> if the next item is a paragraph; otherwise, <see langword="false" />.</param>
        protected virtual void OnParagraphEnd(XElement paragraphElement, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
        }

        /// <summary>
        /// Called when a "Paragraph" start is hit.
        /// </summary>
        /// <param name="paragraphElement">The paragraph element.</param>
        /// <param name="firstItemInParentContainer">if set to <see langword="true"/> if this is the first item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="lastItemInParentContainer">if set to <see langword="true"/> if this is the last item in the parent container; otherwise, <see langword="false"/>.</param>
        /// <param name="nextIsParagraph">if set to <see langword="true"/> if the next item is a paragraph; otherwise, <see langword="false"/>.</param>
        protected virtual void OnParagraphStart(XElement paragraphElement, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
        }

        /// <summary>
        /// Called when the root element ends.
        /// </summary>
        /// <param name="rootElement">The root element.</param>
        protected virtual void OnRootEnd(XElement rootElement)
        {
        }

        /// <summary>
        /// Called when the root element starts.
        /// </summary>
        /// <param name="rootElement">The root element.</param>
        protected virtual void OnRootStart(XElement rootElement)
        {
        }

        /// <summary>
        /// Tears the convertor down.
        /// </summary>
        protected virtual void Teardown()
        {
            this.StartedLists = null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Processes the childs.
        /// </summary>
        /// <param name="element">The element.</param>
        private void ProcessChilds(XElement element)
        {
            // First and last are compared by reference among element children only, so text nodes
            // do not affect the first and last flags.
            XElement firstElement = element.Elements().FirstOrDefault();
            XElement lastElement = element.Elements().LastOrDefault();

            foreach (XElement childElement in element.Elements())
            {
                if (childElement.Name == "Paragraph")
                {
                    // The next element is only looked at for a non-last child, so First() always
                    // has an element to return.
                    XElement nextElement = childElement != lastElement ? childElement.ElementsAfterSelf().First() : null;
                    bool isNextParagraph = nextElement != null && nextElement.Name == "Paragraph";

                    this.OnParagraphStart(childElement, childElement == firstElement, childElement == lastElement, isNextParagraph);
                    // The string cast flattens all nested inline text of the paragraph and drops
                    // its formatting elements.
                    this.OnParagraphContent((string)childElement, childElement == firstElement, childElement == lastElement, isNextParagraph);
                    this.OnParagraphEnd(childElement, childElement == firstElement, childElement == lastElement, isNextParagraph);
                }
                else if (childElement.Name == "List")
                {
                    this.OnListStart(childElement);
                    // Lists recurse, so nested lists push onto StartedLists and each keeps its own
                    // counter.
                    this.ProcessChilds(childElement);
                    this.OnListEnd(childElement);
                }
                else if (childElement.Name == "ListItem")
                {
                    this.OnListItemStart(childElement, childElement == firstElement, childElement == lastElement);
                    this.ProcessChilds(childElement);
                    // Elements with any other name are skipped together with everything inside
                    // them.
                    this.OnListItemEnd(childElement, childElement == firstElement, childElement == lastElement);
                }
            }
        }

        #endregion
    }
}
