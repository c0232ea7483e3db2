/*
 * Serves preview canvases to callers. Page-configuration previews lay out a single page from the
 * configuration. Print previews lay out the whole document for a quantity and starting cell, then
 * show only the page of the first section. The error view needs no configuration.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Controls;

namespace Valrozo.LabelGen.Presentation.Printing
{
	public class PrintPreviewService
	{
		public Canvas CreatePageConfigurationErrorView()
		{
			return PageConfigurationPreviewEngine.CreateErrorView();
		}

		public Canvas CreatePageConfigurationPreview(Model.PrintPageConfiguration printPageConfiguration)
		{
			Contract.Requires(printPageConfiguration != null, "printPageConfiguration is null.");

			PageLayoutEngine layoutEngine = new PageLayoutEngine(printPageConfiguration);
			PageLayout pageLayout = layoutEngine.GetLayout();
			Canvas canvas = PageConfigurationPreviewEngine.CreatePageSetupPreview(pageLayout);

			return canvas;
		}

		public Canvas CreatePrintPreview(Model.PrintPageConfiguration printPageConfiguration, Int32 quantity = 1, Int32 startAtColumn = 1, Int32 startAtRow = 1)
		{
			Contract.Requires(printPageConfiguration != null, "printPageConfiguration is null.");
			Contract.Requires(quantity >= 1);
			Contract.Requires(startAtColumn >= 1);
			Contract.Requires(startAtRow >= 1);

			DocumentLayoutEngine layoutEngine = new DocumentLayoutEngine(printPageConfiguration);
			// The quantity and the starting column and row decide which cells hold labels. For
			// example, quantity 2 starting at column 2, row 1 fills the second and third
			// positions.
			DocumentLayout documentLayout = layoutEngine.GetLayout(quantity, startAtColumn, startAtRow);
			PageLayout pageLayout = GetPageLayoutOfFirstSection(documentLayout);
			
			return PrintPreviewEngine.CreatePrintPreview(pageLayout);
		}

		private static PageLayout GetPageLayoutOfFirstSection(DocumentLayout documentLayout)
		{
			// If the document has no sections, section is null and reading Layout throws.
			DocumentSection section = documentLayout.Sections.FirstOrDefault();
			return section.Layout;
		}
	}
}
