using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation.Printing
{
	/// <summary>
	/// Hands the print dialog the pages of a label print job: the document layout of the job
	/// (leftover page, full pages, incomplete page) unrolled into one page layout per printed page,
	/// each built by PrintPageEngine at PageSize.
	/// </summary>
	public class LabelPrintDocumentPaginator : DocumentPaginator
	{
		private readonly Boolean centerLabelInLabelArea;
		private readonly List<PageLayout> pageLayouts;
		private readonly Canvas safetyLabelCanvas;

		public LabelPrintDocumentPaginator(PrintPageConfiguration printPageConfiguration, Canvas safetyLabelCanvas, Int32 quantity, Int32 startAtColumn, Int32 startAtRow, Boolean centerLabelInLabelArea)
		{
			if (printPageConfiguration == null)
				throw new ArgumentNullException("printPageConfiguration", "printPageConfiguration is null.");
			if (safetyLabelCanvas == null)
				throw new ArgumentNullException("safetyLabelCanvas", "safetyLabelCanvas is null.");

			this.safetyLabelCanvas = safetyLabelCanvas;
			this.centerLabelInLabelArea = centerLabelInLabelArea;

			DocumentLayout documentLayout = new DocumentLayoutEngine(printPageConfiguration).GetLayout(quantity, startAtColumn, startAtRow);
			// A section stands for Quantity pages in a row with the same layout.
			pageLayouts = documentLayout.Sections.SelectMany(section => Enumerable.Repeat(section.Layout, section.Quantity)).ToList();
		}

		public override Boolean IsPageCountValid
		{
			get { return true; }
		}

		public override Int32 PageCount
		{
			get { return pageLayouts.Count; }
		}

		public override Size PageSize { get; set; }

		public override IDocumentPaginatorSource Source
		{
			get { return null; }
		}

		public override DocumentPage GetPage(Int32 pageNumber)
		{
			DocumentPage page = PrintPageEngine.CreatePage(pageLayouts[pageNumber], PageSize, safetyLabelCanvas, centerLabelInLabelArea);

			// The label canvas is no child of the page: the page's brushes show it only once it is
			// laid out, with the rotation CreatePage may have given it.
			safetyLabelCanvas.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
			safetyLabelCanvas.Arrange(new Rect(safetyLabelCanvas.DesiredSize));
			safetyLabelCanvas.UpdateLayout();

			return page;
		}
	}
}
