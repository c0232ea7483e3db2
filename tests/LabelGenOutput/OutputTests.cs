/*
 * xUnit tests of label printing and image output: spreading labels over sheets from a start cell,
 * checking a print template against the printer's margins and adjusting it, template ids, and the
 * pixel size the image output view model reports. Lengths are given in millimetres through the
 * repository's converter. Two do-nothing implementations of the view model's services let it be
 * built without real ones.
 */
using System;
using System.Linq;
using System.Windows;
using Valrozo.Infrastructure;
using Valrozo.LabelGen.Infrastructure;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation;
using Valrozo.LabelGen.Presentation.Printing;
using Xunit;

namespace Valrozo.Tests.LabelGenOutput
{
    public class OutputTests
    {
        private static Length Mm(double value)
        {
            // Lets templates and margins in the tests read in millimetres.
            return PrintTemplateRepository.GetLengthFromMilimeter(value);
        }

        private static PrintPageConfiguration Template(int columns, double labelWidth, double marginLeft, double marginTop, double padding = 0)
        {
            // Page size, label height and the other counts and margins are fixed; only the
            // columns, label width, left and top margins and the padding, the same on all four
            // sides, vary between tests.
            return new PrintPageConfiguration("id", "http://labels.example", "test", Mm(210), Mm(297), Mm(labelWidth), Mm(50),
                columns, 4, Mm(padding), Mm(padding), Mm(padding), Mm(padding), Mm(marginLeft), Mm(marginTop), Mm(0), Mm(0));
        }

        [Fact]
        public void PrintingFromAStartCellFillsTheRestOfThatSheetThenFullSheetsThenTheLastPartOfASheet()
        {
            // 3 x 4 sheet, start at column 2 of row 3: 2 + 3 labels fit on the first sheet.
            PaginatorResult result = new Paginator(3, 4).Divide(2, 3, 20);

            // After the first sheet's 5 labels, 20 - 5 = 15 remain: one full sheet of 12, then 3
            // on a third sheet.
            Assert.Equal(5, result.LabelsOnLeftoverPageCount);
            Assert.Equal(1, result.FullPageCount);
            Assert.Equal(3, result.LabelsOnIncompletePageCount);
            Assert.Equal(3, result.TotalPageCount);
            // Twelve labels from the first cell fill exactly one sheet, so no extra page is
            // counted.
            Assert.Equal(1, new Paginator(3, 4).Divide(1, 1, 12).TotalPageCount);
            // Column 4 lies outside a sheet of 3 columns, so the start cell is refused.
            Assert.Throws<InvalidOperationException>(() => new Paginator(3, 4).Divide(4, 1, 1));
        }

        [Fact]
        public void ATemplateWhoseLabelsDoNotFitIsRefusedAndOneInsideThePrinterMarginIsAdjusted()
        {
            // Three labels of 80 mm need 240 mm, wider than the 210 mm page, so building the
            // template throws.
            Assert.Throws<InvalidOperationException>(() => Template(3, 80, 5, 5));

            PrintPageConfiguration template = Template(2, 100, 2, 2, 1);
            Assert.True(template.FitsOnPageImageableArea(Mm(3), Mm(3)));
            Assert.False(template.FitsOnPageImageableArea(Mm(5), Mm(4)));

            // Adjusting yields a new template, leaving the one given unchanged, and the new one
            // keeps its id.
            PrintPageConfiguration adjusted = template.TryToAdjustToPageImageableArea(Mm(5), Mm(4));
            Assert.NotSame(template, adjusted);
            Assert.True(adjusted.FitsOnPageImageableArea(Mm(5), Mm(4)));
            Assert.Equal(template.Id, adjusted.Id);

            // Only the horizontal printer margin is exceeded: the top and bottom keep their padding.
            PrintPageConfiguration wideMargins = Template(2, 100, 2, 6, 1).TryToAdjustToPageImageableArea(Mm(5), Mm(4));
            Assert.True(wideMargins.FitsOnPageImageableArea(Mm(5), Mm(4)));
            // Lengths are compared in metres to 9 decimal places, since millimetre conversions in
            // floating point need not be exact.
            Assert.Equal(Mm(1).ValueInMeters, wideMargins.LabelPaddingTop.ValueInMeters, 9);
        }

        [Fact]
        public void EveryNewTemplateGetsItsOwnId()
        {
            // Each call builds a new template, and each must get a different id.
            string first = PrintTemplateRepository.CreateDefaultPrintTemplate().Id;
            string second = PrintTemplateRepository.CreateDefaultPrintTemplate().Id;

            Assert.NotEqual(first, second);
            Assert.NotEqual(Guid.Empty.ToString(), first);
        }

        [Fact]
        public void TheImageSizeInPixelsFollowsTheUnitAndTheResolution()
        {
            var viewModel = new ImageOutputViewModel(new FakeImageCreationService(), new FakeUserSession());

            // With inches chosen, a width of 2 at 600 dpi gives 2 x 600 = 1200 pixels; only the
            // width is checked, as the height is not set.
            viewModel.SelectedConvertor = viewModel.Convertors.OfType<InchMeasureUnitConvertor>().Single();
            viewModel.Width = 2;
            viewModel.SelectedResolution = viewModel.Resolutions.Single(option => option.ResolutionValue == 600);
            Assert.StartsWith("1200 x ", viewModel.SizeInPixelText);
        }

        [Fact]
        public void AWidthTypedInPixelsIsKeptAsTyped()
        {
            var viewModel = new ImageOutputViewModel(new FakeImageCreationService(), new FakeUserSession());

            // No unit is chosen here, so the width is read in the view model's initial unit and
            // must come back unchanged to 6 decimal places.
            viewModel.Width = 1000;
            Assert.Equal(1000, viewModel.Width, 6);
        }

        /// <summary>
        /// Empty methods: these tests only read sizes and never create or save an image.
        /// </summary>
        private class FakeImageCreationService : IImageCreationService
        {
            public void CreateAndCopyImageToClipboard(SafetyLabelData safetyLabelData, Size size)
            {
            }

            public void CreateAndSaveImage(SafetyLabelData safetyLabelData, Size size)
            {
            }
        }

        /// <summary>
        /// A session with no current project and no user; its event is never raised.
        /// </summary>
        private class FakeUserSession : IUserSession
        {
            public event EventHandler<CurrentProjectChangedEventArgs> CurrentProjectChanged;

            public Project CurrentProject { get; set; }

            public UserInfo UserInfo
            {
                get { return null; }
            }
        }
    }
}
