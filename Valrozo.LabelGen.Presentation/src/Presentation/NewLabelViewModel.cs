using System;
using Valrozo.LabelGen.Presentation.Source.Viewers.StartView.NewLabelView;
using Microsoft.Practices.Prism.Commands;

namespace Valrozo.LabelGen.Presentation
{
    public class NewLabelViewModel
    {
        private IProjectController projectController;

        public NewLabelViewModel(IProjectController projectController)
        {
            if (projectController == null)
            {
                throw new ArgumentNullException("projectController", "projectController is null.");
            }

            this.projectController = projectController;
            NewProjectCommand = new DelegateCommand<string>(NewProjectCommandExecute, NewProjectCanExecute);
        }

        public string HeaderInfo
        {
            get { return NewLabelViewModelResource.Header; }
        }

        public DelegateCommand<string> NewProjectCommand { get; private set; }

        private bool NewProjectCanExecute(string data)
        {
            return projectController.NewProjectCommand.CanExecute(data);
        }

        private void NewProjectCommandExecute(string data)
        {
            projectController.NewProjectCommand.Execute(data);
        }
    }
}

namespace Valrozo.LabelGen.Presentation.Source.Viewers.StartView.NewLabelView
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
    internal class NewLabelViewModelResource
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
        internal NewLabelViewModelResource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Valrozo.LabelGen.Presentation.Source.Viewers.StartView.NewLabelView.NewLabelViewModelResource", typeof(NewLabelViewModelResource).Assembly);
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
