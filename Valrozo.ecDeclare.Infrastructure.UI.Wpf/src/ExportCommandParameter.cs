/*
 * Carries the file extension an export command should use; it cannot change after construction.
 */
namespace Valrozo.ecDeclare.Infrastructure.UI {
    public class ExportCommandParameter {

        public string FileExtension { get; private set; }

        public ExportCommandParameter(string fileExtension) {
            FileExtension = fileExtension;
        }
    }
}
