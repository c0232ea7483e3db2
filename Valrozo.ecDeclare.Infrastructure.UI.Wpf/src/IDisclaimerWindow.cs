/*
 * Lets callers show a disclaimer modally and read its nullable dialog result.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI {
    public interface IDisclaimerWindow {
        bool? ShowDialog();
    }
}
