using System.Collections.Generic;

using Valrozo.ecDeclare.Model;

namespace Valrozo.ecDeclare.Reporting {
	/// <summary>
	/// Everything a report is built from: the declaration, the languages to write it in (one
	/// part each, CurrentLanguage being the one being written), who it is made for and how.
	/// </summary>
	public class ReportData {
		public Language CurrentLanguage { get; set; }

		public DeclarationReportModel DeclarationReportModel { get; set; }

		public ICollection<Language> Languages { get; set; }

		public ReportInformation ReportInformation { get; set; }

		public ReportOptions ReportOptions { get; set; }
	}

	/// <summary>
	/// The licensee and the program, written into the document properties.
	/// </summary>
	public class ReportInformation {
		public string GeneratorName { get; set; }

		public string LicenceCompany { get; set; }

		public string LicencePerson { get; set; }
	}
}
