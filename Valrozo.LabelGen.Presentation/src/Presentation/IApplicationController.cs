/*
 * Declares four Prism commands that an implementing controller supplies for showing the about
 * window, EULA, help and registration form.
 */
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;

namespace Valrozo.LabelGen.Presentation
{
    public interface IApplicationController
    {
        /// <summary>
        /// Being get-only, each command is created by the implementation; callers can execute it
        /// but cannot replace it.
        /// </summary>
        DelegateCommand<EmptyCommandParameter> ShowAboutWindowCommand { get; }
        DelegateCommand<EmptyCommandParameter> ShowEULACommand { get; }
        /// <summary>
        /// These commands take no caller data, only an EmptyCommandParameter.
        /// </summary>
        DelegateCommand<EmptyCommandParameter> ShowHelpCommand { get; }
        DelegateCommand<EmptyCommandParameter> ShowRegistrationFormCommand { get; }
    }
}
