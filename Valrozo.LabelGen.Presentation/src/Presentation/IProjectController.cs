/*
 * Declares the Prism DelegateCommand instances that a view can bind to for project actions:
 * creating, opening, saving, saving as, closing, showing the start view and exiting. Commands that
 * need no input use EmptyCommandParameter, while the new-project and open-by-file-name commands
 * take a string argument.
 */
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;

namespace Valrozo.LabelGen.Presentation
{
    public interface IProjectController
    {
        DelegateCommand<EmptyCommandParameter> CloseCurrentProjectCommand { get; }
        DelegateCommand<EmptyCommandParameter> ExitCommand { get; }
        DelegateCommand<string> NewProjectCommand { get; }
        DelegateCommand<EmptyCommandParameter> OpenProjectCommand { get; }
        DelegateCommand<string> OpenProjectWithFileNameCommand { get; }
        DelegateCommand<EmptyCommandParameter> SaveCurrentProjectAsCommand { get; }
        DelegateCommand<EmptyCommandParameter> SaveCurrentProjectCommand { get; }
        DelegateCommand<EmptyCommandParameter> ShowStartViewCommand { get; }
    }
}
