using System;
using System.IO;
using System.Windows;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Model;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Resolution;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Valrozo.LabelGen.Presentation
{
    public class ImageCreationService : OutputServiceBase, IImageCreationService
    {
        #region ctor

        public ImageCreationService(ILabelCanvasService labelCanvasService, IUserSession userSession)
            : base(labelCanvasService, userSession)
        {
        }
        #endregion ctor

        #region ImageCreationService Members

        /// <summary>
        ///     Creates and copies image to clipboard
        /// </summary>
        /// <param name = "safetyLabelData">Safety level data object</param>
        /// <param name = "size">Image's height and width</param>
        public void CreateAndCopyImageToClipboard(SafetyLabelData safetyLabelData, Size size)
        {
            Clipboard.SetImage(CreateImage(safetyLabelData, size));
        }

        /// <summary>
        ///     Saves image to location chosen by user.
        /// </summary>
        /// <param name="safetyLabelData">Safety level data object</param>
        /// <param name="size">Image's height and width</param>
        public void CreateAndSaveImage(SafetyLabelData safetyLabelData, Size size)
        {
            string imageFilePath = FileDialogHelper.GetImageSaveLocation();
            // A cancelled dialog gives no path, and nothing is saved.
            if (string.IsNullOrEmpty(imageFilePath))
            {
                return;
            }

            // Lowercasing makes ".PNG" match ".png". Only these six exact extensions are handled;
            // any other, such as ".jpeg" or ".tiff", returns without writing a file.
            var extension = Path.GetExtension(imageFilePath).ToLower();
            BitmapEncoder bitmapEncoder;

            if (extension == ".gif")
            {
                bitmapEncoder = new GifBitmapEncoder();
            }
            else if (extension == ".png")
            {
                bitmapEncoder = new PngBitmapEncoder();
            }
            else if (extension == ".jpg")
            {
                bitmapEncoder = new JpegBitmapEncoder();
            }
            else if (extension == ".bmp")
            {
                bitmapEncoder = new BmpBitmapEncoder();
            }
            else if (extension == ".tif")
            {
                bitmapEncoder = new TiffBitmapEncoder();
            }
            else if (extension == ".wmp")
            {
                bitmapEncoder = new WmpBitmapEncoder();
            }
            else
            {
                return;
            }

            bitmapEncoder.Frames.Add(BitmapFrame.Create(CreateImage(safetyLabelData, size)));

            // The encoder is chosen and the image rendered before this point, so a rejected
            // extension or a null label never creates a file. An existing file is overwritten.
            using (Stream stream = File.Create(imageFilePath))
            {
                bitmapEncoder.Save(stream);
            }
        }

        /// <summary>
        ///     Creates image.
        /// </summary>
        /// <param name="safetyLabelData">Safety level data object</param>
        /// <param name="size">Image's height and width</param>
        /// <returns>Visualized object mapped to target</returns>
        private RenderTargetBitmap CreateImage(SafetyLabelData safetyLabelData, Size size)
        {
            // Both public entry points reach this check before anything is put on the clipboard or
            // written to disk.
            if (safetyLabelData == null)
            {
                throw new ArgumentNullException("safetyLabelData", "safetyLabelData is null.");
            }

            // Convert.ToInt32 rounds half to even, so 10.5 becomes 10 and 11.5 becomes 12. A NaN
            // or out-of-range size throws OverflowException.
            var imageHeight = Convert.ToInt32(size.Height);
            var imageWidth = Convert.ToInt32(size.Width);

            //Create a bitmap with desired height and width; Use proper DPI information.
            var targetBitmap = new RenderTargetBitmap(imageWidth,
                                                      imageHeight, 96d, 96d,
                                                      PixelFormats.Pbgra32);

            //Create the logical label
            var logicalLabel = CreateLabel(safetyLabelData, new Point(0, 0), size, LabelBuilderMode.Output);
            targetBitmap.Render(logicalLabel);

            return targetBitmap;
        }
        #endregion 
    }
}
