/*
 * Holds a generation result or an error message; HasErrors and HasResult report which of them is
 * set.
 */
namespace Valrozo.ecDeclare.Reporting {
	public class ReportGenerationResult<T>  where T : class{
		public string ErrorMessage { get; set; }

		public bool HasErrors {
			get {
				return !string.IsNullOrEmpty(ErrorMessage);
			}
		}

		public bool HasResult {
			get {
				return Result != null;
			}
		}


		public T Result { get; set; }
	}
}
