/*
 * View model for a dialog that edits one label print template: page size, margins, label size,
 * padding, and the grid of rows and columns. InitializeFrom loads a PrintPageConfiguration into
 * backing fields. After that, each property setter rebuilds the preview canvas, re-evaluates the
 * OK command and announces the error properties. ErrorMessage runs four layout checks on every
 * read, and its result decides whether a configuration can be built, whether OK is enabled and
 * whether the preview shows the layout or an error view. OK and Cancel both end editing through
 * FinishEditingEvent.
 */
using System;
using System.Linq;
using System.Text;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Printing;
using Valrozo.LabelGen.Presentation.Source.Viewers.LabelOutputView.Subs.PrintTemplateManagers;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.Infrastructure;

namespace Valrozo.LabelGen.Presentation
{
    public class PrintTemplateEditorModel : ViewModelBase
    {
        /// <summary>
        /// Raised by OnFinishEditingEvent, with true from the OK command and false from the Cancel
        /// command.
        /// </summary>
        public event EventHandler<FinishEditingEventArgs> FinishEditingEvent;

        /// <summary>
        /// Created once in the constructor and reused for every preview, error view or layout.
        /// </summary>
        private readonly PrintPreviewService printPreviewService;

        /// <summary>
        /// Template dimensions are held as Length objects; the public int properties below read and
        /// write them through ValueInConvertorUnit.
        /// </summary>
        private Length labelHeight;
        private Length labelPaddingBottom;
        private Length labelPaddingLeft;
        private Length labelPaddingRight;
        private Length labelPaddingTop;
        private Length labelWidth;
        private string name;
        /// <summary>
        /// Column and row counts are plain integers with no unit conversion.
        /// </summary>
        private int numberOfColumns;
        private int numberOfRows;
        private Length pageHeight;
        private Length pageMarginHorizontal;
        private Length pageMarginLeft;
        private Length pageMarginTop;
        private Length pageMarginVertical;
        private Length pageWidth;
        /// <summary>
        /// Backing field for PrintPreview; it is replaced on each rebuild and never edited in
        /// place.
        /// </summary>
        private Canvas printPreview;

        public PrintTemplateEditorModel()
        {
            printPreviewService = new PrintPreviewService();
            CancelCommand = new DelegateCommand<EmptyCommandParameter>(CancelCommandOnExecute);
            // OK can only run while the current values pass every layout check; UpdatePreview
            // raises CanExecuteChanged so the button state follows edits.
            OkCommand = new DelegateCommand<EmptyCommandParameter>(OkCommandOnExecute, OkCommandOnCanExecute);
        }

        #region View texts

        /// <summary>
        /// Captions are static and read straight from the resource class on each get, so they never
        /// change while the dialog is open.
        /// </summary>
        public static string CancelButtonCaption
        {
            get { return PrintTemplateEditorResource.CancelButtonCaption; }
        }

        public static string LabelHeigthCaption
        {
            get { return PrintTemplateEditorResource.LabelHeigthCaption; }
        }

        public static string LabelPaddingBottomCaption
        {
            get { return PrintTemplateEditorResource.LabelPaddingBottomCaption; }
        }

        public static string LabelPaddingLeftCaption
        {
            get { return PrintTemplateEditorResource.LabelPaddingLeftCaption; }
        }

        public static string LabelPaddingRigthCaption
        {
            get { return PrintTemplateEditorResource.LabelPaddingRigthCaption; }
        }

        public static string LabelPaddingTopCaption
        {
            get { return PrintTemplateEditorResource.LabelPaddingTopCaption; }
        }

        public static string LabelsCaption
        {
            get { return PrintTemplateEditorResource.LabelsCaption; }
        }

        public static string LabelWidthCaption
        {
            get { return PrintTemplateEditorResource.LabelWidthCaption; }
        }

        public static string NameCaption
        {
            get { return PrintTemplateEditorResource.NameCaption; }
        }

        public static string NumberOfColumnsCaption
        {
            get { return PrintTemplateEditorResource.NumberOfColumnCaption; }
        }

        public static string NumberofRowsCaption
        {
            get { return PrintTemplateEditorResource.NumberOfRowsCaption; }
        }

        public static string OKButtonCaption
        {
            get { return PrintTemplateEditorResource.OKButtonCaption; }
        }

        public static string PageFormatCaption
        {
            get { return PrintTemplateEditorResource.PageFormatcaption; }
        }

        public static string PageHeightCaption
        {
            get { return PrintTemplateEditorResource.PageHeightCaption; }
        }

