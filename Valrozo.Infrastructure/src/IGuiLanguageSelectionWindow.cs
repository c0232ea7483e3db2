/*
 * Abstracts a window whose ShowDialog call returns a nullable boolean result.
 */
namespace Valrozo.Infrastructure
{
    public interface IGuiLanguageSelectionWindow
    {
        bool? ShowDialog();
    }
}
