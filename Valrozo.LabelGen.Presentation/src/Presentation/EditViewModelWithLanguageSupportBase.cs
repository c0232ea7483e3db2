using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    /// <summary>
    /// Base for editors that show a label part in a chosen display language. SetLanguages must be
    /// called before EditedViewClient is set.
    /// </summary>
    public abstract class EditViewModelWithLanguageSupportBase : EditViewModelBase
    {
        private ViewClient editedViewClient;
        private ICollectionView languages;
        public ViewClient EditedViewClient
        {
            get { return editedViewClient; }
            protected set
            {
                editedViewClient = value;
                if (editedViewClient != null)
                {
                    // Selects the language matching the view client's display language. The source
                    // must implement IList<Language>; if no code matches, no language is selected
                    // and the view client keeps its display language.
                    SelectedLanguageInView = (Languages.SourceCollection as IList<Language>)
                        .FirstOrDefault(item => item.LanguageCode == EditedViewClient.DisplayLanguage);
                }
            }
        }

        public ICollectionView Languages
        {
            get { return languages; }
            private set
            {
                if (value != languages)
                {
                    languages = value;
                    FirePropertyChanged("Languages");
                }
            }
        }

        
        public bool IsSelectedLanguageTheOriginalLanguage
        {
            // Requires both a selected language and PrimaryLanguage to be set.
            get { return SelectedLanguageInView.LanguageCode == PrimaryLanguage.LanguageCode; }
        }

        public Language PrimaryLanguage { get; set; }

        private Language selectedLanguageInView;
        public Language SelectedLanguageInView
        {
            get { return selectedLanguageInView; }
            set
            {
                if (selectedLanguageInView != value)
                {
                    selectedLanguageInView = value;
                    // Pushes the choice to the view client before the subclass hook and the
                    // notification run, so both see the new display language. No language leaves
                    // the view client and the subclass as they were.
                    if (value != null)
                    {
                        EditedViewClient.SetDisplayLanguage(value.LanguageCode);
                        DoOnSelectedLanguageInViewChanged();
                    }

                    FirePropertyChanged("SelectedLanguageInView");
                }
            }
        }
        
        public void SetLanguages(IList<Language> languages)
        {
            if (languages == null)
            {
                throw new ArgumentNullException("languages", "languages is null.");
            }

	        this.Languages = CollectionViewSource.GetDefaultView(languages);
        }

		protected abstract void DoOnSelectedLanguageInViewChanged();
    }
}
