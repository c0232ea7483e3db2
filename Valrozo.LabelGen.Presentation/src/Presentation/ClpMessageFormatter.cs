using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Represents a formatter for the <see cref="ClpLabelTextData"/>.
    /// </summary>
    public class ClpMessageFormatter
    {
        #region Private constants
        /// <summary>
        /// Represents a static readonly string to hold the mockup text, used when no statements are available.
        /// </summary>
        private const string MockupText = "Lorem ipsum dolor sit amet." + "\r" + "\n" +
                                       "Volutpat gravida maecenas, eget eu sit, est aliquam purus." + "\r" + "\n" +
                                       "Dolor at parturient, aptent ut hac, rhoncus tempus mauris.";

        /// <summary>
        ///  Represents the Arial font family name constant.
        /// </summary>
        private const string DocumentFontFamilyName = "Arial";
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ClpMessageFormatter"/> class
        /// </summary>
        /// <param name="data">The ClpLabelTextData for which is used to format the label information.</param>
        /// <param name="textSize">The text size to use.</param>
        /// <param name="primairyLanguage">The primairy language to use for the label.</param>
        /// <param name="secundaryLanguages">The secundary languages to use for the label.</param>
        public ClpMessageFormatter(ClpLabelTextData data, Double textSize, Language primairyLanguage,
            IEnumerable<Language> secundaryLanguages)
        {
            // Null data, a non-positive size or a null primary language are rejected here, so
            // Format can use them without checks.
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
            // Secondary languages may be null or contain null entries;
            // PrimaryAndSecundaryLanguages skips both.
            this.secundaryLanguages = secundaryLanguages;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// Gets the primairy and secundary languages combined as a single enumeration.
        /// </summary>
        private IEnumerable<Language> PrimaryAndSecundaryLanguages
        {
            get
            {
                // The primary language is always yielded first, so the first paragraph is always
                // in the primary language.
                if (primairyLanguage != null)
                {
                    yield return primairyLanguage;
                }

                if (secundaryLanguages != null)
                {
                    foreach (Language secLanguage in secundaryLanguages)
                    {
                        // Null entries are skipped so that a sparse language list does not throw
                        // in Format.
                        if(secLanguage != null)
                        {
                            yield return secLanguage;
                        }
                    }
                }
            }
        }
        #endregion

        #region Public Metods
        /// <summary>
        /// Formats the information represented by the current instance in to a <see cref="FlowDocument"/>.
        /// </summary>
        /// <returns>The label data as a <see cref="FlowDocument"/>.</returns>
        public FlowDocument Format()
        {
            FlowDocument document = CreateFlowDocument();

            // One paragraph is produced per language, in the order primary, then secondaries as
            // listed.
            foreach (var currentLanguage in PrimaryAndSecundaryLanguages)
            {
                Paragraph paragraph = new Paragraph();
                
                if (data.SignalWord != null)
                {
                    // The indexer gives an empty text for a language without an entry, as GetText
                    // does for the statements. The signal word is added as "Text." in bold.
                    paragraph.Inlines.Add(new Bold(new Run(string.Format("{0}.", data.SignalWord.Text[currentLanguage.LanguageCode]))));
                }
                
                // The three statement blocks are always added in the order hazard, precautionary,
                // supplemental.
                bool addedHazard = AddTextAsRun(data.HazardStatements, Source.Controllers.ClpMessageFormatterResource.HazardStatement,
                    currentLanguage, paragraph, true);

                bool addedPrecaution = AddTextAsRun(data.PrecautionaryStatements, Source.Controllers.ClpMessageFormatterResource.PrecautionaryStatements,
                    currentLanguage, paragraph, true);

                bool addedSupplement = AddTextAsRun(data.SupplementalInformation, Source.Controllers.ClpMessageFormatterResource.SupplementalStatements,
                    currentLanguage, paragraph, true);
                
                // If none of the three blocks produced text, placeholder text is shown so the
                // label area is never empty in the preview.
                if(!addedHazard && !addedPrecaution && !addedSupplement)
                {
                    paragraph.Inlines.Add(new Run(string.Format(" {0}", MockupText)));
                }

                document.Blocks.Add(paragraph);
            }

            return document;
        }
        #endregion

        #region Private Metods
        /// <summary>
        /// Handles the addition of a <see cref="TranslatableText"/> to the label.
        /// </summary>
        /// <param name="translatableText">The <see cref="TranslatableText"/> to add.</param>
        /// <param name="missingText">The missing text string.</param>
        /// <param name="language">The language of the <see cref="TranslatableText"/>.</param>
        /// <param name="paragraph">The parent <see cref="Paragraph"/> to ad to.</param>
        /// <param name="addLeadingSpace">Indicates whether to separate the text from preceding inlines with a space.</param>
        private bool AddTextAsRun(TranslatableText translatableText, string missingText,
            Language language, Paragraph paragraph, bool addLeadingSpace = false)
        {
            // A null statement set is treated as absent rather than as missing text.
            if (translatableText == null)
            {
                return false;
            }

            // Get the text for the current language
            string text = translatableText.GetText(language.LanguageCode);

            // Update the text based on language and missing text
            bool isTextEmpty = string.IsNullOrWhiteSpace(text);
            // The check compares language codes rather than references, so an equal Language
            // instance still counts as primary.
            bool isCurrentLanguageSecundary = language.LanguageCode != primairyLanguage.LanguageCode;
            bool hasPrimairyText = !string.IsNullOrEmpty(translatableText.GetText(primairyLanguage.LanguageCode));

            // The missing-text marker is produced only when a secondary language lacks text that
            // the primary language has. A gap in the primary language, or in both languages, adds
            // nothing.
            if (isTextEmpty)
            {
                if (isCurrentLanguageSecundary)
                {
                    if (hasPrimairyText)
                    {
                        // The marker is upper-cased, for example "HAZARD STATEMENTS MISSING IN
                        // GERMAN", whatever the format string produces, so it stands out on the
                        // label.
                        text = string.Format(Source.Controllers.ClpMessageFormatterResource.MissingTextFormatString,
                            missingText, language.DisplayText).ToUpper();
                    }
                }
            }

            // If no text, then don't add a run
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            // Insert an empty run which will provide a leading space.
            if (addLeadingSpace && paragraph.Inlines.Count > 0)
            {
                // The separator goes in as its own run and only after an existing inline, so a
                // paragraph never starts with a space.
                paragraph.Inlines.Add(new Run(" "));
            }

            // Create the text run for the text in the currect language.
            paragraph.Inlines.Add(new Run(text));

            return true;
        }

        /// <summary>
        /// Creates an empty <see cref="FlowDocument"/> using the text size.
        /// </summary>
        /// <returns>An empty <see cref="FlowDocument"/>.</returns>
        private FlowDocument CreateFlowDocument()
        {
            // Zero page padding keeps the text flush with the edge of the host control.
            FlowDocument document = new FlowDocument()
            {
                PagePadding = new Thickness(0),
                FontFamily = new FontFamily(DocumentFontFamilyName),
                FontSize = textSize,
                TextAlignment = System.Windows.TextAlignment.Left
            };
            return document;
        }
        #endregion

        #region Private Fields
        /// <summary>
        /// Represents the <see cref="ClpLabelTextData"/> for which is used to format the label information.
        /// </summary>
        private ClpLabelTextData data;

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
