/*
 * Declares a source that supplies a list of GUI language options.
 */
using System.Collections.Generic;

namespace Valrozo.Infrastructure
{
    public interface IAvailableGuiLanguagesRepository
    {
        IList<GuiLanguageOption> GetLanguages();
    }
}
