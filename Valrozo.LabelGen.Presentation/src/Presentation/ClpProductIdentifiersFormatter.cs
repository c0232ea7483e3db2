using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Controllers;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Represents the ClpProductIdentifiersFormatter.
    /// </summary>
    public class ClpProductIdentifiersFormatter
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpProductIdentifiersFormatter"/> class
        /// </summary>
        /// <param name="data">The ClpProductIndentifierData for which is used to format the label information.</param>
        /// <param name="textSize">The text size to use.</param>
        /// <param name="primairyLanguage">The primairy language to use for the label.</param>
        /// <param name="secundaryLanguages">The secundary languages to use for the label.</param>
        public ClpProductIdentifiersFormatter(ClpProductIdentificationsData data, Double textSize,
            Language primairyLanguage, IEnumerable<Language> secundaryLanguages)
        {
            // Same preconditions as ClpMessageFormatter. Note that a null secondary list is not
            // rejected here, yet the mixture and substance paths loop over it directly.
            if (data == null)
            {
                throw new ArgumentNullException("data", "data is null.");
            }
            if (textSize <= 0)
            {
                throw new ArgumentOutOfRangeException("textSize", "textSize must be possitive");
            }
            if (primairyLanguage == null)
            {
                throw new ArgumentNullException("primairyLanguage", "primairyLanguage is null.");
            }

            this.data = data;
            this.textSize = textSize;
            this.primairyLanguage = primairyLanguage;
            this.secundaryLanguages = secundaryLanguages;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the default font size according to the text size parameter.
        /// </summary>
        private double DefaultFontSize
        {
            get { return textSize; }
        }

        /// <summary>
        /// Gets the header font size according to the text size parameter.
        /// </summary>
        private double HeaderFontSize
        {
            // Examples for textSize 10: header is 14, sub header is 12, numbers are 7.
            get { return textSize * HeaderFontMultiplier; }
        }

        /// <summary>
        /// Gets the number font size according to the text size parameter.
        /// </summary>
        private double NumberFontSize
        {
            get { return textSize * NumberFontMultiplier; }
        }

        /// <summary>
        /// Gets the primairy and secundary languages combined as a single enumeration.
        /// </summary>
        private IEnumerable<Language> PrimaryAndSecundaryLanguages
        {
            get
            {
                if (primairyLanguage != null)
                {
                    yield return primairyLanguage;
                }

                if (secundaryLanguages != null)
                {
                    foreach (Language secLanguage in secundaryLanguages)
                    {
                        if(secLanguage != null)
                        {
                            yield return secLanguage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the sub header font size according to the text size parameter.
        /// </summary>
        private double SubHeaderFontSize
        {
            get { return textSize * SubHeaderFontMultiplier; }
        }
        #endregion

        #region Public Metods
        /// <summary>
        /// Formats the information represented by the current instance in to a <see cref="FlowDocument"/>.
        /// </summary>
        /// <returns>The label data as a <see cref="FlowDocument"/>.</returns>
#pragma warning disable 1591
        public FlowDocument Format()
#pragma warning restore 1591
        {
            FlowDocument document = CreateFlowDocument(DefaultFontSize);

            // Mixtures list every substance. A substance shows only the first entry of Substances.
            if (data.IsMixture)
            {
                CreateMixtureProductIndentifier(document);
            }
            else
            {
                CreateSubstanceProductIdentifier(document);
            }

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

                // Splitting on CR and LF with empty entries removed turns "a\r\nb" into two
                // paragraphs, so blank lines are dropped.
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

        /// <summary>
        /// Creates a mixture product indentifier string from the substance identification data list.
        /// </summary>
        /// <param name="document">The flow document to add the information to.</param>
        private void CreateMixtureProductIndentifier(FlowDocument document)
        {
            double fontSize = HeaderFontSize;
            bool makeFirstLineBold = true;
            // The placeholder resource uses '#' as its line break; each segment becomes its own
            // paragraph.
            string backupText = Source.Controllers.ClpProductIdentifiersFormatterResource.ProductPlaceHolder.Replace('#', '\n');
            AddtextToDocument(document, data.MixtureName.GetText(primairyLanguage.LanguageCode),
                DefaultFontSize, fontSize, makeFirstLineBold, backupText, 0);

            // Secondary names get no placeholder. A name missing in a language is skipped
            // silently.
            foreach (var language in secundaryLanguages)
            {
                double firstLineFontSize = SubHeaderFontSize;
                bool makeFirstLineBoldNext = true;
                // document.FontSize is DefaultFontSize, so for a size of 10 the margin is 5.
                double topMargin = document.FontSize * 0.5;
                AddtextToDocument(document, data.MixtureName.GetText(language.LanguageCode),
                    DefaultFontSize, firstLineFontSize, makeFirstLineBoldNext, null, topMargin);
            }

            foreach (ClpSubstanceIdentificationData substance in data.Substances)
            {
                StringBuilder stringBuild = new StringBuilder();

                // Each pass re-enumerates the languages twice; the result is the same because the
                // list is read in order each time.
                for (int index = 0; index < PrimaryAndSecundaryLanguages.ToArray().Length; index++)
                {
                    string localizedString = substance.Name.GetText(PrimaryAndSecundaryLanguages.ToArray()[index].LanguageCode);
                    if(!string.IsNullOrEmpty(localizedString))
                    {
                        // The names are joined as "primary | second | third", and empty
                        // translations are left out.
                        var format = stringBuild.Length > 0 ? " | {0}" : "{0}";
                        stringBuild.AppendFormat(format, localizedString);
                    }
                }
                string localizedStrings = stringBuild.ToString();

                // Ensure no more than one whitespace in a row
                localizedStrings = System.Text.RegularExpressions.Regex.Replace(localizedStrings, @"\r|\n", " ");
                localizedStrings = System.Text.RegularExpressions.Regex.Replace(localizedStrings, @" {2,}", " ");
                localizedStrings = localizedStrings.Trim();

                double firstLineFontSize = DefaultFontSize;
                bool makeFirstLineBoldNext = false;
                // For size 10 the name sits 7 below the previous block and the number 3 below the
                // name.
                double topMargin = document.FontSize * MixtextChildTextMarginMultiplier;
                AddtextToDocument(document, localizedStrings, NumberFontSize,
                    firstLineFontSize, makeFirstLineBoldNext, null, topMargin);

                // Add the number below the name of the substance with a smaller margin
                double numberTopMargin = document.FontSize * MixtextNumberMarginMultiplier;
                AddtextToDocument(document, substance.Number, NumberFontSize, 0, false, null, numberTopMargin);
            }
        }

        /// <summary>
        /// Creates a substance product indentifier string from first substance identification data in the existing list.
        /// </summary>
        /// <param name="document">The flow document to add the information to.</param>
        private void CreateSubstanceProductIdentifier(FlowDocument document)
        {
            // Only the first substance is used; an empty list shows the placeholder name and no
            // number.
            ClpSubstanceIdentificationData substanceProductIdentificationsData = data.Substances
                .FirstOrDefault();

            // Secondary names and the number are skipped when there is no substance, but the
            // primary line still falls back to the placeholder.
            string dataName = substanceProductIdentificationsData == null ? null : substanceProductIdentificationsData.Name.GetText(primairyLanguage.LanguageCode);
            double fontSize = HeaderFontSize;
            bool makeFirstLineBold = true;
            string backupText = Source.Controllers.ClpProductIdentifiersFormatterResource.ProductPlaceHolder.Replace('#', '\n');
            AddtextToDocument(document, dataName, DefaultFontSize, fontSize, makeFirstLineBold, backupText, 0);

            if (substanceProductIdentificationsData != null)
            {
                foreach (var language in secundaryLanguages)
                {
                    double firstLineFontSize = SubHeaderFontSize;
                    bool makeFirstLineBoldNext = true;
                    double topMargin = document.FontSize * 0.5;
                    AddtextToDocument(document, substanceProductIdentificationsData.Name.GetText(language.LanguageCode),
                        DefaultFontSize, firstLineFontSize, makeFirstLineBoldNext, null, topMargin);
                }
            }

            // Add the number below the name of the substance with a bit bigger margin
            double numberTopMargin = document.FontSize * 0.3;
            string number = substanceProductIdentificationsData == null ? null : substanceProductIdentificationsData.Number;
            AddtextToDocument(document, number, NumberFontSize, 0, false, null, numberTopMargin);
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Represents the ClpProductIndentifierData for which is used to format the label information.
        /// </summary>
        private ClpProductIdentificationsData data;

        /// <summary>
        ///  Represents the Arial font family name constant.
        /// </summary>
        private const string DocumentFontFamilyName = "Arial";

        /// <summary>
        /// Represents the header fontsize as a multiplier of the default size.
        /// </summary>
        private const double HeaderFontMultiplier = 1.4;

        /// <summary>
        /// Represents the mixture text margin top as a multiplier of the default fontsize.
        /// </summary>
        private const double MixtextChildTextMarginMultiplier = 0.7;

        /// <summary>
        /// Represents the mixture number margin top as a multiplier of the default fontsize.
        /// </summary>
        private const float MixtextNumberMarginMultiplier = 0.3f;

        /// <summary>
        /// Represents the number fontsize as a multiplier of the default size.
        /// </summary>
        private const double NumberFontMultiplier = 0.7;

        /// <summary>
        /// Represents the sub header fontsize as a multiplier of the default size.
        /// </summary>
        private const double SubHeaderFontMultiplier = 1.2;

        /// <summary>
        /// Represents the text size to use.
        /// </summary>
        private double textSize;

        /// <summary>
        /// Represents the primairy language to use for the label.
        /// </summary>
        private Language primairyLanguage;

        /// <summary>
        /// Represents the secundary languages to use for the label.
        /// </summary>
        private IEnumerable<Language> secundaryLanguages;
        #endregion
    }
}
