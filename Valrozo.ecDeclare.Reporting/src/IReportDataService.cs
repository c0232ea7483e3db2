namespace Valrozo.ecDeclare.Reporting {
	/// <summary>
	/// Supplies the data a report is generated from.
	/// </summary>
	public interface IReportDataService {
		ReportData GetReportGeneratorData();
	}
}
