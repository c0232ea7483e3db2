/*
 * Starts the application: Main shows a splash screen, loads the XAML resources into a new
 * LabelGenApp and runs it. OnStartup fixes the UI culture to nl-NL, then hands the command-line
 * arguments to the Bootstrapper and runs it.
 */
#pragma warning disable 1591

namespace Valrozo.LabelGen.Wpf.App {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Globalization;
    using Infralution.Localization.Wpf;

    /// <summary>
    /// LabelGenApp
    /// </summary>
    public class LabelGenApp : System.Windows.Application {
        /// <summary>
        /// Set on the first InitializeComponent call so that the XAML is loaded only once.
        /// </summary>
        private bool _contentLoaded;

        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            // override cultere for testing
            CultureManager.UICulture = new CultureInfo("nl-NL");
            var bootstrapper = new Bootstrapper();
            bootstrapper.SetCommandLineArguments(e.Args);
            bootstrapper.Run();
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/LabelGen;component/source/app.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main() {
            var splashwindow = new System.Windows.SplashScreen("source/splash.png");
            // Passing true lets the splash screen close by itself once the application has loaded.
            splashwindow.Show(true);
            LabelGenApp app = new LabelGenApp();
            app.InitializeComponent();
            app.Run();
        }
    }
}