        public static string PageMarginHorizontalCaption
        {
            get { return PrintTemplateEditorResource.PageMarginHorizontalCaption; }
        }

        public static string PageMarginLeftCaption
        {
            get { return PrintTemplateEditorResource.PageMarginLeftCaption; }
        }

        public static string PageMarginsCaption
        {
            get { return PrintTemplateEditorResource.PageMarginsCaption; }
        }

        public static string PageMarginTopCaption
        {
            get { return PrintTemplateEditorResource.PageMarginTopCaption; }
        }

        public static string PageMarginVerticalCaption
        {
            get { return PrintTemplateEditorResource.PageMarginVerticalCaption; }
        }

        public static string PageWidthCaption
        {
            get { return PrintTemplateEditorResource.PageWidthCaption; }
        }

        public static string PreviewCaption
        {
            get { return PrintTemplateEditorResource.PreviewCaption; }
        }

        public static string SettingsCaption
        {
            get { return PrintTemplateEditorResource.SettingsCaption; }
        }

        public static string WindowTitle
        {
            get { return PrintTemplateEditorResource.WindowTitle; }
        }
        #endregion View texts

        /// <summary>
        /// Ends editing with a false result, whatever the current values are.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> CancelCommand { get; private set; }

        /// <summary>
        /// Recomputed from the backing fields on every read, so it always reflects the latest
        /// edits. It returns null when all checks pass and one or more sentences otherwise.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                // Checks that left plus right padding fit inside the label width; the vertical
                // check below does the same for height.
                var horizontalPaddingInLabelIsOkayAssertion =
                    PrintPageConfiguration.HorizontalPaddingInLabelDoNotExceedLabelWidth(labelWidth, labelPaddingLeft,
                                                                                         labelPaddingRight);

                var verticalPaddingInLabelIsOkayAssertion =
                    PrintPageConfiguration.VerticalPaddingInLabelDoNotExceedLabelHeight(labelHeight, labelPaddingTop,
                                                                                         labelPaddingBottom);
                // The layout checks take the page size, label size, count, leading margin and the
                // margin between labels.
                var horizontalLabelLayoutIsOkayAssertion =
                    PrintPageConfiguration.LabelsFitHorizontallyOnPage(pageWidth, labelWidth,
                                                                       numberOfColumns, pageMarginLeft,
                                                                       pageMarginHorizontal);

                var verticalLabelLayoutIsOkayAssertion =
                    PrintPageConfiguration.LabelsFitVerticallyOnPage(pageHeight, labelHeight,
                                                                     numberOfRows, pageMarginTop,
                                                                     pageMarginVertical);

                // Null rather than an empty string marks a valid state;
                // CanCreatePrintPageConfigurationFromCurrentState tests for either.
                if (
                    horizontalPaddingInLabelIsOkayAssertion
                    && verticalPaddingInLabelIsOkayAssertion
                    && horizontalLabelLayoutIsOkayAssertion
                    && verticalLabelLayoutIsOkayAssertion
                    )
                    return null;

                StringBuilder errorMessageBuilder = new StringBuilder();

                // Messages are appended in a fixed order: horizontal padding, vertical padding,
                // horizontal layout, vertical layout. If only the first and fourth checks fail,
                // the result is the first sentence followed by the fourth.
                if (!horizontalPaddingInLabelIsOkayAssertion)
                    errorMessageBuilder.Append("Horizontale padding is groter dan breedte van etiket. ");
                if (!verticalPaddingInLabelIsOkayAssertion)
                    errorMessageBuilder.Append("Verticale padding is groter dan hoogte van etiket. ");
                if (!horizontalLabelLayoutIsOkayAssertion)
                    errorMessageBuilder.Append("De etiketten passen horizontaal niet op de pagina. ");
                if (!verticalLabelLayoutIsOkayAssertion)
                    errorMessageBuilder.AppendLine("De etiketten passen verticaal niet op de pagina.");

