namespace Valrozo.ecDeclare.Reporting {
	/// <summary>
	/// Outcome of saving a report and opening the saved file.
	/// </summary>
	public class SaveReportResult {
		public string ErrorMessage { get; set; }

		public bool HasErrors {
			get {
				return !string.IsNullOrEmpty(ErrorMessage);
			}
		}

		public bool IsSaved { get; set; }

		public bool IsStarted { get; set; }
	}
}
