/*
 * Groups Prism commands for the project lifecycle: creating, opening, saving, closing and exiting.
 * Opening by file name takes the path as a string, while the other commands take
 * EmptyCommandParameter.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI {
    using Microsoft.Practices.Prism.Commands;
    using Valrozo.Infrastructure;

    public interface IProjectController {
        DelegateCommand<EmptyCommandParameter> CloseCurrentProjectCommand { get; }

        DelegateCommand<EmptyCommandParameter> ExitCommand { get; }

        DelegateCommand<EmptyCommandParameter> NewProjectCommand { get; }

        DelegateCommand<EmptyCommandParameter> OpenProjectCommand { get; }

        DelegateCommand<string> OpenProjectWithFileNameCommand { get; }

        DelegateCommand<EmptyCommandParameter> SaveCurrentProjectAsCommand { get; }

        DelegateCommand<EmptyCommandParameter> SaveCurrentProjectCommand { get; }

        /// <summary>
        /// Unlike the commands, closing the document is a direct call, and its bool result tells
        /// the caller whether the close went ahead.
        /// </summary>
        bool TryCloseCurrentDocument();
    }
}
