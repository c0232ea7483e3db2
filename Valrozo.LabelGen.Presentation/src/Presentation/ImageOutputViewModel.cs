/*
 * Lets the user choose a physical size, unit and resolution for rendering the current project's
 * label as an image, either saved to a file or copied to the clipboard. The view model follows the
 * user session's current project and recomputes the panel aspect ratio whenever that project or
 * its data changes. Width and height are held as two Length objects in one shared unit, and
 * editing either side rescales the other through that ratio. A pixel convertor tied to the
 * selected resolution turns both lengths into the pixel size passed to the image creation service.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using Valrozo.LabelGen.Infrastructure.UI;
    using Valrozo.Infrastructure;
    using Valrozo.LabelGen.Model;
    using Microsoft.Practices.Prism.Commands;

    public class ImageOutputViewModel : ViewModelBase
    {
        private readonly IImageCreationService imageCreationService;
        /// <summary>
        /// Listed in Convertors and kept in step with SelectedResolution, so every pixel value uses
        /// the chosen resolution.
        /// </summary>
        private readonly PixelsMeasureUnitConvertor pixelUnitConvertor;
        private Project currentProject;
        private Length labelHeight;
        private Length labelWidth;
        private ILengthConvertor selectedConvertor;
        private ResolutionOption selectedResolution;
        /// <summary>
        /// Panel width divided by panel height. It is 0 when there is no project, no layout or no
        /// usable size, and then both coercions yield zero.
        /// </summary>
        private double ratio;        

        public ImageOutputViewModel(IImageCreationService imageCreationService, IUserSession userSession)
        {            
            Contract.Requires(imageCreationService != null, "imageCreationService is null.");
            Contract.Requires(userSession != null, "userSession is null.");

            // The handler also attaches to each new project's DataChanged, so the ratio and size
            // follow later edits to the project.
            userSession.CurrentProjectChanged += OnCurrentProjectChanged;            
            
            this.imageCreationService = imageCreationService;
            OutputCommand = new DelegateCommand<EmptyCommandParameter>(OnOutputCommandExecute, OnCanOutputCommand);

            pixelUnitConvertor = new PixelsMeasureUnitConvertor();
            pixelUnitConvertor.Resolution = 300;
            Resolutions = new ReadOnlyCollection<ResolutionOption>(new List<ResolutionOption>
            {
                new ResolutionOption(72, ImageOutputViewResource.ResolutionWeb),
                new ResolutionOption(200, ImageOutputViewResource.ResolutionPrintLow),
                new ResolutionOption(300, ImageOutputViewResource.ResolutionPrintMedium),
                new ResolutionOption(600, ImageOutputViewResource.ResolutionPrintHigh)
            });
            // Going through the setter rather than the field also pushes 300 into the pixel
            // convertor. It can run this early because the setter does not touch the lengths,
            // which do not exist yet.
            SelectedResolution = Resolutions.First(x => x.ResolutionValue == 300);
                        
            Convertors = new ReadOnlyCollection<ILengthConvertor>(new List<ILengthConvertor>
            {
               new MillimeterMeasureUnitConvertor(), 
               new CentimeterMeasureUnitConvertor(), 
               new InchMeasureUnitConvertor(),
               pixelUnitConvertor
            });
            // Assigned to the field, not the property, because the setter calls SetConvertor on
            // both lengths, which stay null until the next line.
            selectedConvertor = pixelUnitConvertor;

            // Two separate Length objects are needed so that coercing one side never overwrites
            // the other. The height is the first argument.
            SetLabelWidthAndLabelHeightObjects(new Length(SelectedConvertor), new Length(SelectedConvertor));
        }

        public static string AdvancedSettingsCaption { get { return ImageOutputViewResource.AdvancedSettings; } }

        public static string HeightCaption { get { return ImageOutputViewResource.Label_Content3; } }

        public static string SettingsCaption { get { return ImageOutputViewResource.GroupBox_Header1; } }

        public static string SizeInPixelCaption { get { return ImageOutputViewResource.Label_Content4; } }

        public static string UnitCaption { get { return ImageOutputViewResource.Label_Content1; } }

        public static string WidthCaption { get { return ImageOutputViewResource.Label_Content2; } }

        public ReadOnlyCollection<ILengthConvertor> Convertors { get; private set; }

        public string HeaderInfo
        {
            get
            {
                // Any mode other than File or Clipboard throws NotSupportedException;
                // OutputCommandTitle follows the same rule.
                switch (OutputMode)
                {
                    case ImageOutputMode.File: return ImageOutputViewResource.ExportTabItem;                        
                    case ImageOutputMode.Clipboard: return ImageOutputViewResource.ClipboardTabItem;
                    default: throw new NotSupportedException();
                }
            }
        }

        public double Height
        {
            get { return LabelHeight.ValueInConvertorUnit; }
            set
            {
                if (value == LabelHeight.ValueInConvertorUnit)
                {
                    return;
                }
                // The value is in the selected unit. CoerceWidth then derives the width from its
                // meters value: ratio 2 and height 0.05 m give width 0.1 m.
                LabelHeight.ValueInConvertorUnit = value;
                CoerceWidth();
                // Null is passed because Width and SizeInPixelText change along with Height, so a
                // single property name would not cover them.
                FirePropertyChanged(null);
            }
        }

        public Length LabelHeight
        {
            get { return labelHeight; }
            set
            {
                // Only a different object is stored. Changes to the values of the current Length
                // go through Height, Width or the coercions instead.
                if (ReferenceEquals(value, labelHeight))
                {
                    return;
                }
                labelHeight = value;
                CoerceWidth();
                FirePropertyChanged(null);
            }
        }

        public Length LabelWidth
        {
            get { return labelWidth; }
            set
            {
                if (ReferenceEquals(value, labelWidth))
                {
                    return;
                }
                labelWidth = value;
                CoerceHeight();
                FirePropertyChanged(null);
            }
        }

        public DelegateCommand<EmptyCommandParameter> OutputCommand { get; private set; }

        public string OutputCommandTitle
        {
            get
            {
                switch (OutputMode)
                {
                    case ImageOutputMode.File: return ImageOutputViewResource.ExportCaption;
                    case ImageOutputMode.Clipboard: return ImageOutputViewResource.CopyToClipboard;
                    default: throw new NotSupportedException();
                }
            }
        }

        public ImageOutputMode OutputMode { get; set; }

        public ReadOnlyCollection<ResolutionOption> Resolutions { get; private set; }

        public ILengthConvertor SelectedConvertor
        {
            get
            {
                return selectedConvertor;
            }
            set
            {
                if (ReferenceEquals(value, selectedConvertor))
                {
                    return;
                }
                selectedConvertor = value;
                // Both lengths switch to the new unit, so Width and Height are then shown and
                // entered in it.
                LabelHeight.SetConvertor(selectedConvertor);
                LabelWidth.SetConvertor(selectedConvertor);                
                FirePropertyChanged(null);
            }
        }

        public ResolutionOption SelectedResolution
        {
            get
            {
                return selectedResolution;
            }
            set
            {
                if (ReferenceEquals(value, selectedResolution))
                {
                    return;
                }
                selectedResolution = value;
                // The new resolution changes SizeInPixelText and the pixel size used by the output
                // command.
                pixelUnitConvertor.Resolution = SelectedResolution.ResolutionValue;                
                FirePropertyChanged(null);
            }
        }

        public string SizeInPixelText
        {
            get
            {
                // Both sides are converted to pixels at the selected resolution and rounded to
                // whole pixels for display. Width is the first format argument and height the
                // second.
                return String.Format(ImageOutputViewResource.FormatInPixelMessage, Math.Round(LabelWidth.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit, 0), Math.Round(LabelHeight.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit, 0));
            }
        }

        public double Width
        {
            get { return LabelWidth.ValueInConvertorUnit; }
            set
            {
                if (value == LabelWidth.ValueInConvertorUnit)
                {
                    return;
                }
                LabelWidth.ValueInConvertorUnit = value;
                CoerceHeight();
                FirePropertyChanged(null);
            }
        }

        public bool OnCanOutputCommand(EmptyCommandParameter args)
        {
            // Enabled only while a project is set, so OnOutputCommandExecute can read its Data.
            // DoOnDataChanged raises CanExecuteChanged when this changes.
            return currentProject != null;
        }

        public void OnOutputCommandExecute(EmptyCommandParameter args)
        {
            // Unlike SizeInPixelText, the pixel size passed on here is not rounded. A mode other
            // than File or Clipboard does nothing.
            switch (OutputMode)
            {
                case ImageOutputMode.File:
                    imageCreationService.CreateAndSaveImage(currentProject.Data, new System.Windows.Size(LabelWidth.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit, LabelHeight.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit));
                    break;
                case ImageOutputMode.Clipboard:                    
                    imageCreationService.CreateAndCopyImageToClipboard(currentProject.Data, new System.Windows.Size(LabelWidth.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit, LabelHeight.ConvertTo(pixelUnitConvertor).ValueInConvertorUnit));
                    break;
            }
        }

        private void CalculateRatio(SafetyLabelData label)
        {
            // Zero dimensions are rejected so the division never produces infinity or NaN. For
            // example, a panel 200 wide and 100 high gives ratio 2.
            if (label == null 
                || label.PanelLayout == null 
                || label.PanelLayout.Width == 0
                || label.PanelLayout.Height == 0)
            {
                ratio = 0;
                return;
            }
            ratio = label.PanelLayout.Width/label.PanelLayout.Height;
        }

        private void CoerceHeight()
        {
            // Height equals width divided by ratio, in meters: width 0.1 m and ratio 2 give 0.05
            // m. Without a ratio the height becomes 0. The existing Length object is changed, so
            // the LabelHeight setter and its notification do not run.
            var height = LabelWidth.ValueInMeters != 0 && ratio != 0 ? LabelWidth.ValueInMeters/ratio : 0;
            labelHeight.ValueInMeters = height;
        }

        private void CoerceWidth()
        {
            // Mirror of CoerceHeight: width equals height times ratio, so height 0.1 m and ratio
            // 0.5 give 0.05 m.
            var width = LabelHeight.ValueInMeters != 0 && ratio != 0 ? LabelHeight.ValueInMeters*ratio : 0;
            labelWidth.ValueInMeters = width;
        }

        private void DoOnDataChanged()
        {
            // The ratio must be computed first because SetInitialSize reads it. The command is
            // re-evaluated last because the project may have become null or non-null.
            CalculateRatio(currentProject == null ? null : currentProject.Data);
            SetInitialSize();            
            FirePropertyChanged(null);
            OutputCommand.RaiseCanExecuteChanged();
        }

        private void OnCurrentProjectChanged(object sender, CurrentProjectChangedEventArgs e)
        {
            // Detaching from the old project keeps its later data changes from resizing the label
            // of the new one.
            if (e.OldProject != null)
            {
                e.OldProject.DataChanged -= Project_DataChanged;
            }
            if (e.NewProject != null)
            {
                e.NewProject.DataChanged += Project_DataChanged;
            }
            currentProject = e.NewProject;
            DoOnDataChanged();
        }

        private void Project_DataChanged(object sender, EventArgs e)
        {
            DoOnDataChanged();
        }

        private void SetInitialSize()
        {
            // The longer side is set to 0.1 m and the other is derived: ratio 2 gives 0.1 × 0.05
            // m, and ratio 0.5 gives 0.05 × 0.1 m. A square panel (ratio 1) takes the last branch
            // and gets 0.1 × 0.1 m. Ratio 0 zeroes both sides.
            if (ratio == 0)
            {
                LabelWidth.ValueInMeters = 0.0;
                CoerceHeight();
            }
            else if (ratio > 1)
            {
                LabelWidth.ValueInMeters = 0.1;
                CoerceHeight();
            }
            else
            {
                LabelHeight.ValueInMeters = 0.1;
                CoerceWidth();
            }
        }

        private void SetLabelWidthAndLabelHeightObjects(Length labelHeight, Length labelWidth)
        {
            if (labelHeight == null)
            {
                throw new ArgumentNullException("labelHeight", "labelHeight is null.");
            }
            if (labelWidth == null)
            {
                throw new ArgumentNullException("labelWidth", "labelWidth is null.");
            }                 
            this.labelWidth = labelWidth;            
            this.labelHeight = labelHeight;
        }

        /// <summary>
        /// Pairs a dots-per-inch value with a caption. ToString shows, for example, 300 dpi
        /// followed by the caption in parentheses.
        /// </summary>
        public class ResolutionOption
        {
            public ResolutionOption(int resolutionValue, string description)
            {
                ResolutionValue = resolutionValue;
                Description = description;
            }

            public string Description { get; private set; }

            public int ResolutionValue { get; private set; }

            public override string ToString()
            {
                return String.Format("{0} dpi ({1})", ResolutionValue, Description);
            }
        }
    }
}
