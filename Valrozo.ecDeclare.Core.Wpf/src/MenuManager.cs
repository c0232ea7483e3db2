using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using Valrozo.ecDeclare.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI;

namespace Valrozo.ecDeclare.Core.Wpf
{
    /// <summary>
    /// Wires shell commands to DevExpress bar items looked up by name, and keeps a fixed pool of
    /// recent-file buttons in sync with the recent-file service.
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        ///     Declaration for the barManager (on the wpf form).
        /// </summary>
        private BarManager barManager;
        /// <summary>
        ///     The number of recent used files.
        /// </summary>
        private int maximumItems;

        /// <summary>
        ///     Declaration of the command.
        /// </summary>
        private ICommand openRecentUsedFileCommand;

        /// <summary>
        ///     Declaration of the recentUsedFilesService.
        /// </summary>
        private RecentUsedFilesService recentUsedFilesService;

        /// <summary>
        ///     The constructor that takes the BarManager of the shell.
        /// </summary>
        public MenuManager(IShell shell)
        {
            if (shell == null)
            {
                throw new ArgumentNullException("shell", "shell is null.");
            }

            // If the shell's bar manager is not a BarManager this yields null, and every Link
            // method then throws.
            this.barManager = shell.GetBarManager() as BarManager;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.Wpf.IAboutForm.ShowDialog()" /> command.
        /// </summary>        
        public void LinkAboutCommand(ICommand command)
        {
            this.barManager.Items["bAbout"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the EULA command.
        /// </summary>        
        public void LinkEULACommand(ICommand command)
        {
            this.barManager.Items["bEULA"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.CloseCommand" /> command.
        /// </summary>
        public void LinkCloseCommand(ICommand command)
        {
            this.barManager.Items["bClose"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.DisclaimerCommand" /> command.
        /// </summary>
        public void LinkDisclaimerCommand(ICommand command)
        {
            this.barManager.Items["bDisclaimer"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExitCommand" /> command.
        /// </summary>
        public void LinkExitCommand(ICommand command)
        {
            this.barManager.Items["bExit"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportCommand" /> command.
        /// </summary>
        public void LinkExportCommand(ICommand command)
        {
            this.barManager.Items["bsExport"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportToOtherCommand" /> command.
        /// </summary>
        public void LinkExportToOtherCommand(ICommand command, ExportCommandParameter parameter)
        {
            this.barManager.Items["bExportToOther"].Command = command;
            this.barManager.Items["bExportToOther"].CommandParameter = parameter;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportToPDFCommand" /> command.
        /// </summary>
        public void LinkExportToPdfCommand(ICommand command, ExportCommandParameter parameter)
        {
            this.barManager.Items["bExportToPdf"].Command = command;
            this.barManager.Items["bExportToPdf"].CommandParameter = parameter;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportToWebPageCommand" /> command.
        /// </summary>
        public void LinkExportToWebPageCommand(ICommand command, ExportCommandParameter parameter)
        {
            this.barManager.Items["bExportToWebPage"].Command = command;
            this.barManager.Items["bExportToWebPage"].CommandParameter = parameter;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportToWord2007Command" /> command.
        /// </summary>
        public void LinkExportToWord2007Command(ICommand command, ExportCommandParameter parameter)
        {
            this.barManager.Items["bExportToWord2007"].Command = command;
            this.barManager.Items["bExportToWord2007"].CommandParameter = parameter;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ExportToWord972003Command" /> command.
        /// </summary>
        public void LinkExportToWord972003Command(ICommand command, ExportCommandParameter parameter)
        {
            this.barManager.Items["bExportToWord972003"].Command = command;
            this.barManager.Items["bExportToWord972003"].CommandParameter = parameter;
        }

        /// <summary>
        ///     Gets the bar button item that represents the help command.
        /// </summary>
        public void LinkHelpCommand(ICommand command)
        {
            barManager.Items["bHelp"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.NewCommand" /> command.
        /// </summary>
        public void LinkNewCommand(ICommand command)
        {
            this.barManager.Items["bNew"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.OpenCommand" /> command.
        /// </summary>
        public void LinkOpenCommand(ICommand command)
        {
            this.barManager.Items["bOpen"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.OpenRecentUsedFileCommand" /> command.
        /// </summary>
        public void LinkOpenRecentUsedFileCommand
            (ICommand command, RecentUsedFilesService recentUsedFilesService, int maximumItems)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command", "command is null.");
            }

            if (recentUsedFilesService == null)
            {
                throw new ArgumentNullException("recentUsedFilesService", "recentUsedFilesService is null.");
            }

            // Zero is allowed and creates no recent-file buttons.
            if (maximumItems < 0)
            {
                throw new System.ArgumentOutOfRangeException("maximumItems", "maximumItems can not be a negative number");
            }

            this.openRecentUsedFileCommand = command;
            this.recentUsedFilesService = recentUsedFilesService;
            // The handler stays subscribed for as long as the service lives, and it is never
            // removed.
            this.recentUsedFilesService.PropertyChanged += this.RecentUsedFilesService_PropertyChanged;
            this.maximumItems = maximumItems;

            // The buttons must exist before SetRecentUsedFileButtons looks them up by name.
            this.CreateRecentUsedFileButtons();
            this.SetRecentUsedFileButtons();
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.PrintCommand" /> command.
        /// </summary>
        public void LinkPrintCommand(ICommand command)
        {
            this.barManager.Items["bPrint"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.PrintPreviewCommand" /> command.
        /// </summary>
        public void LinkPrintPreviewCommand(ICommand command)
        {
            this.barManager.Items["bPrintPreview"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.RegisterCommand" /> command.
        /// </summary>
        public void LinkRegisterCommand(ICommand command)
        {
            this.barManager.Items["bRegister"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.RestoreDefaultDockingLayoutCommand" /> command.
        /// </summary>
        public void LinkRestoreDefaultDockingLayoutCommand(ICommand command)
        {
            this.barManager.Items["bRestoreDefaultDockingLayout"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.SaveAsCommand" /> command.
        /// </summary>
        public void LinkSaveAsCommand(ICommand command)
        {
            this.barManager.Items["bSaveAs"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.SaveCommand" /> command.
        /// </summary>
        public void LinkSaveCommand(ICommand command)
        {
            this.barManager.Items["bSave"].Command = command;
        }

        /// <summary>
        ///     Gets the bar button item that represents the
        ///     <see cref="Valrozo.ecDeclare.Infrastructure.UI.ShellViewModel.ShowGuiLanguageSelectionCommand" /> command.
        /// </summary>
        public void LinkShowGuiLanguageSelectionCommand(ICommand command)
        {
            this.barManager.Items["bShowGuiLanguageSelection"].Command = command;
        }

        /// <summary>
        ///     The routine for creating the recent used file buttons.
        /// </summary>
        private void CreateRecentUsedFileButtons()
        {
            BarSubItem recentUsedFilesSubItem = this.barManager.Items["bRecentUsedFiles"] as BarSubItem;

            // The buttons are created once and hidden; later updates only change their content and
            // visibility. The name suffix is 1-based, so buttons 1..maximumItems each get a suffix
            // from IntegerToLowerAlpha.
            for (int i = 0; i < this.maximumItems; i++)
            {
                BarButtonItem recentUsedFileButton = new BarButtonItem();
                recentUsedFileButton.Name = "RecentUsedFile" + IntegerAlphaConvertor.IntegerToLowerAlpha(i + 1);
                recentUsedFileButton.Command = this.openRecentUsedFileCommand;
                recentUsedFileButton.IsVisible = false;
                this.barManager.Items.Add(recentUsedFileButton);
                BarButtonItemLink recentUsedFileLink = new BarButtonItemLink();
                recentUsedFileLink.BarItemName = recentUsedFileButton.Name;
                recentUsedFilesSubItem.ItemLinks.Add(recentUsedFileLink);
            }
        }

        /// <summary>
        ///     Handles the PropertyChanged event of the recentUsedFilesService object.
        /// </summary>
        private void RecentUsedFilesService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RecentUsedFiles")
            {
                this.SetRecentUsedFileButtons();
            }
        }

        /// <summary>
        ///     Setting of the ReacentUserFileButtons:
        ///         Set visibility,
        ///         Set content.
        /// </summary>
        private void SetRecentUsedFileButtons()
        {
            // The counter is 1-based to match the names. If the service holds more files than
            // maximumItems, the lookup for button maximumItems+1 returns null and the next line
            // throws.
            int counter = 0;

            string buttonName;

            BarButtonItem recentUsedFileButton;

            // set the visible items
            foreach (RecentUsedFileItem recentUsedFile in this.recentUsedFilesService.RecentUsedFiles)
            {
                counter++;

                buttonName = string.Format("RecentUsedFile{0}", IntegerAlphaConvertor.IntegerToLowerAlpha(counter));
                recentUsedFileButton = this.barManager.Items[buttonName] as BarButtonItem;
                recentUsedFileButton.Content = recentUsedFile.FileName;
                recentUsedFileButton.ToolTip = recentUsedFile.FilePath;
                recentUsedFileButton.CommandParameter = recentUsedFile.FilePath;
                recentUsedFileButton.IsVisible = true;
            }

            // set the non visible items to invisible
            for (int i = counter + 1; i < this.maximumItems + 1; i++)
            {
                buttonName = string.Format("RecentUsedFile{0}", IntegerAlphaConvertor.IntegerToLowerAlpha(i));
                recentUsedFileButton = this.barManager.Items[buttonName] as BarButtonItem;
                recentUsedFileButton.Content = string.Empty;
                recentUsedFileButton.ToolTip = string.Empty;
                recentUsedFileButton.CommandParameter = null;
                recentUsedFileButton.IsVisible = false;
            }
        }
    }
}
