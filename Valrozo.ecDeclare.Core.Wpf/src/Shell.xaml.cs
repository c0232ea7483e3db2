/*
 * Main window holding the Unity container, which shows the entry assembly version in the status
 * bar. Through IShell it exposes the main region's visibility and the bar manager. On closing, it
 * asks the project controller to close the current document. Success publishes
 * ApplicationClosingEvent through the event aggregator; failure cancels the close.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using Valrozo.Infrastructure.UI;
using DevExpress.Xpf.Bars;
using Microsoft.Practices.Prism.Commands;
using Valrozo.Infrastructure.UI.Wpf;
using System.Windows.Controls;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.ecDeclare.Infrastructure;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public partial class Shell : System.Windows.Window, IShell
    {
        /// <summary>
        /// Kept so that the project controller and event aggregator are resolved only when the
        /// window is closing, not at construction.
        /// </summary>
        private IUnityContainer container;

        public Shell(IUnityContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container", "container is null.");
            }
            this.container = container;

            InitializeComponent();
            // The status bar shows the version of the program.
            this.VersionNo.Content = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

            this.Closing += Shell_Closing;
        }

        /// <summary>
        /// Setting false collapses the region so it takes no layout space; reading returns true
        /// only when the region is Visible.
        /// </summary>
        public bool MainViewVisible
        {
            get
            {
                return (this.MainRegion.Visibility == System.Windows.Visibility.Visible);
            }
            set
            {
                if (value)
                {
                    this.MainRegion.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.MainRegion.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Returns the window's guiBarManager typed as object, so callers must cast it.
        /// </summary>
        public object GetBarManager()
        {
            return this.guiBarManager;
        }

        private void Shell_Closing(object sender, CancelEventArgs e)
        {
            var projectController = container.Resolve<IProjectController>();
            var eventAggregator = container.Resolve<IEventAggregator>();

            // The result of this call alone decides whether the window may close.
            var success = projectController.TryCloseCurrentDocument();

            if (success)
            {
                eventAggregator.GetEvent<ApplicationClosingEvent>().Publish(CompositeEventArgs.Empty);
            }
            else
            {
                // Cancelling keeps the window open and skips the event, so subscribers hear only
                // of closings that actually go ahead.
                e.Cancel = true;
            }
        }
    }
}
