/*
 * Exposes one language of a TranslatableText for editing, as a text together with the language's
 * display name. The constructor turns the language code into a Language and forwards every
 * PropertyChanged of the text as a change of Text. CreateForLabelLanguages builds one such view
 * model per label language, all sharing one text object. An empty instance from CreateEmpty reads
 * null and refuses edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class SingleLanguageViewModel : NotifyChangedBase
    {
        private Language language;
        private TranslatableText translatableText;

        public SingleLanguageViewModel(TranslatableText translatableText, string languageCode)
        {
            if (translatableText == null)
            {
                throw new ArgumentNullException("translatableText", "text is null.");
            }

            if (String.IsNullOrEmpty(languageCode))
            {
                throw new ArgumentException("languageCode is null or empty.", "languageCode");
            }

            // A null result from TryParse becomes an ArgumentException, so a constructed non-empty
            // instance always has a language.
            language = Language.TryParse(languageCode);

            if (language == null)
            {
                throw new ArgumentException("unsupported language code", "languageCode");
            }

            this.translatableText = translatableText;
            // Any property change of the shared text is reported as Text, so every view model on
            // that text re-reads its own language, even when a different language changed.
            this.translatableText.PropertyChanged += (sender, e) => FirePropertyChanged("Text");

            FirePropertyChanged(null);
        }

        private SingleLanguageViewModel()
        {
            IsEmpty = true;
        }

        public bool IsEmpty { get; private set; }

        public string LanguageName
        {
            get { return IsEmpty ? null : language.DisplayText; }
        }

        public string Text
        {
            get { return IsEmpty ? null : translatableText[language.LanguageCode]; }
            set
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException("Object can not be edited in current state.");
                }

                // Writing the current text again returns without calling SetText or notifying.
                if (value == translatableText[language.LanguageCode])
                {
                    return;
                }

                translatableText.SetText(value, language.LanguageCode);
                FirePropertyChanged("Text");
            }
        }

        public static SingleLanguageViewModel CreateEmpty()
        {
            return new SingleLanguageViewModel();
        }

        /// <summary>
        /// One view model per language of the label: the primary language, then the secondary
        /// ones, in the order the label lists them.
        /// </summary>
        public static ReadOnlyCollection<SingleLanguageViewModel> CreateForLabelLanguages(TranslatableText translatableText, SafetyLabelData label)
        {
            // Example: primary "en" with secondaries "de" and "fr" gives three view models in the
            // order en, de, fr.
            IEnumerable<Language> languages = new[] { label.PrimairyLanguage }.Concat(label.SecondaryLanguages);
            return new ReadOnlyCollection<SingleLanguageViewModel>(
                languages.Select(language => new SingleLanguageViewModel(translatableText, language.LanguageCode)).ToList());
        }
    }
}
