/*
 * Prints the current project's safety label onto label sheets. The service follows the session's
 * active project through its change event and builds an output canvas bound to a data context. It
 * then shows the print dialog. When the user confirms, it fits the page configuration to the
 * printer's printable area, picks a page size and hands a paginator to the dialog. Lengths are
 * held in metres, printer values are in device-independent pixels, and the shared converters
 * translate between them.
 */
#region Using Directives

using System;
using System.Diagnostics.Contracts;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Model;
using DeviceIndependentPixelsMeasureUnitConvertor = Valrozo.LabelGen.Model.DeviceIndependentPixelsMeasureUnitConvertor;
using PrintDialog = System.Windows.Controls.PrintDialog;

#endregion

namespace Valrozo.LabelGen.Presentation.Printing
{
	public class PrintService
	{
		private static readonly DeviceIndependentPixelsMeasureUnitConvertor dipConverter = new DeviceIndependentPixelsMeasureUnitConvertor();
		private static readonly MillimeterMeasureUnitConvertor mmConverter = new MillimeterMeasureUnitConvertor();

		private readonly ILabelCanvasService labelCanvasService;
		private readonly UserInfo userInfo;

		/// <summary>
		/// OnCurrentProjectChanged replaces this field, and the label-building Print overload reads
		/// it at call time.
		/// </summary>
		private Project activeProject;
		
		/// <summary>
		/// This constructor leaves the canvas service, user info and project null. Only the Print
		/// overload that receives a ready canvas avoids them.
		/// </summary>
		public PrintService()
		{
		}

		public PrintService(ILabelCanvasService labelCanvasService, IUserSession userSession)
		{
			if (labelCanvasService == null) throw new ArgumentNullException("labelCanvasService", "labelCanvasService is null.");
			if (userSession == null) throw new ArgumentNullException("userSession", "userSession is null.");

			this.labelCanvasService = labelCanvasService;
			userInfo = userSession.UserInfo;
			activeProject = userSession.CurrentProject;

			// The session keeps a reference to this service through the handler for as long as it
			// stays subscribed.
			userSession.CurrentProjectChanged += OnCurrentProjectChanged;
		}

		public void Print(PrintPageConfiguration printPageConfiguration, Int32 quantity, Int32 startAtColumn, Int32 startAtRow, Boolean centerLabelInLabelArea)
		{
			Contract.Requires(printPageConfiguration != null, "printPageConfiguration is null.");
			Contract.Requires(quantity >= 1);
			Contract.Requires(startAtColumn >= 1);
			Contract.Requires(startAtColumn <= printPageConfiguration.NumberOfColumns);
			Contract.Requires(startAtRow >= 1);
			Contract.Requires(startAtRow <= printPageConfiguration.NumberOfRows);

			// The label is built from whichever project is active at the moment of the call.
			Print(printPageConfiguration, CreateLabel(), quantity, startAtColumn, startAtRow, centerLabelInLabelArea);
		}

		public void Print(PrintPageConfiguration printPageConfiguration, Canvas safetyLabelCanvas, Int32 quantity, Int32 startAtColumn, Int32 startAtRow, Boolean centerLabelInLabelArea)
		{
			Contract.Requires(printPageConfiguration != null, "printPageConfiguration is null.");
			Contract.Requires(safetyLabelCanvas != null, "safetyLabelCanvas is null.");
			Contract.Requires(quantity >= 1);
			Contract.Requires(startAtColumn >= 1);
			Contract.Requires(startAtColumn <= printPageConfiguration.NumberOfColumns);
			Contract.Requires(startAtRow >= 1);
			Contract.Requires(startAtRow <= printPageConfiguration.NumberOfRows);

			PrintDialog printDialog = new PrintDialog();
			Boolean? printDialogResult = printDialog.ShowDialog();
			// ShowDialog returns a nullable bool, and only an explicit true proceeds. Cancelling
			// prints nothing.
			if (printDialogResult.HasValue && printDialogResult.Value)
			{
				PageImageableArea pageImageableArea = GetPageImageableArea(printDialog);
				// When no printable-area data is available, the configuration is used unchanged.
				if (pageImageableArea != null)
					printPageConfiguration = AdjustToPageImageableAreaWhenRequired(pageImageableArea, printPageConfiguration);

				PageMediaSize pageMediaSize = printDialog.PrintTicket.PageMediaSize;
				// A missing dimension becomes 0. For example, a width of 816 with no height gives
				// 816×0, which fails the next check.
				Size pageSize = new Size(pageMediaSize.Width ?? 0, pageMediaSize.Height ?? 0);

				if (!pageSize.WidthAndHeightAreGreaterThanZero())
				{
					// In the fallback, both dimensions come from the configuration, converted from
					// metres to device-independent pixels.
					pageSize = new Size(GetValueInDip(printPageConfiguration.PageWidth), GetValueInDip(printPageConfiguration.PageHeight));
				}

				LabelPrintDocumentPaginator paginator = new LabelPrintDocumentPaginator(printPageConfiguration, safetyLabelCanvas, quantity, startAtColumn, startAtRow, centerLabelInLabelArea);
				paginator.PageSize = pageSize;
				// The paginator supplies the pages, and "LabelGen" is the job description the
				// print queue shows.
				printDialog.PrintDocument(paginator, "LabelGen");
			}
		}

