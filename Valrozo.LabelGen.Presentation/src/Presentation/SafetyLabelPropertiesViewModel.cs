using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Label properties for safety labels: the primary language, the reorder information and the
    /// leading standard (ISO or ANSI) that every signal word of the label follows.
    /// </summary>
    public class SafetyLabelPropertiesViewModel : LabelPropertiesViewModelWithLanguageBase
    {
        public SafetyLabelPropertiesViewModel()
        {
            // Each standard is paired with its readable name, which is used as the display string.
            Standards = CreateReadOnlyCollectionFromIEnumerable(
                new[] { StandardCode.ISO3864V1, StandardCode.SEMIS10701V1 }.Select(standard => Tuple.Create(standard.ToReadableString(), standard)));
        }

        public StandardCode LeadingStandard
        {
            get { return wrappedObject != null ? wrappedObject.LeadingStandard : StandardCode.ISO3864V1; }
            set
            {
                // Setting the standard while unbound, or to the current value, does nothing.
                if (wrappedObject == null || wrappedObject.LeadingStandard == value)
                {
                    return;
                }

                wrappedObject.LeadingStandard = value;
                ChangeStandardOfSignalWords(wrappedObject);
                FirePropertyChanged("LeadingStandard");
            }
        }

        public ReadOnlyCollection<Tuple<string, StandardCode>> Standards { get; private set; }

        protected override ReadOnlyCollection<Language> CreateLanguageCollection()
        {
            return CreateReadOnlyCollectionFromList(SafetyLabelLanguages.SupportedLanguages);
        }

        /// <summary>
        /// Cancel also puts the signal words back on the standard the label had.
        /// </summary>
        protected override void RestoreBackup()
        {
            StandardCode standard = LeadingStandard;
            base.RestoreBackup();
            if (wrappedObject != null && wrappedObject.LeadingStandard != standard)
            {
                ChangeStandardOfSignalWords(wrappedObject);
            }
        }

        /// <summary>
        /// The signal words follow the label's standard, so each level moves to the same level
        /// of that standard.
        /// </summary>
        private static void ChangeStandardOfSignalWords(SafetyLabelData label)
        {
            foreach (SignalWordData signalWord in label.Parts.Values.OfType<SignalWordData>())
            {
                if (signalWord.HazardSeverityLevel != null)
                {
                    signalWord.ChangeStandard(label.LeadingStandard);
                }
            }
        }
    }
}
