namespace Valrozo.ecDeclare.Wpf.App {
    using System;
    using System.Windows;

    /// <summary>
    /// The ecDeclare application: it hands the command-line arguments to the bootstrapper and runs it.
    /// </summary>
    public class EcDeclareApp : Application {
        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            var bootstrapper = new Bootstrapper();
            bootstrapper.SetCommandLineArguments(e.Args);
            bootstrapper.Run();
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [STAThread]
        public static void Main() {
            new EcDeclareApp().Run();
        }
    }
}
