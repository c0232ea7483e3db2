/*
 * Shows the translation grid only for the languages the view model has selected.
 * SetVisibilityOfGridAndGridColumns hides each non-fixed column whose culture is not selected and
 * collapses the whole grid when no language is selected. It also swaps the heading text and
 * tooltip to match. It runs once at construction and again whenever the translatable languages
 * change or the current project changes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Microsoft.Practices.Prism.Events;
using Valrozo.ecDeclare.Infrastructure;
using System.Windows;
using System.Windows.Controls;
using Valrozo.ecDeclare.Model;
using DevExpress.Xpf.Grid;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// Interaktionslogik für TranslationsView.xaml
    /// </summary>
    public partial class TranslationsView : UserControl
    {

        #region Fields (1)

        private TranslationsViewModel viewModel;

        #endregion Fields

        #region Constructors (1) 

        /// <summary>
        /// All three dependencies are required. InitializeComponent must run before the visibility
        /// pass, because that pass reads the grid and label created from XAML.
        /// </summary>
        public TranslationsView(TranslationsViewModel viewModel, IEventAggregator eventAggregator, IUserSession userSession)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel", "viewModel is null.");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator", "eventAggregator is null.");
            }

            if (userSession == null)
            {
                throw new ArgumentNullException("userSession", "userSession is null.");
            }

            this.InitializeComponent();

            this.viewModel = viewModel;
            this.DataContext = this.viewModel;

            this.SetVisibilityOfGridAndGridColumns();

            eventAggregator.GetEvent<TranslatableLanguagesChangedEvent>().Subscribe(eventArgs =>
            {
                this.SetVisibilityOfGridAndGridColumns();
            });

            userSession.CurrentProjectChanged += (s, e) =>
            {
                this.SetVisibilityOfGridAndGridColumns();
            };
        }

        #endregion Constructors 

        #region Methods (1) 

        private void SetVisibilityOfGridAndGridColumns()
        {
            // Heading texts come from the view's own resource set and are looked up in the current
            // UI culture on each call.
            var resourceManager = new ResourceManager("Valrozo.ecDeclare.Core.Wpf.Source.Views.Translations.TranslationsView", Assembly.GetExecutingAssembly());

            var languages = this.viewModel.SelectedTranslations;

            foreach (var column in this.grid.Columns)
            {
                // Column names carry the culture name with '_' in place of '-', so a column named
                // de_DE is matched against a CultureInfo named de-DE.
                var culture = column.Name.Replace('_', '-');

                // Fixed columns stay visible regardless of selection. Because && binds tighter
                // than ||, a null language list hides every non-fixed column.
                column.Visible = column.Fixed != FixedStyle.None || languages != null && languages.Any(x => x.CultureInfo.Name == culture);
            }
            this.grid.Visibility = languages != null && languages.Count > 0 ? Visibility.Visible : Visibility.Collapsed;

            if (this.grid.Visibility == Visibility.Visible)
            {
                this.guiSelectLanguagesStacklabel.Content = resourceManager.GetString("TranslationSubheaderWithGrid");
            }
            else
            {
                this.guiSelectLanguagesStacklabel.Content = resourceManager.GetString("guiSelectLanguagesStacklabel.Content");
            }
            // The grid tooltip follows the grid and is hidden whenever the grid is collapsed.
            this.guiTranslateGridTooltip.Visibility = this.grid.Visibility;
        }

        #endregion Methods 
    }
}
