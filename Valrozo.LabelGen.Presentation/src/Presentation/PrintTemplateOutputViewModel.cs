/*
 * Backs a print screen. It loads print templates into a CollectionView, follows the current
 * template, and rebuilds the preview canvas and page count text whenever the quantity or the start
 * row or column changes. A change of current template resets both start positions to 1, takes
 * their maximums from the template's column and row counts, creates the Paginator that the page
 * count depends on, and refreshes every binding. The print command hands the current template,
 * quantity, start position and centring flag to PrintService. A confirmed template manager dialog
 * reloads the templates and keeps the earlier selection by id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Presentation.Printing;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
	public class PrintTemplateOutputViewModel : ViewModelBase
	{
		#region Fields

		private readonly Func<PrintTemplatemanager> getPrintTemplatemanager;
		private readonly PrintPreviewService printPreviewService;
		private readonly PrintService printService;

		private string pageCount;
		private int quantity;
		private int startAtColumn;
		private int startAtColumnMax;
		private int startAtRow;
		private int startAtRowMax;
		private Paginator paginator;
		private System.Windows.Controls.Canvas printPreview;
		private System.Windows.Data.CollectionView printTemplates;

		#endregion Fields

		public PrintTemplateOutputViewModel(
			PrintService printService,
			PrintPreviewService printPreviewService,
			Func<PrintTemplatemanager> getPrintTemplateManagerView
			)
		{
			if (printService == null) throw new ArgumentNullException("printService", "printService is null.");
			if (printPreviewService == null) throw new ArgumentNullException("printPreviewService", "printPreviewService is null.");
			if (getPrintTemplateManagerView == null) throw new ArgumentNullException("getPrintTemplateManagerView", "getPrintTemplateManagerView is null.");

			// The fields are written directly rather than through the properties, because those
			// setters call UpdatePrintPreview, which reads PrintTemplates, and PrintTemplates is
			// still null here.
			quantity = 1;

			startAtColumn = 1;
			startAtRow = 1;
			startAtColumnMax = 1;
			startAtRowMax = 1;

			this.printService = printService;
			this.printPreviewService = printPreviewService;
			this.getPrintTemplatemanager = getPrintTemplateManagerView;

			// default setting of center label command parameter
			this.CenterLabel = true;

			// Assigning the view selects a template and builds the first preview, so the services
			// must already be stored above.
			this.PrintTemplates = LoadAndSetPrintTemplates();

			this.PrintCommand = new DelegateCommand<EmptyCommandParameter>(this.OnPrintCommandExecute, this.OnPrintCommandCanExecute);
			this.ShowPrintTemplateManagerCommand = new DelegateCommand<PrintPageConfiguration>(this.OnShowPrintTemplateManagerCommandExecute);
            this.NavigateToUrlCommand = new DelegateCommand<string>(this.NavigateToUrlCommandOnExecute);
		}

		#region Properties

        public static string HeaderCaption { get { return PrintTemplateOutputResource.HeaderCaption; } }

        public static string HeaderInfo { get { return PrintTemplateOutputResource.TabCaption; } }

        public static string LabelsCaption { get { return PrintTemplateOutputResource.LabelsCaption; } }
        public static string PrintCommandCaption { get { return PrintTemplateOutputResource.PrintCommandCaption; } }

		public static string QuantityCaption { get { return PrintTemplateOutputResource.QuantityCaption; } }

		public static string ShowPrintTemplateManagerCommandCaption { get { return PrintTemplateOutputResource.ShowPrintTemplateManagerCommandCaption; } }

		public static string StartAtColumnCaption { get { return PrintTemplateOutputResource.StartAtColumnCaption; } }

		public static string StartAtRowCaption { get { return PrintTemplateOutputResource.StartRowCaption; } }

		public static string CenterLabelCaption { get { return PrintTemplateOutputResource.CenterLabelCaption; } }

        public DelegateCommand<string> NavigateToUrlCommand { get; private set; }

        public string OrderWebsiteURL { get { return this.SelectedPrintTemplate.OrderURL; } }

        /// <summary>
        /// Formats the caption with the current template's name. The setter discards any value, and
        /// updates reach the view through the notification raised on a template change.
        /// </summary>
        public string OrderWebsiteDisplayURL 
        { 
            get 
            {
                return string.Format(PrintTemplateOutputResource.OrderWebsiteURLCaption, this.SelectedPrintTemplate.Name);
            }
            set
            { }
        }

        public string PageCount
		{
			get
			{
				return this.pageCount;
			}

			set
			{
				if (this.pageCount == value)
				{
					return;
				}

				this.pageCount = value;
				this.FirePropertyChanged("PageCount");

				// UpdatePrintPreview assigns PageCount again with the same value, so the equality
				// check stops the re-entry after one extra preview.
				this.UpdatePrintPreview();
			}
		}

		public DelegateCommand<EmptyCommandParameter> PrintCommand { get; private set; }

		public System.Windows.Controls.Canvas PrintPreview
		{
			get
			{
				return this.printPreview;
			}

			private set
			{
				if (value == this.printPreview)
				{
					return;
				}

				this.printPreview = value;
				this.FirePropertyChanged("PrintPreview");
			}
		}

		public System.Windows.Data.CollectionView PrintTemplates
		{
			get
			{
				return this.printTemplates;
			}

			set
			{
				if (value == this.printTemplates)
				{
					return;
				}

				// The current template's id is kept so the same template can be selected again in
				// the new view. The handler is detached from the old view so that view no longer
				// drives this model.
				string currentSelectedItemId = null;
				if (this.printTemplates != null)
				{
					var currentSelectedPrintTemplate = this.printTemplates.CurrentItem as PrintPageConfiguration;
					currentSelectedItemId = currentSelectedPrintTemplate == null ? null : currentSelectedPrintTemplate.Id;

					this.printTemplates.CurrentChanged -= this.PrintTemplates_CurrentChanged;
				}

				this.printTemplates = value;

				if (this.printTemplates == null)
				{
					return;
				}

				// Hooked so that each later change of the current item runs the range reset and
				// preview for that item.
				this.printTemplates.CurrentChanged += this.PrintTemplates_CurrentChanged;

				IEnumerable<PrintPageConfiguration> printTemplateAsEnumerable = this.printTemplates.SourceCollection as IEnumerable<PrintPageConfiguration>;

				// The template with the remembered id is selected; with no id, or no match, the
				// first template is selected.
				PrintPageConfiguration itemToMoveTo = null;
				if (!string.IsNullOrEmpty(currentSelectedItemId))
				{
					itemToMoveTo = printTemplateAsEnumerable
						.FirstOrDefault(x => x.Id == currentSelectedItemId);

				}

				if (itemToMoveTo == null)
				{
					this.printTemplates.MoveCurrentToFirst();
				}
				else
				{
					this.printTemplates.MoveCurrentTo(itemToMoveTo);
				}

				// A new view already stands on its first item, so moving there raises no
				// CurrentChanged; the range reset and preview are run here for that case.
				this.PrintTemplates_CurrentChanged(this, EventArgs.Empty);

                this.FirePropertyChanged("PrintTemplates");
			}
		}

		public int Quantity
		{
			get
			{
				return this.quantity;
			}

			set
			{
				if (this.quantity == value)
				{
					return;
				}

				this.quantity = value;
				this.FirePropertyChanged("Quantity");

				this.UpdatePrintPreview();
			}
		}

		public bool CenterLabel { get; set; }

		/// <summary>
		/// Null when there is no view or its current item is not a PrintPageConfiguration, for
		/// instance when the list is empty.
		/// </summary>
		public PrintPageConfiguration SelectedPrintTemplate
		{
			get
			{
				if (this.PrintTemplates == null)
				{
					return null;
				}

				return this.PrintTemplates.CurrentItem as PrintPageConfiguration;
			}
		}

		public DelegateCommand<PrintPageConfiguration> ShowPrintTemplateManagerCommand { get; private set; }

		public int StartAtColumn
		{
			get
			{
				return this.startAtColumn;
			}

			set
			{
				if (this.startAtColumn == value)
				{
					return;
				}

				this.startAtColumn = value;
				this.FirePropertyChanged("StartAtColumn");

				this.UpdatePrintPreview();
			}
		}

		/// <summary>
		/// This is only an upper bound exposed for binding; nothing in this class clamps
		/// StartAtColumn to it.
		/// </summary>
		public int StartAtColumnMax
		{
			get
			{
				return this.startAtColumnMax;
			}

			set
			{
				if (this.startAtColumnMax == value)
				{
					return;
				}

				this.startAtColumnMax = value;
				this.FirePropertyChanged("StartAtColumnMax");
			}
		}

		public int StartAtRow
		{
			get
			{
				return this.startAtRow;
			}

			set
			{
				if (this.startAtRow == value)
				{
					return;
				}

				this.startAtRow = value;
				this.FirePropertyChanged("StartAtRow");

				this.UpdatePrintPreview();
			}
		}

		public int StartAtRowMax
		{
			get
			{
				return this.startAtRowMax;
			}

			set
			{
				if (this.startAtRowMax == value)
				{
					return;
				}

				this.startAtRowMax = value;
				this.FirePropertyChanged("StartAtRowMax");
			}
		}

		#endregion Properties

		#region Methods
        /// <summary>
        /// Each call wraps the repository's list in a new CollectionView, so assigning the result
        /// to PrintTemplates always passes the setter's reference check.
        /// </summary>
        public static System.Windows.Data.CollectionView LoadAndSetPrintTemplates()
		{
            IList<PrintPageConfiguration> printTemplates = PrintTemplateRepository.LoadPrintTemplates(true);
            var printTemplatesCollectionView = new System.Windows.Data.CollectionView(printTemplates);
			return printTemplatesCollectionView;
		}

        /// <summary>
        /// The argument is used as the process file name. Any exception is swallowed, so a failed
        /// start leaves the view as it was.
        /// </summary>
        public void NavigateToUrlCommandOnExecute(string args)
        {
            try
            {
                Process.Start(new ProcessStartInfo(args));
            }
            catch { }
        }

		/// <summary>
		/// Enabled only when there is a current template and the quantity is at least 1.
		/// </summary>
		public bool OnPrintCommandCanExecute(EmptyCommandParameter parameter)
		{
			return this.SelectedPrintTemplate != null && this.Quantity > 0;
		}

		public void OnPrintCommandExecute(EmptyCommandParameter parameter)
		{
			this.printService.Print(this.SelectedPrintTemplate, this.Quantity, this.StartAtColumn, this.StartAtRow, this.CenterLabel);
		}

		/// <summary>
		/// A null template is ignored. Otherwise the dialog from the factory opens with the given
		/// template selected, and only a true result reloads the templates, keeping the current
		/// selection by id.
		/// </summary>
		public void OnShowPrintTemplateManagerCommandExecute(PrintPageConfiguration parameter)
		{
			if (parameter == null)
			{
				return;
			}

			PrintTemplatemanager printTemplateManager = this.getPrintTemplatemanager();
			var dataContext = printTemplateManager.DataContext as PrintTemplateManagerModel;

			dataContext.SetSelectedPrintTemplate(parameter.Id);

			bool? result = printTemplateManager.ShowDialog();
			if (result.HasValue && result.Value)
			{
				this.PrintTemplates = LoadAndSetPrintTemplates();
			}
		}

		/// <summary>
		/// The range reset runs first because it creates the Paginator and resets the start
		/// positions that UpdatePrintPreview reads.
		/// </summary>
		private void PrintTemplates_CurrentChanged(object sender, EventArgs e)
		{
			this.SetRangeOfQuantityAndStartPositions();
			this.UpdatePrintPreview();
            this.FirePropertyChanged("OrderWebsiteDisplayURL");
		}

		/// <summary>
		/// The fields are set without their setters so no preview is built for each value, and the
		/// single FirePropertyChanged(null) then refreshes every bound property. With no current
		/// template, only the start positions are reset and nothing is announced.
		/// </summary>
		private void SetRangeOfQuantityAndStartPositions()
		{
			// Reset the start at row/column values
			this.startAtColumn = 1;
			this.startAtRow = 1;

			var printTemplate = this.PrintTemplates.CurrentItem as PrintPageConfiguration;
			if (printTemplate == null)
			{
				return;
			}

			this.startAtColumnMax = printTemplate.NumberOfColumns;
			this.startAtRowMax = printTemplate.NumberOfRows;

			this.paginator = new Paginator(printTemplate.NumberOfColumns, printTemplate.NumberOfRows);

			// Force refresh
			this.FirePropertyChanged(null);
		}

		/// <summary>
		/// Does nothing without a current template. Otherwise the page total comes from the
		/// Paginator for the start position and quantity. The postfix is added unless the total is
		/// exactly 1, so 1 gives no postfix and 3 gives the plural one. Setting PageCount re-enters
		/// this method.
		/// </summary>
		private void UpdatePrintPreview()
		{
			var printTemplate = this.PrintTemplates.CurrentItem as PrintPageConfiguration;
			if (printTemplate == null)
			{
				return;
			}

			this.PrintPreview = this.printPreviewService.CreatePrintPreview(printTemplate, this.Quantity, this.StartAtColumn, this.StartAtRow);

			int totalPages = this.paginator.Divide(this.StartAtColumn, this.StartAtRow, this.Quantity).TotalPageCount;
			this.PageCount = string.Format(
				PrintTemplateOutputResource.TotalPagesFormatString, 
				totalPages,
				totalPages != 1 ? PrintTemplateOutputResource.TotalPagesMultiplePagesPostfix : string.Empty);
		}

		#endregion Methods
	}
}
