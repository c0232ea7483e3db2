namespace Valrozo.Infrastructure.UI.Wpf
{
    using System;
    using System.Windows.Media.Imaging;

    /// <summary>
    ///   Represents an image type and includes the encoder for it.
    /// </summary>
    public class ImageType
    {
        /// <summary>
        ///   Represents the Bitmap format.
        /// </summary>
        public static ImageType Bmp = new ImageType
        {
            MimeType = "image/bmp",
            EncoderType = typeof(BmpBitmapEncoder)
        };

        /// <summary>
        ///   Represents the Gif format.
        /// </summary>
        public static ImageType Gif = new ImageType
        {
            MimeType = "image/gif",
            EncoderType = typeof(GifBitmapEncoder)
        };

        /// <summary>
        ///   Represents the Jpg format.
        /// </summary>
        public static ImageType Jpeg = new ImageType
        {
            MimeType = "image/jpeg",
            EncoderType = typeof(JpegBitmapEncoder)
        };

        /// <summary>
        ///   Represents the Png format.
        /// </summary>
        public static ImageType Png = new ImageType
        {
            MimeType = "image/png",
            EncoderType = typeof(PngBitmapEncoder)
        };

        /// <summary>
        ///   Represents the Tif format.
        /// </summary>
        public static ImageType Tiff = new ImageType
        {
            MimeType = "image/tiff",
            EncoderType = typeof(TiffBitmapEncoder)
        };

        /// <summary>
        ///   Represents the WPF Bitmap image format.
        /// </summary>
        public static ImageType Wmp = new ImageType
        {
            MimeType = "image/vnd.ms-photo",
            EncoderType = typeof(WmpBitmapEncoder)
        };

        /// <summary>
        /// The constructor is private, so only this class can create instances. Each format exists
        /// once, as one of the static fields above.
        /// </summary>
        private ImageType()
        {
        }

        /// <summary>
        ///   Gets the type of the encoder associated with the image type.
        /// </summary>
        public Type EncoderType { get; private set; }

        /// <summary>
        ///   Gets the MIME type for the Image type.
        /// </summary>
        public string MimeType { get; private set; }

        /// <summary>
        ///   Gets the Image type instance for the MIME type specified.
        /// </summary>
        /// <param name="mimeType">MIME type for an image.</param>
        /// <returns>
        ///   Returns the Image type instance.<br />         ///   <b>Null</b> is returned if the Mime type does not match an existing format.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///   mimeType is null or empty.
        /// </exception>
        public static ImageType GetByMimeType(string mimeType)
        {
            // Null or empty input throws, whereas a non-empty unrecognised type returns null.
            if (string.IsNullOrEmpty(mimeType))
            {
                throw new ArgumentException("mimeType is null or empty.", nameof(mimeType));
            }

            // An exact, case-sensitive match. "Image/PNG" or "image/png; q=1" returns null. These
            // strings must match the MimeType values of the static fields.
            switch (mimeType)
            {
                case "image/png":
                    return Png;
                case "image/jpeg":
                    return Jpeg;
                case "image/bmp":
                    return Bmp;
                case "image/gif":
                    return Gif;
                case "image/tiff":
                    return Tiff;
                case "image/vnd.ms-photo":
                    return Wmp;
                default:
                    // Callers must check for null before calling CreateEncoder.
                    return null;
            }
        }

        /// <summary>
        ///   Creates a new instance of the Image type in the current application domain.
        /// </summary>
        /// <returns>A BitmapEncoder instance for the specified type.</returns>
        public BitmapEncoder CreateEncoder()
        {
            // Create an instance of the BitmapEncoder from its base type.
            return Activator.CreateInstance(EncoderType) as BitmapEncoder;
        }
    }
}
