using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Abstract class that contains translatable text
    /// </summary>
    public abstract class TextData : LabelPartData, ITextPartData, IViewEnabled
    {
        #region Private Fields
        private bool formatMultiLineText;

        private TranslatableText text;
        #endregion

        #region Protected Constructors
        /// <summary>
        /// Views starts empty and multi-line formatting is on by default.
        /// </summary>
        protected TextData()
        {
            this.Views = new Dictionary<string, View>();

            // Set through the property, so a change notification is raised during construction.
            this.FormatMultiLineText = true;
        }

        #endregion

        #region Public Properties
        /// <summary>
        ///     Gets or sets whether or not to format multiline text.
        /// </summary>
        public bool FormatMultiLineText
        {
            get
            {
                return this.formatMultiLineText;
            }
            set
            {
                if (value == this.formatMultiLineText)
                {
                    return;
                }

                this.formatMultiLineText = value;
                FirePropertyChanged("FormatMultiLineText");
            }
        }

        #endregion
        #region ITextData Members

        public TranslatableText Text 
        {
            get
            {
                return this.text;
            }
            set
            {
                // Assigning the same instance again neither re-subscribes nor notifies.
                if (value == this.text)
                {
                    return;
                }

                //unsubscribe from the TranslatableText property changed event
                if (this.text != null)
                {
                    // Detaching from the old text keeps it from raising Text changes on this part
                    // after being replaced.
                    this.text.PropertyChanged -= OnContentOfTranslatableTextChanged;
                }

                this.text = value;

                //subscribe to the TranslatableText property changed event so that
                //the TranslatableText Text property will fire an event even if
                //it's not set to a complete NEW TranslatableText instance but merely 
                //some value within this instance changed (i.e. threw the indexer).
                if (this.text != null)
                {
                    // Null is allowed; then no content changes are forwarded.
                    this.text.PropertyChanged += OnContentOfTranslatableTextChanged;
                }

                FirePropertyChanged("Text");

            }
        }

        /// <summary>
        /// Always throws when called.
        /// </summary>
        public void ChangeLanguage(Language oldValue, Language newValue)
        {
            throw new NotImplementedException();
        }


        #endregion

        #region IViewEnabled Members

        public Dictionary<string, View> Views
        {
            get;
            private set;
        }

        public void AddView(View view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view", "view is null.");
            }
            if (string.IsNullOrEmpty(view.RefId))
            {
                throw new ArgumentException("view", "RefId of view is null or empty.");
            }

            // A duplicate RefId throws from Dictionary.Add.
            this.Views.Add(view.RefId, view);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Content edits inside the text are reported as a change of Text itself.
        /// </summary>
        void OnContentOfTranslatableTextChanged(object sender, PropertyChangedEventArgs e)
        {
            FirePropertyChanged("Text");
        }
        #endregion
    }
}
