/*
 * Wraps one label part with its owning label and an optional view client, and exposes values ready
 * for binding: brushes, plain text, formatted inlines or flow documents, an image and a text size.
 * Each getter checks the runtime type of RealPart and returns a value only for the part types it
 * handles, otherwise null, an empty string or 0. Display language and text size come from the view
 * client when one is given, otherwise from fixed defaults. Nothing is cached, because the
 * constructor's subscriptions raise a change for every property whenever the label or the part
 * changes, and each getter then rebuilds its value.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Valrozo.LabelGen.Infrastructure;
    using Valrozo.LabelGen.Model;
    using Valrozo.LabelGen.Presentation.Source.Controllers;

    public class LabelPartDataFacade : NotifyChangedBase
    {
        /// <summary>
        /// Point size used when neither the view client nor RecommendedTextSize gives a nonzero
        /// size; RecommendedTextSize also returns it for TextData parts without a client size.
        /// </summary>
        public const double DefaultWordMessageTextSize = 12;

        /// <summary>
        /// Placeholder for text parts whose text is empty; it holds three CRLF-separated lines, so
        /// with multi-line formatting on it shows the bold first line, the enlarged second line and
        /// a normal third line.
        /// </summary>
        private const string MockupText = "Lorem ipsum dolor sit amet.\r\nVolutpat gravida maecenas, eget eu sit, est aliquam purus.\r\nDolor at parturient, aptent ut hac, rhoncus tempus mauris.";

        /// <summary>
        /// The label and part are required, but viewClient may be null; then the display language
        /// passed to GetText is null and the sizes fall back to their defaults.
        /// </summary>
        public LabelPartDataFacade(SafetyLabelData label, ILabelPartData realPart, ViewClient viewClient = null)
        {
            if (label == null)
            {
                throw new ArgumentNullException("label", "label is null.");
            }
            if (realPart == null)
            {
                throw new ArgumentNullException("realPart", "realPart is null.");
            }
            Label = label;
            // Any change on the label or the part re-raises every property so bound views refresh.
            Label.PropertyChanged += (s, e) => NotifyObjectChanged();
            ViewClient = viewClient;
            RealPart = realPart;
            RealPart.PropertyChanged += (s, e) => NotifyObjectChanged();
        }

        public SolidColorBrush BackgroundColor
        {
            get
            {
                // A signal word's hazard severity colour wins over the part's category colour;
                // white is the last fallback.
                var signalWord = RealPart as SignalWordData;
                // A signal word whose severity level is null falls through to the category colour,
                // like any other part.
                if (signalWord != null && signalWord.HazardSeverityLevel != null)
                {
                    return signalWord.HazardSeverityLevel.SafetyColorBrush;
                }
                if (RealPart.Category != null)
                {
                    return RealPart.Category.SafetyColorBrush;
                }
                // A new brush is built on each read when neither source has a colour.
                return new SolidColorBrush(SafetyColors.White);
            }
        }

        public SolidColorBrush ForegroundColor
        {
            get
            {
                // Uses the same precedence as BackgroundColor, taking the contrast brush from
                // whichever source supplied the background.
                var signalWord = RealPart as SignalWordData;
                if (signalWord != null && signalWord.HazardSeverityLevel != null)
                {
                    return signalWord.HazardSeverityLevel.ContrastColorBrush;
                }
                if (RealPart.Category != null)
                {
                    return RealPart.Category.ContrastColorBrush;
                }
                // Null leaves the foreground to the view's own default.
                return null;
            }
        }
        
        public Span FormattedText
        {
            get
            {
                string displayLanguage = ViewClient == null ? null : ViewClient.DisplayLanguage;

                // Only TextData parts give a span; a TextData whose Text is null returns null,
                // while empty text gets a placeholder.
                if (RealPart is TextData)
                {
                    var textData = RealPart as TextData;
                    if (textData.Text != null)
                    {
                        string displayText = textData.Text.GetText(displayLanguage);
                        if (String.IsNullOrEmpty(displayText))
                        {
                            // Empty text shows a placeholder so the part stays visible while
                            // designing; the quantity panel gets its own placeholder.
                            if(textData.Role == "ClpNominalQuantityPanel")
                            displayText = Valrozo.LabelGen.Presentation.Source.Controllers.LabelPartDataFacadeResource.QuantityPlaceholder;
                            else
                            displayText = MockupText;
                        }

                        // Splits on both CRLF and bare LF; empty lines are dropped, so blank lines
                        // never reach the output.
                        var realLines = displayText.Split(new[] { Environment.NewLine, "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        // Multi-line format: first line bold at 110% size, second at 110%, the
                        // rest at normal size, joined by line breaks.
                        if (textData.FormatMultiLineText && realLines.Length > 1)
                        {
                            Span overAllSpan = new Span();
                            for (int index = 0; index < realLines.Length; index++)
                            {
                                if (index == 0)
                                {
                                  // Example: with TextSize 12 the first two lines get size 13.2;
                                  // runs from the third line on set no size and so take it from
                                  // the surrounding span.
                                  overAllSpan.Inlines.Add(new Bold( new Run(realLines[index]) { FontSize = TextSize * 1.1 }));
                                }
                                else if (index == 1)
                                {
                                    overAllSpan.Inlines.Add(new Run(realLines[index]) { FontSize = TextSize * 1.1 });
                                }
                                else
                                {
                                    overAllSpan.Inlines.Add(new Run(realLines[index]));
                                }
                                // Line breaks go only between lines, so three lines give bold,
                                // break, run, break, run, with nothing after the last.
                                if (index < realLines.Length - 1)
                                {
                                    overAllSpan.Inlines.Add(new LineBreak());
                                }
                            }
                            return overAllSpan;
                        }

                        // Single-line text and text with multi-line formatting off use displayText
                        // unsplit, as one run, placeholder included.
                        return new Span(new Run(displayText));
                    }
                }
                return null;
            }
        }


        /// <summary>
        /// Only filled for CLP label text; the other FormattedText properties return null for this
        /// part type.
        /// </summary>
        public FlowDocument FormattedText2
        {
            get
            {
                if (RealPart is ClpLabelTextData)
                {
                    // A new formatter and FlowDocument are built on every read, using the label's
                    // primary and secondary languages.
                    return new ClpMessageFormatter(RealPart as ClpLabelTextData, TextSize, Label.PrimairyLanguage, Label.SecondaryLanguages).Format();
                }
                return null;
            }
        }

        public FlowDocument FormattedText3
        {
            get
            {
                if (RealPart is ClpProductIdentificationsData)
                {
                    return new ClpProductIdentifiersFormatter(RealPart as ClpProductIdentificationsData, TextSize, Label.PrimairyLanguage, Label.SecondaryLanguages).Format();
                }
                return null;
            }
        }

        public FlowDocument FormattedText4
        {
            get
            {
                if (RealPart is ContactData)
                {
                    // The contact formatter gets only the part and the text size, not the label's
                    // languages.
                    return new ContactDataFormatter(RealPart as ContactData, TextSize).Format();
                }
                return null;
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                // Symbols give their own image and signal words their severity level's alert
                // symbol; a signal word without a severity level, like any other part, gives null.
                if (RealPart is SymbolData)
                {
                    return (RealPart as SymbolData).Image;
                }
                if (RealPart is SignalWordData)
                {
                    var signalWord = RealPart as SignalWordData;
                    if (signalWord.HazardSeverityLevel != null)
                    {
                        return signalWord.HazardSeverityLevel.SafetyAlertSymbol;
                    }
                }
                return null;
            }
        }

        public SafetyLabelData Label { get; private set; }

        public ILabelPartData RealPart { get; private set; }

        public double RecommendedTextSize
        {
            get
            {
                if (RealPart is TextData)
                {
                    // Zero from the view client means unset, so the default size of 12 applies.
                    return ViewClient != null && ViewClient.RecommendedTextSize != 0 ? ViewClient.RecommendedTextSize : DefaultWordMessageTextSize;
                }
                return 0.0;
            }
        }

        public string Text
        {
            get
            {
                string displayLanguage = ViewClient == null ? null : ViewClient.DisplayLanguage;

                // The part can be the label itself, in which case its reorder information is
                // shown.
                if (RealPart is SafetyLabelData)
                {
                    var labelData = RealPart as SafetyLabelData;
                    if (labelData != null)
                    {
                        return labelData.ReorderInformation;
                    }
                }
                else if (RealPart is TextData)
                {
                    var textData = RealPart as TextData;
                    if (textData.Text != null)
                    {
                        string text = textData.Text.GetText(displayLanguage);
                        // Unlike FormattedText, this path has no quantity placeholder, so every
                        // empty TextData shows the mockup text.
                        if (String.IsNullOrEmpty(text))
                        {
                            return MockupText;
                        }

                        return text;
                    }
                }
                else if (RealPart is SignalWordData)
                {
                    var signalWord = RealPart as SignalWordData;
                    if (signalWord.HazardSeverityLevel != null && signalWord.HazardSeverityLevel.SignalWord != null)
                    {
                        return signalWord.HazardSeverityLevel.SignalWord.GetText(displayLanguage);
                    }
                }
                // Other part types get an empty string, not null, and so do a TextData with null
                // Text and a signal word missing its severity level or word.
                return String.Empty;
            }
        }

        /// <summary>
        /// Preference runs from the view client's nonzero TextSize to RecommendedTextSize to 12;
        /// for CLP text, product identifiers and contact parts RecommendedTextSize is 0, so without
        /// a client size they get 12 directly.
        /// </summary>
        public double TextSize
        {
            get
            {
                // Text size only applies to parts that render text; others get 0.
                if (RealPart is TextData || RealPart is ClpLabelTextData || RealPart is ClpProductIdentificationsData || RealPart is ContactData)
                {
                    // Example: a TextData part with no view client gets RecommendedTextSize, which
                    // is 12.
                    return ViewClient != null && ViewClient.TextSize != 0 ? ViewClient.TextSize : (RecommendedTextSize != 0 ? RecommendedTextSize : DefaultWordMessageTextSize);                    
                }
                return 0;
            }
        }
        public ViewClient ViewClient { get; private set; }
        
        /// <summary>
        /// Public so callers can force a refresh; the null property name makes bound views reread
        /// every property, including the freshly built formatted documents.
        /// </summary>
        public void NotifyObjectChanged()
        {
            FirePropertyChanged(null);
        }
    }
}
