/*
 * Edits the primary and secondary languages of a safety label for CLP labels. SetEditedObject
 * checks that the part is a SafetyLabelData and binds it. It then builds one
 * SecondaryLanguageViewModel per supported language, and each entry reads and changes the label's
 * SecondaryLanguages list directly. When the primary language changes, the overridden
 * FirePropertyChanged tells every entry to re-evaluate Enabled and Selected, because both depend
 * on the label's current primary language.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Label properties for CLP labels: the primary language and one checkbox entry per
    /// supported secondary language.
    /// </summary>
    public class ClpLabelPropertiesViewModel : LabelPropertiesViewModelWithLanguageBase
    {
        public ReadOnlyCollection<SecondaryLanguageViewModel> SecondaryLanguages { get; private set; }

        /// <summary>
        /// Both checks run before the base call, so a null or wrongly typed part throws before any
        /// state of this view model is assigned.
        /// </summary>
        public override void SetEditedObject(SafetyLabelData labelPanel,
            ILabelPartData labelPartData,
            ViewClient viewClient)
        {
            if (labelPartData == null)
            {
                throw new ArgumentNullException("labelPartData", "labelPartData is null.");
            }

            if ((labelPartData is SafetyLabelData) == false)
            {
                throw new ArgumentException("labelPartData is not of type SafetyLabelData");
            }

            base.SetEditedObject(labelPanel, labelPartData, viewClient);
            // The label is stored before the entries are built because each entry is constructed
            // with it, and an entry throws if the label is null or has no SecondaryLanguages list.
            wrappedObject = labelPartData as SafetyLabelData;
            CreateSecundaryLanguageCollection();
            // A null name tells listeners that every property changed. It does not match
            // "PrimaryLanguage", so the entries are not signalled here; bindings pick up the new
            // SecondaryLanguages collection instead.
            FirePropertyChanged(null);
        }

        protected override ReadOnlyCollection<Language> CreateLanguageCollection()
        {
            // Primary and secondary choices come from the same supported list, so the language
            // chosen as primary also has an entry among the secondary languages.
            return CreateReadOnlyCollectionFromList(ClpLabelLanguages.SupportedLanguages);
        }

        protected override void FirePropertyChanged(string propertyName)
        {
            base.FirePropertyChanged(propertyName);

            // Only a primary-language change triggers the refresh. The PrimaryLanguage setter
            // raises it only while a label is bound.
            if (propertyName == "PrimaryLanguage")
            {
                foreach (SecondaryLanguageViewModel secondaryLanguage in SecondaryLanguages)
                {
                    secondaryLanguage.SignalEnabledAndSelectedChanged();
                }
            }
        }

        private void CreateSecundaryLanguageCollection()
        {
            SecondaryLanguages = CreateReadOnlyCollectionFromIEnumerable(
                ClpLabelLanguages.SupportedLanguages.Select(
                    language => new SecondaryLanguageViewModel(language, wrappedObject)));
        }

        /// <summary>
        /// One checkbox row for a secondary language. It reads its state from the shared label on
        /// each access rather than caching it.
        /// </summary>
        public class SecondaryLanguageViewModel : NotifyChangedBase
        {
            public SecondaryLanguageViewModel(Language language, SafetyLabelData labelPanel)
            {
                if (language == null)
                {
                    throw new ArgumentNullException("language", "language is null.");
                }

                if (labelPanel == null)
                {
                    throw new ArgumentNullException("labelPanel", "labelPanel is null.");
                }

                if (labelPanel.SecondaryLanguages == null)
                {
                    throw new ArgumentException("labelPanel");
                }

                Language = language;
                LabelPanel = labelPanel;
            }

            public string DisplayName
            {
                get { return Language.DisplayText; }
            }

            public bool Enabled
            {
                // Disables the row of the language that is currently primary, so that language
                // cannot also be ticked as secondary.
                get { return LabelPanel.PrimairyLanguage != Language; }
            }

            public SafetyLabelData LabelPanel { get; private set; }
            public Language Language { get; private set; }

            /// <summary>
            /// Ticking adds this language to the label's list and unticking removes it; the getter
            /// re-reads that list each time.
            /// </summary>
            public bool Selected
            {
                get { return LabelContainsThisLanguage; }
                set
                {
                    if (value)
                    {
                        AddLanguage();
                    }
                    else
                    {
                        RemoveLanguage();
                    }
                }
            }

            private bool LabelContainsThisLanguage
            {
                // Matches by LanguageCode, so a list entry that is a different Language instance
                // with the same code still counts as selected.
                get { return LabelPanel.SecondaryLanguages.Any(x => x.LanguageCode == Language.LanguageCode); }
            }

            public void SignalEnabledAndSelectedChanged()
            {
                FirePropertyChanged("Enabled");
                FirePropertyChanged("Selected");
            }

            private void AddLanguage()
            {
                // The code check keeps the label's list free of duplicates when the row is ticked
                // again.
                if (LabelContainsThisLanguage == false)
                {
                    LabelPanel.SecondaryLanguages.Add(Language);
                }
            }

            private void RemoveLanguage()
            {
                if (LabelContainsThisLanguage)
                {
                    LabelPanel.SecondaryLanguages.Remove(Language);
                }
            }
        }
    }
}
