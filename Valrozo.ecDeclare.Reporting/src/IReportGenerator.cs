namespace Valrozo.ecDeclare.Reporting {
	/// <summary>
	/// Generates a report document of type T from a template and the report data, and saves it.
	/// </summary>
	public interface IReportGenerator<T> where T : class {
		ReportGenerationResult<T> Generate(string templateFileName, ReportData data);

		SaveReportResult Save(T document, string targetFileName);
	}
}
