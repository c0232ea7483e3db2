/*
 * Groups application-wide Prism commands, such as showing the about, disclaimer, language
 * selection, help and registration windows; each takes EmptyCommandParameter because none needs an
 * argument.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI {
    using Microsoft.Practices.Prism.Commands;
    using Valrozo.Infrastructure;

    public interface IApplicationController {
        DelegateCommand<EmptyCommandParameter> ShowAboutWindowCommand { get; }

        DelegateCommand<EmptyCommandParameter> ShowEULACommand { get; }

        DelegateCommand<EmptyCommandParameter> ShowDisclaimerWindowCommand { get; }

        DelegateCommand<EmptyCommandParameter> ShowGuiLanguageSelectionWindowCommand { get; }

        DelegateCommand<EmptyCommandParameter> ShowHelpCommand { get; }

        DelegateCommand<EmptyCommandParameter> ShowRegistrationFormCommand { get; }
    }
}
