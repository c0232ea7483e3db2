using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Viewers.StartView.OpenResentView;
using Microsoft.Practices.Prism.Commands;

namespace Valrozo.LabelGen.Presentation
{
    using Valrozo.Infrastructure;

    public class OpenResentViewModel
    {
        private ICommand openRecentUsedFileCommand;

        private IProjectController projectController;
        private RecentUsedFilesService recentUsedFilesService;

        public OpenResentViewModel(IProjectController projectController, RecentUsedFilesService recentUsedFilesService)
        {
            if (projectController == null)
            {
                throw new ArgumentNullException("projectController", "projectController is null.");
            }
            if (recentUsedFilesService == null)
            {
                throw new ArgumentNullException("recentUsedFilesService", "recentUsedFilesService is null.");
            }
            this.projectController = projectController;
            openRecentUsedFileCommand = projectController.OpenProjectWithFileNameCommand;
            this.recentUsedFilesService = recentUsedFilesService;
            FillRecentlyUsedItemsCollection();
            OpenProjectCommand = new DelegateCommand<EmptyCommandParameter>(OpenProjectCommandExecute, OpenProjectCanExecute);
        }

        public string HeaderInfo
        {
            get { return OpenResentViewModelResource.Header; }
        }

        public DelegateCommand<EmptyCommandParameter> OpenProjectCommand { get; private set; }

        public ObservableCollection<MenuItem> RecentlyUsedFilesItems { get; private set; }

        public void FillRecentlyUsedItemsCollection()
        {
            if (RecentlyUsedFilesItems == null)
            {
                RecentlyUsedFilesItems = new ObservableCollection<MenuItem>();
            }
            else
            {
                RecentlyUsedFilesItems.Clear();
            }
            foreach (RecentUsedFileItem recentFile in recentUsedFilesService.RecentUsedFiles)
            {
                RecentlyUsedFilesItems.Add(new MenuItem { Header = recentFile.FileName, Command = openRecentUsedFileCommand, CommandParameter = recentFile.FilePath, ToolTip = recentFile.FilePath });
            }
        }

        private bool OpenProjectCanExecute(EmptyCommandParameter obj)
        {
            return projectController.OpenProjectCommand.CanExecute(new EmptyCommandParameter());
        }

        private void OpenProjectCommandExecute(EmptyCommandParameter obj)
        {
            projectController.OpenProjectCommand.Execute(new EmptyCommandParameter());
        }
    }
}

namespace Valrozo.LabelGen.Presentation.Source.Viewers.StartView.OpenResentView
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class OpenResentViewModelResource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OpenResentViewModelResource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Valrozo.LabelGen.Presentation.Source.Viewers.StartView.OpenResentView.OpenResentViewModelResource", typeof(OpenResentViewModelResource).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static string Header
        {
            get
            {
                return ResourceManager.GetString("Header", resourceCulture);
            }
        }
    }
}
