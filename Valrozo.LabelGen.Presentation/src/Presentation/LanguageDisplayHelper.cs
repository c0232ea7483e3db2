/*
 * Wraps a language and a translatable text, and re-raises every property change of the text as a
 * change of DisplayText so bindings to this object refresh.
 */
using System.ComponentModel;

namespace Valrozo.LabelGen.Presentation
{
    using System;
    using Valrozo.LabelGen.Model;

    public class LanguageDisplayHelper : INotifyPropertyChanged
    {
        private TranslatableText editedText;
        private Language language;

        /// <summary>
        /// Both arguments must be non-null, and the text is checked first. The subscription ties
        /// this helper to the text's event for as long as the text lives.
        /// </summary>
        public LanguageDisplayHelper(Language language, TranslatableText editedText)
        {
            if (editedText == null)
            {
                throw new ArgumentNullException("text", "text is null.");
            }
            if (language == null)
            {
                throw new ArgumentNullException("language", "language is null.");
            }

            this.language = language;
            this.editedText = editedText;
            this.editedText.PropertyChanged += EditedText_PropertyChanged;
        }


        public string DisplayText
        {
            get { return string.Empty; }
        }

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is subscribed.
        /// </summary>
        protected void FirePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Every property name reported by the text produces the same DisplayText notification.
        /// </summary>
        private void EditedText_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged("DisplayText");
        }
    }
}