		protected Visual CreateLabel(SafetyLabelData safetyLabelData, Point origin, Size maxSize, LabelBuilderMode buildMode)
		{
			LabelDataContext labelDataContext = new LabelDataContext(safetyLabelData, userInfo);
			Canvas labelCanvas = labelCanvasService.GetLabelCanvas(safetyLabelData.PanelLayout, buildMode);
			labelCanvas.DataContext = labelDataContext;

			Size labelSize = new Size(labelCanvas.Width, labelCanvas.Height);
			// The uniform scale keeps the aspect ratio. For example, a 400×200 label with a
			// 100×100 limit gives min(0.25, 0.5) = 0.25, which yields 100×50.
			Double scale = Math.Min(maxSize.Width / labelSize.Width, maxSize.Height / labelSize.Height);

			if (origin.X != 0 || origin.Y != 0)
			{
				labelCanvas.Margin = new Thickness(origin.X, origin.Y, 0d, 0d);
			}

			labelCanvas.LayoutTransform = new ScaleTransform(scale, scale);

			// The canvas sits in no window, so measure, arrange and update force the layout needed
			// before it renders.
			labelCanvas.Measure(labelSize);
			labelCanvas.Arrange(new Rect(new Point(0, 0), maxSize));
			labelCanvas.UpdateLayout();

			return labelCanvas;
		}

		private static PrintPageConfiguration AdjustToPageImageableAreaWhenRequired(PageImageableArea pageImageableArea, PrintPageConfiguration printPageConfiguration)
		{
			// PageImageableArea reports values in device independent pixels; the origin of its
			// printable area is the printer's margin, converted to metres for Length.
			Length printerMarginHorizontal = new Length(dipConverter.ConvertToMetres(pageImageableArea.OriginWidth));
			Length printerMarginVertical = new Length(dipConverter.ConvertToMetres(pageImageableArea.OriginHeight));

			Boolean isImageableAreaSufficient = printPageConfiguration.FitsOnPageImageableArea(printerMarginHorizontal, printerMarginVertical);
			if (isImageableAreaSufficient)
				return printPageConfiguration;

			PrintPageConfiguration adjustedPrintPageConfiguration = printPageConfiguration.TryToAdjustToPageImageableArea(new Length(dipConverter.ConvertToMetres(pageImageableArea.OriginWidth)), new Length(dipConverter.ConvertToMetres(pageImageableArea.OriginHeight)));

			// This is a reference comparison: the message appears only when the adjustment
			// returned a different configuration object.
			if (adjustedPrintPageConfiguration != printPageConfiguration)
			{
				// The message shows the printer's margins in millimetres.
				String message = String.Format(PrintServiceResource.TemplateAdjustedMessage, mmConverter.ConvertFromMetres(printerMarginHorizontal.ValueInMeters), mmConverter.ConvertFromMetres(printerMarginVertical.ValueInMeters));
				MessageBox.Show(message, PrintServiceResource.TemplateAdjustedCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}

			return adjustedPrintPageConfiguration;
		}

		private static PageImageableArea GetPageImageableArea(PrintDialog printDialog)
		{
			// Each missing piece returns null, which makes the caller skip the printable-area
			// adjustment.
			if (printDialog == null)
				return null;
			if (printDialog.PrintQueue == null)
				return null;
			PrintCapabilities printCapabilities = printDialog.PrintQueue.GetPrintCapabilities();
			if (printCapabilities == null)
				return null;
			return printCapabilities.PageImageableArea;
		}

		private static Double GetValueInDip(Length value)
		{
			return dipConverter.ConvertFromMetres(value.ValueInMeters);
		}

		private Canvas CreateLabel()
		{
			// If no project is active, activeProject is null and this read throws.
			SafetyLabelData safetyLabelData = activeProject.Data;
			LabelBuilderMode buildModeForOutput = LabelBuilderMode.Output;
			Canvas canvas = labelCanvasService.GetLabelCanvas(safetyLabelData.PanelLayout, buildModeForOutput);
			canvas.DataContext = new LabelDataContext(safetyLabelData, userInfo);

			return canvas;
		}

		private void OnCurrentProjectChanged(Object s, CurrentProjectChangedEventArgs e)
		{
			// Only the field changes here; the next Print call picks up the new project.
			activeProject = e.NewProject;
		}
	}
}
