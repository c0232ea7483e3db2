using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Controllers;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Represents the ContactDataFormatter.
    /// </summary>
    public class ContactDataFormatter
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactDataFormatter"/> class
        /// </summary>
        /// <param name="data">The ContactData for which is used to format the label information.</param>
        /// <param name="textSize">The text size to use.</param>
        public ContactDataFormatter(ContactData data, Double textSize)
        {
            // Contact data has no languages; only the data and a positive size are required.
            if (data == null)
            {
                throw new ArgumentNullException("data", "data is null.");
            }
            if (textSize <= 0)
            {
                throw new ArgumentOutOfRangeException("textSize", "textSize must be possitive");
            }

            this.data = data;
            this.textSize = textSize;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the address font size according to the text size parameter.
        /// </summary>
        private double AddressFontSize
        {
            get { return textSize; }
        }

        /// <summary>
        /// Gets the name font size according to the text size parameter.
        /// </summary>
        private double NameFontSize
        {
            // For size 10 the name is 11 and the phone number is 10.
            get { return textSize * NameFontMultiplier; }
        }

        /// <summary>
        /// Gets the phone number font size according to the text size parameter.
        /// </summary>
        private double PhoneNumberFontSize
        {
            get { return textSize * PhoneNumberFontMultiplier; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Formats the information represented by the current instance in to a <see cref="FlowDocument"/>.
        /// </summary>
        /// <returns>The label data as a <see cref="FlowDocument"/>.</returns>
        public FlowDocument Format()
        {
            FlowDocument document = CreateFlowDocument(AddressFontSize);

            // Add Name
            var makeNameBold = true;
            var backupName = ContactDataFormatterResource.ContactNamePlaceHolder;
            // Each field falls back to its placeholder resource when it is null or empty, so the
            // block always shows a name, an address and a phone line.
            AddtextToDocument(document, data.Name, NameFontSize, 0, makeNameBold, backupName, 0);

            // Add Address
            var backupAddress = ContactDataFormatterResource.ContactAddressPlaceHolder;
            AddtextToDocument(document, data.Address, AddressFontSize, 0, false, backupAddress, 0);

            // Add PhoneNumber
            var backupPhone = ContactDataFormatterResource.ContactPhoneNumberPlaceHolder;
            // The margin follows the phone font size, for example 3 at size 10, to separate the
            // phone line from the address.
            var topMargin = PhoneNumberFontSize * 0.3;
            AddtextToDocument(document, data.PhoneNumber, PhoneNumberFontSize, 0, false, backupPhone, topMargin);

            return document;
        }
        #endregion

        #region Private Metods
        /// <summary>
        /// Adds the given text with the speciefied font size to the <see cref="FlowDocument"/>.
        /// </summary>
        /// <param name="document">The flow document to add the information to.</param>
        /// <param name="text">The text to add.</param>
        /// <param name="fontSize">The font size to use.</param>
        /// <param name="firstLineFontSize">The font size of the first line.</param>
        /// <param name="makeFirstLineBold">Initializes a value indicating wether to make the first line bold or not.</param>
        /// <param name="topMargin">Represents the top margin of the paragraphs.</param>
        private static void AddtextToDocument(FlowDocument document, string text, double fontSize,
            double firstLineFontSize = 0, bool makeFirstLineBold = false, string backupText = null, double topMargin = 0)
        {
#pragma warning disable 1591
            string tmpText;

            if (!string.IsNullOrEmpty(text))
            {
                tmpText = text;
            }
            else
            {
                tmpText = backupText;
            }

            if (!string.IsNullOrEmpty(tmpText))
            {
                if (firstLineFontSize <= 0)
                {
                    firstLineFontSize = fontSize;
                }

                // Address lines separated by CR or LF each become a paragraph, and blank lines are
                // dropped.
                string[] splittedList = tmpText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                for (int paragraphIndex = 0; paragraphIndex < splittedList.Length; paragraphIndex++)
                {
                    Paragraph paragraph = new Paragraph()
                    {
                        Margin = new Thickness(0, (paragraphIndex == 0) ? topMargin : 0, 0, 0),
                        FontSize = (paragraphIndex == 0) ? firstLineFontSize : fontSize
                    };

                    Run run = new Run(splittedList[paragraphIndex]);

                    if (makeFirstLineBold && paragraphIndex == 0)
                    {
                        paragraph.Inlines.Add(new Bold(run));
                    }
                    else
                    {
                        paragraph.Inlines.Add(run);
                    }

                    document.Blocks.Add(paragraph);
                }
            }
#pragma warning restore 1591
        }

        /// <summary>
        /// Creates an empty <see cref="FlowDocument"/> with the given font size.
        /// </summary>
        /// <param name="fontSize">The font size to use.</param>
        /// <returns>An empty <see cref="FlowDocument"/>.</returns>
        private static FlowDocument CreateFlowDocument(double fontSize)
        {
            FlowDocument document = new FlowDocument()
            {
                PagePadding = new Thickness(0),
                FontFamily = new FontFamily(DocumentFontFamilyName),
                FontSize = fontSize,
                TextAlignment = System.Windows.TextAlignment.Left
            };
            return document;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Represents the ContactData for which is used to format the label information.
        /// </summary>
        private ContactData data;

        /// <summary>
        ///  Represents the Arial font family name constant.
        /// </summary>
        private const string DocumentFontFamilyName = "Arial";

        /// <summary>
        /// Represents the name fontsize as a multiplier of the text size.
        /// </summary>
        private const double NameFontMultiplier = 1.1;

        /// <summary>
        /// Represents the phone number fontsize as a multiplier of the text size.
        /// </summary>
        private const double PhoneNumberFontMultiplier = 1.0;

        /// <summary>
        /// Represents the text size to use.
        /// </summary>
        private double textSize;

        #endregion
    }
}
