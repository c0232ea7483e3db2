/*
 * Lets callers show the about dialog modally and read its nullable dialog result.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI.Wpf {
    public interface IAboutForm {
        bool? ShowDialog();
    }
}