                return errorMessageBuilder.ToString();
            }
        }

        /// <summary>
        /// True whenever ErrorMessage is non-empty; UpdatePreview announces it together with
        /// ErrorMessage.
        /// </summary>
        public bool HasErrorMessage
        {
            get { return !CanCreatePrintPageConfigurationFromCurrentState; }
        }

        /// <summary>
        /// Set only from the loaded configuration and passed unchanged into any configuration built
        /// from this model.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// The getter casts the stored value to int. The setter writes into the existing Length and
        /// then refreshes the preview and validation. The other Length-backed properties follow the
        /// same pattern.
        /// </summary>
        public int LabelHeight
        {
            get { return (int)labelHeight.ValueInConvertorUnit; }
            set
            {
                labelHeight.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int LabelPaddingBottom
        {
            get { return (int)labelPaddingBottom.ValueInConvertorUnit; }
            set
            {
                labelPaddingBottom.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int LabelPaddingLeft
        {
            get { return (int)labelPaddingLeft.ValueInConvertorUnit; }
            set
            {
                labelPaddingLeft.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int LabelPaddingRight
        {
            get { return (int)labelPaddingRight.ValueInConvertorUnit; }
            set
            {
                labelPaddingRight.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int LabelPaddingTop
        {
            get { return (int)labelPaddingTop.ValueInConvertorUnit; }
            set
            {
                labelPaddingTop.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int LabelWidth
        {
            get { return (int)labelWidth.ValueInConvertorUnit; }
            set
            {
                labelWidth.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        /// <summary>
        /// Unlike the other setters, this one needs no conversion but still rebuilds the preview.
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                // A null or empty name is stored as "Untitled", so an edit can never leave the
                // name blank.
                if (String.IsNullOrEmpty(value))
                    value = "Untitled";
                name = value;
                UpdatePreview();
            }
        }

        public int NumberOfColumns
        {
            get { return numberOfColumns; }
            set
            {
                numberOfColumns = value;
                UpdatePreview();
            }
        }

        public int NumberOfRows
        {
            get { return numberOfRows; }
            set
            {
                numberOfRows = value;
                UpdatePreview();
            }
        }

        /// <summary>
        /// Ends editing with a true result; it can only run while
        /// CanCreatePrintPageConfigurationFromCurrentState holds.
        /// </summary>
        public DelegateCommand<EmptyCommandParameter> OkCommand { get; private set; }

        /// <summary>
        /// Like Id, it is loaded in SetProperties and carried through to the built configuration
        /// without being edited here.
        /// </summary>
        public string OrderURL { get; private set; }

        public int PageHeight
        {
            get { return (int)pageHeight.ValueInConvertorUnit; }
            set
            {
                pageHeight.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int PageMarginHorizontal
        {
            get { return (int)pageMarginHorizontal.ValueInConvertorUnit; }
            set
            {
                pageMarginHorizontal.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int PageMarginLeft
        {
            get { return (int)pageMarginLeft.ValueInConvertorUnit; }
            set
            {
                pageMarginLeft.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int PageMarginTop
        {
            get { return (int)pageMarginTop.ValueInConvertorUnit; }
            set
            {
                pageMarginTop.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int PageMarginVertical
        {
            get { return (int)pageMarginVertical.ValueInConvertorUnit; }
            set
            {
                pageMarginVertical.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        public int PageWidth
        {
            get { return (int)pageWidth.ValueInConvertorUnit; }
            set
            {
                pageWidth.ValueInConvertorUnit = value;
                UpdatePreview();
            }
        }

        /// <summary>
        /// The private setter lets only SetPrintPreview replace the canvas and notify the view.
        /// </summary>
        public Canvas PrintPreview
        {
            get { return printPreview; }
            private set
            {
                // Assigning the same canvas again raises no change notification.
                if (value == printPreview)
                    return;

                printPreview = value;
                FirePropertyChanged("PrintPreview");
            }
        }

        /// <summary>
        /// Runs all four checks through ErrorMessage each time it is read.
        /// </summary>
        private bool CanCreatePrintPageConfigurationFromCurrentState
        {
            get { return String.IsNullOrEmpty(ErrorMessage); }
        }

        /// <summary>
        /// Returns null when the values fail validation, so callers must check the result before
        /// using it.
        /// </summary>
        public PrintPageConfiguration CreatePrintPageConfigurationFromCurrentState()
        {
            if (CanCreatePrintPageConfigurationFromCurrentState)
            {
                // Copies each value into a local, then passes them to the constructor. The
                // constructor order (size, counts, padding, margins) differs from the field order.
                var id = Id;
                var url = OrderURL;
                var labelHeight = this.labelHeight;
                var labelPaddingBottom = this.labelPaddingBottom;
                var labelPaddingLeft = this.labelPaddingLeft;
                var labelPaddingRight = this.labelPaddingRight;
                var labelPaddingTop = this.labelPaddingTop;
                var labelWidth = this.labelWidth;
                var name = Name;
                var numberOfColumns = NumberOfColumns;
                var numberOfRows = NumberOfRows;
                var pageHeight = this.pageHeight;
                var pageMarginHorizontal = this.pageMarginHorizontal;
                var pageMarginLeft = this.pageMarginLeft;
                var pageMarginTop = this.pageMarginTop;
                var pageMarginVertical = this.pageMarginVertical;
                var pageWidth = this.pageWidth;
                return new PrintPageConfiguration(id, url, name, pageWidth, pageHeight, labelWidth, labelHeight,
                                                  numberOfColumns, numberOfRows, labelPaddingLeft, labelPaddingTop,
                                                  labelPaddingRight, labelPaddingBottom, pageMarginLeft, pageMarginTop,
                                                  pageMarginHorizontal, pageMarginVertical);
            }
            // SetPrintPreview treats this null as the signal to show the error view.
            return null;
        }

        /// <summary>
        /// Must run before edits, because the setters work on the Length objects that SetProperties
        /// assigns.
        /// </summary>
        public void InitializeFrom(PrintPageConfiguration printPageConfiguration)
        {
            // Fields are written directly, so no setter fires; the preview is then built once from
            // the complete state.
            SetProperties(printPageConfiguration);
            SetPrintPreview();
            // The view is bound before this runs; one notice for all refreshes its fields.
            FirePropertyChanged(null);
        }

        /// <summary>
        /// Virtual so a subclass can change how the result is delivered.
        /// </summary>
        public virtual void OnFinishEditingEvent(FinishEditingEventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            EventHandler<FinishEditingEventArgs> eventHandler = FinishEditingEvent;
            if (eventHandler != null)
                eventHandler(this, e);
        }

        private void CancelCommandOnExecute(EmptyCommandParameter args)
        {
            OnFinishEditingEvent(new FinishEditingEventArgs(false));
        }

        private bool OkCommandOnCanExecute(EmptyCommandParameter arg)
        {
            return CanCreatePrintPageConfigurationFromCurrentState;
        }

        private void OkCommandOnExecute(EmptyCommandParameter obj)
        {
            OnFinishEditingEvent(new FinishEditingEventArgs(true));
        }

        /// <summary>
        /// Builds either the layout preview or the error view, depending on whether the current
        /// values form a valid configuration.
        /// </summary>
        private void SetPrintPreview()
        {
            var printPageConfiguration = CreatePrintPageConfigurationFromCurrentState();

            if (printPageConfiguration == null)
                PrintPreview = printPreviewService.CreatePageConfigurationErrorView();
            else
                PrintPreview = printPreviewService.CreatePageConfigurationPreview(printPageConfiguration);
        }

        /// <summary>
        /// Copies every value from the configuration into the backing fields without running
        /// setters. The preview, the OK state and the notifications are left to the caller.
        /// </summary>
        private void SetProperties(PrintPageConfiguration printPageConfiguration)
        {
            // Written to the field, so the "Untitled" substitution in the Name setter does not
            // apply to a loaded name.
            name = printPageConfiguration.Name;
            Id = printPageConfiguration.Id;
            OrderURL = printPageConfiguration.OrderURL;
            labelHeight = printPageConfiguration.LabelHeight;
            labelPaddingBottom = printPageConfiguration.LabelPaddingBottom;
            labelPaddingLeft = printPageConfiguration.LabelPaddingLeft;
            labelPaddingRight = printPageConfiguration.LabelPaddingRight;
            labelPaddingTop = printPageConfiguration.LabelPaddingTop;
            labelWidth = printPageConfiguration.LabelWidth;
            numberOfColumns = printPageConfiguration.NumberOfColumns;
            numberOfRows = printPageConfiguration.NumberOfRows;
            pageHeight = printPageConfiguration.PageHeight;
            pageMarginHorizontal = printPageConfiguration.PageMarginHorizontal;
            pageMarginLeft = printPageConfiguration.PageMarginLeft;
            pageMarginTop = printPageConfiguration.PageMarginTop;
            pageMarginVertical = printPageConfiguration.PageMarginVertical;
            pageWidth = printPageConfiguration.PageWidth;
        }

        /// <summary>
        /// Called by every editable setter, so each single change refreshes the preview, the OK
        /// command and the error display together.
        /// </summary>
        private void UpdatePreview()
        {
            SetPrintPreview();
            // Without this, the OK button would keep the enabled state it had before the edit.
            OkCommand.RaiseCanExecuteChanged();

            // These two properties have no setters of their own, so they must be announced here
            // for bound views to re-read them.
            FirePropertyChanged("ErrorMessage");
            FirePropertyChanged("HasErrorMessage");
        }
    }
}
