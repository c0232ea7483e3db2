/*
 * Wraps a Language for a selectable list. It exposes a display name, a flag image path built from
 * the language's culture name, and a Selected flag that raises a change notification so bound
 * controls update.
 */
using System.Globalization;
using Valrozo.ecDeclare.Infrastructure.UI.Wpf;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure.UI.Wpf;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class LanguageViewModel : ViewModelBase
    {
        #region Private members

        private Language language;
        private bool selected;

        #endregion Private members

        #region Constructors

        public LanguageViewModel()
        {
        }

        #endregion Constructors

        #region Public properties

        public string DisplayName { get; set; }

        public string FlagImagePath
        {
            // Builds a component resource path from the culture name. For a culture named fr-FR,
            // the path ends in Flags/fr-FR.gif. Language must be set before this is read.
            get { return string.Format("/Valrozo.ecDeclare.Core.Wpf;component/Source/Images/Flags/{0}.gif", Language.CultureInfo.Name); }
        }

        public Language Language
        {
            get { return language; }
            set { language = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // Raises the notification on every assignment, even when the value does not
                // change.
                NotifyPropertyChanged("Selected");
            }
        }

        #endregion Public properties
    }
}
