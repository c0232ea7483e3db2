/*
 * Base for label property view models that offer a fixed language list and expose the bound
 * label's primary language. The constructor builds the list once through the abstract
 * CreateLanguageCollection. That override therefore runs before any subclass constructor body and
 * cannot rely on subclass fields set there.
 */
using System.Collections.ObjectModel;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public abstract class LabelPropertiesViewModelWithLanguageBase : LabelPropertiesViewModelBase
    {
        private ReadOnlyCollection<Language> languages;

        public LabelPropertiesViewModelWithLanguageBase()
        {
            languages = CreateLanguageCollection();
        }

        public ReadOnlyCollection<Language> Languages
        {
            get { return languages; }
        }

        public Language PrimaryLanguage
        {
            // Reads null while no label is bound, for example after ClearBindings has cleared the
            // wrapped object.
            get { return wrappedObject != null ? wrappedObject.PrimairyLanguage : null; }
            set
            {
                if (wrappedObject == null || wrappedObject.PrimairyLanguage == value)
                {
                    return;
                }

                wrappedObject.PrimairyLanguage = value;
                // Raised through the virtual FirePropertyChanged, so subclasses can react to
                // primary-language changes.
                FirePropertyChanged("PrimaryLanguage");
            }
        }

        protected abstract ReadOnlyCollection<Language> CreateLanguageCollection();

        protected override void ClearBindings()
        {
            wrappedObject = null;
        }

        protected override void CreateBackup(ILabelPartData labelPartData, ViewClient viewClient)
        {
            base.CreateBackup(labelPartData, viewClient);
        }

        protected override void RestoreBackup()
        {
            base.RestoreBackup();
        }
    }
}
