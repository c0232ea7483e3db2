namespace Valrozo.Infrastructure
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// A <see cref="XamlDocumentConvertorBase{TConvertedValue}"/> implementation that may convert the <see cref="XamlDocumentConvertorBase{TConvertedValue}.ConvertedValue"/> to the root <see cref="XElement"/> of an XHTML documents.
    /// </summary>
    /// <remarks>Formatting of the XHTML content may go lost and special characters may not be escaped.</remarks>
    public class XamlDocumentToXhtmlConvertor : XamlDocumentConvertorBase<XElement>
    {
        /// <summary>
        /// A collection of the stacked block element containers.
        /// </summary>
        private Stack<XElement> blockElementContainers;

        /// <summary>
        /// The current <see cref="XElement"/> paragraph.
        /// </summary>
        private XElement currentParagraph;

        /// <summary>
        /// The current <see cref="XElement"/> root.
        /// </summary>
        private XElement root;

        /// <summary>
        /// Overridden. Executes initialization.
        /// </summary>
        protected override void Initialize ()
        {
            base.Initialize ();
            // The stack starts empty. OnRootStart pushes the root div, so every later Peek depends
            // on the root having been started first.
            blockElementContainers = new Stack<XElement> ();
        }

        /// <summary>
        /// Overridden. Executes actions when the end of a list is reached.
        /// </summary>
        /// <param name="listElement">The <see cref="XElement"/> that holds the list values.</param>
        protected override void OnListEnd (XElement listElement)
        {
            base.OnListEnd (listElement);
            // Pops the ol or ul pushed by OnListStart, so content after a nested list goes back
            // into the enclosing container.
            blockElementContainers.Pop ();
        }

        /// <summary>
        /// Overridden. Executes actions when the end of a list item is reached.
        /// </summary>
        /// <param name="listItemElement">The <see cref="XElement"/> holding the list item content.</param>
        /// <param name="firstItemInParentContainer">Indicates whether the element comes first among the other children of a block object container for which it is a parent.</param>
        /// <param name="lastItemInParentContainer">Indicates whether the element comes last among the other children of a block object container for which it is a parent.</param>
        protected override void OnListItemEnd (XElement listItemElement, bool firstItemInParentContainer, bool lastItemInParentContainer)
        {
            base.OnListItemEnd (listItemElement, firstItemInParentContainer, lastItemInParentContainer);
            // Pops the li pushed by OnListItemStart. Starts and ends must pair, or later
            // paragraphs land in the wrong container.
            blockElementContainers.Pop ();
        }

        /// <summary>
        /// Overridden. Executes actions when the start of a list item is reached.
        /// </summary>
        /// <param name="listItemElement">The <see cref="XElement"/> holding the list item content.</param>
        /// <param name="firstItemInParentContainer">Indicates whether the element comes first among the other children of a block object container for which it is a parent.</param>
        /// <param name="lastItemInParentContainer">Indicates whether the element comes last among the other children of a block object container for which it is a parent.</param>
        protected override void OnListItemStart (XElement listItemElement, bool firstItemInParentContainer, bool lastItemInParentContainer)
        {
            base.OnListItemStart (listItemElement, firstItemInParentContainer, lastItemInParentContainer);
            // Read after the base call, so the value attribute takes whatever CurrentIndex the
            // base class holds for this item.
            var listInfo = StartedLists.Peek ();
            var listItem = new XElement ("li");
            if (IsOrderedList (listInfo.ListType))
            {
                // Only ordered lists get an explicit value attribute. Bullet items rely on the
                // type attribute of their list.
                listItem.Add (new XAttribute ("value", listInfo.CurrentIndex));
            }
            // The item is attached to the current container before it is pushed, so paragraphs
            // inside it nest under this li.
            blockElementContainers.Peek ().Add (listItem);
            blockElementContainers.Push (listItem);
        }

        /// <summary>
        /// Overridden. Executes actions when algomerating the start of a new list.
        /// </summary>
        /// <param name="listElement">The <see cref="XElement"/> to be filled in with values.</param>
        protected override void OnListStart (XElement listElement)
        {
            base.OnListStart (listElement);
            var listInfo = StartedLists.Peek ();
            XElement list;
            if (IsOrderedList (listInfo.ListType))
            {
                list = new XElement ("ol");
            }
            else
            {
                list = new XElement ("ul");
            }
            // Box has no separate HTML bullet and is written as square. Any type not listed here
            // gets disc, whichever of ol or ul was chosen above.
            switch (listInfo.ListType)
            {
                case XamlListType.Disc:
                    list.Add (new XAttribute ("type", "disc"));
                    break;
                case XamlListType.Circle:
                    list.Add (new XAttribute ("type", "circle"));
                    break;
                case XamlListType.Square:
                    list.Add (new XAttribute ("type", "square"));
                    break;
                case XamlListType.Box:
                    list.Add (new XAttribute ("type", "square"));
                    break;
                case XamlListType.LowerRoman:
                    list.Add (new XAttribute ("type", "i"));
                    break;
                case XamlListType.UpperRoman:
                    list.Add (new XAttribute ("type", "I"));
                    break;
                case XamlListType.LowerLatin:
                    list.Add (new XAttribute ("type", "a"));
                    break;
                case XamlListType.UpperLatin:
                    list.Add (new XAttribute ("type", "A"));
                    break;
                case XamlListType.Decimal:
                    list.Add (new XAttribute ("type", "1"));
                    break;
                default:
                    list.Add (new XAttribute ("type", "disc"));
                    break;
            }

            // The list is attached before it is pushed, so it appears in its parent even when it
            // ends up with no items.
            blockElementContainers.Peek ().Add (list);
            blockElementContainers.Push (list);
        }

        /// <summary>
        /// Overridden. Executes actions when paragraph content is available.
        /// </summary>
        /// <param name="content">The available paragraph content.</param>
        /// <param name="firstItemInParentContainer">Indicates whether the element comes first among the other children of a block object container for which it is a parent.</param>
        /// <param name="lastItemInParentContainer">Indicates whether the element comes last among the other children of a block object container for which it is a parent.</param>
        /// <param name="nextIsParagraph">Indicates that the next <see cref="XamlDocumentElementType"/> is paragraph type.</param>
        protected override void OnParagraphContent (string content, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
            base.OnParagraphContent (content, firstItemInParentContainer, lastItemInParentContainer, nextIsParagraph);
            // Setting Value replaces any earlier text of the element, so if content arrives more
            // than once for one paragraph, only the last piece is kept.
            currentParagraph.Value = content;
        }

        /// <summary>
        /// Overridden. Executes actions when the end of a paragraph is reached.
        /// </summary>
        /// <param name="paragraphElement">The <see cref="XElement"/> to be filled in with content.</param>
        /// <param name="firstItemInParentContainer">Indicates whether the element comes first among the other children of a block object container for which it is a parent.</param>
        /// <param name="lastItemInParentContainer">Indicates whether the element comes last among the other children of a block object container for which it is a parent.</param>
        /// <param name="nextIsParagraph">Indicates that the next <see cref="XamlDocumentElementType"/> is paragraph type.</param>
        protected override void OnParagraphEnd (XElement paragraphElement, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
            base.OnParagraphEnd (paragraphElement, firstItemInParentContainer, lastItemInParentContainer, nextIsParagraph);
            // Cleared so that content arriving outside a started paragraph is not written into the
            // previous one.
            currentParagraph = null;
        }

        /// <summary>
        /// Overridden. Executes actions when a paragraph is started.
        /// </summary>
        /// <param name="paragraphElement">The <see cref="XElement"/> to be filled in with content.</param>
        /// <param name="firstItemInParentContainer">Indicates whether the element comes first among the other children of a block object container for which it is a parent.</param>
        /// <param name="lastItemInParentContainer">Indicates whether the element comes last among the other children of a block object container for which it is a parent.</param>
        /// <param name="nextIsParagraph">Indicates that the next <see cref="XamlDocumentElementType"/> is paragraph type.</param>
        protected override void OnParagraphStart (XElement paragraphElement, bool firstItemInParentContainer, bool lastItemInParentContainer, bool nextIsParagraph)
        {
            base.OnParagraphStart (paragraphElement, firstItemInParentContainer, lastItemInParentContainer, nextIsParagraph);
            currentParagraph = new XElement ("p");
            // The paragraph goes into whichever container is on top: the root div, an open li, or
            // an open list.
            blockElementContainers.Peek ().Add (currentParagraph);
        }

        /// <summary>
        /// Overridden. Executes actions when the start of a new paragraph is reached.
        /// </summary>
        /// <param name="rootElement">The <see cref="XElement"/> to be filled in with paragraph values.</param>
        protected override void OnRootStart (XElement rootElement)
        {
            base.OnRootStart (rootElement);
            var div = new XElement ("div");
            // The div is also kept in root, so Teardown can return the whole tree after the stack
            // has been popped.
            root = div;
            blockElementContainers.Push (div);
        }

        /// <summary>
        /// Overridden. Executes teardown.
        /// </summary>
        protected override void Teardown ()
        {
            // ConvertedValue must be taken from root before the fields are cleared; in the other
            // order the result would be null.
            base.Teardown ();
            // Assign output
            ConvertedValue = root;

            // Release resources
            blockElementContainers = null;
            currentParagraph = null;
            root = null;
        }
    }
}
