namespace Valrozo.Infrastructure
{
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// A <see cref="XamlDocumentConvertorBase{TConvertedValue}"/> implementation that may convert the <see cref="XamlDocumentConvertorBase{TConvertedValue}.ConvertedValue"/> to a flat text
    /// like representation of <see cref="XamlDocumentConvertorBase{TConvertedValue}.XamlDocument"/>
    /// </summary>
    public class XamlDocumentToFlatTextConvertor : XamlDocumentConvertorBase<string>
    {
        /// <summary>
        /// A <see cref="StringBuilder"/> used to build the content.
        /// </summary>
        private StringBuilder stringBuilder;

        /// <summary>
        /// Overridden. Executes initialization.
        /// </summary>
        protected override void Initialize ()
        {
            base.Initialize ();
            // A new builder per Initialize, so every conversion starts from empty output.
            stringBuilder = new StringBuilder();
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
            // The prefix is written without a line break, so the item's paragraph text follows on
            // the same line.
            var listInfo = StartedLists.Peek();

            // All bullet styles become "- ". Ordered styles write the index in their numbering
            // followed by ". ". For example, index 3 gives "3. " for Decimal and "C. " for
            // UpperLatin.
            switch (listInfo.ListType)
            {
                case XamlListType.Disc:
                    stringBuilder.Append("- ");
                    break;
                case XamlListType.Circle:
                    stringBuilder.Append("- ");
                    break;
                case XamlListType.Square:
                    stringBuilder.Append("- ");
                    break;
                case XamlListType.Box:
                    stringBuilder.Append("- ");
                    break;
                case XamlListType.LowerRoman:
                    stringBuilder.AppendFormat("{0}. ", IntegerRomanConvertor.IntegerToLowerRoman (listInfo.CurrentIndex));
                    break;
                case XamlListType.UpperRoman:
                    stringBuilder.AppendFormat("{0}. ", IntegerRomanConvertor.IntegerToUpperRoman (listInfo.CurrentIndex));
                    break;
                case XamlListType.LowerLatin:
                    stringBuilder.AppendFormat("{0}. ", IntegerAlphaConvertor.IntegerToLowerAlpha (listInfo.CurrentIndex));
                    break;
                case XamlListType.UpperLatin:
                    stringBuilder.AppendFormat("{0}. ", IntegerAlphaConvertor.IntegerToUpperAlpha (listInfo.CurrentIndex));
                    break;
                case XamlListType.Decimal:
                    stringBuilder.AppendFormat("{0}. ", listInfo.CurrentIndex);
                    break;
                default:
                    stringBuilder.Append("- ");
                    break;
            }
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
            // AppendLine ends every paragraph with Environment.NewLine, so any non-empty output
            // ends with a line break.
            var strippedContent = StripInsignificantWhiteSpace(content);
            stringBuilder.AppendLine(strippedContent);
        }

        /// <summary>
        /// Overridden. Executes teardown.
        /// </summary>
        protected override void Teardown ()
        {
            base.Teardown ();

            // Assign output
            ConvertedValue = stringBuilder.ToString();
        
            // Release resources
            stringBuilder = null;
        }
    }
}
