namespace Valrozo.ecDeclare.Reporting {
	
	/// <summary>
	/// Options for the report process.
	/// </summary>
	public class ReportOptions {

		/// <summary>
		/// The watermark is on unless a caller turns it off.
		/// </summary>
		public ReportOptions() {
			DisplayWatermark = true;
		}

		/// <summary>
		/// Gets or sets flag for display watermark in report. 
		/// </summary>
		public bool DisplayWatermark { get; set; }
	}
}
