namespace Valrozo.Infrastructure.UI.Wpf {
	using System;
	using System.IO;
	using System.Windows.Media.Imaging;
	
	public class ImageService : IImageService {
	    /// <summary>
		/// Loads the image file and returns it re-encoded in the given mime type (PNG if unknown).
		/// A maxWidth or maxHeight of 0 or less leaves that dimension unscaled.
		/// Returns null if the file does not exist.
		/// </summary>
		public Stream GetImageAsStream(string uriString, string encodingMimeType, int maxWidth, int maxHeight) {
			if (string.IsNullOrEmpty(uriString)) {
				throw new ArgumentException("uriString is null or empty.", "uriString");
			}

			// A missing file returns null before the mime type is checked, so an empty mime type
			// goes unreported then.
			if (!File.Exists(uriString)) {
				return null;
			}

			if (string.IsNullOrEmpty(encodingMimeType)) {
				throw new ArgumentException("encodingMimeType is null or empty.", "encodingMimeType");
			}

			var bitmap = new BitmapImage();
			bitmap.BeginInit();

			// With only one decode size set, the aspect ratio is kept. With both set, the image is
			// stretched to fit both.
			if (maxWidth > 0) {
				bitmap.DecodePixelWidth = maxWidth;
			}

			if (maxHeight > 0) {
				bitmap.DecodePixelHeight = maxHeight;
			}

			// uriString must be an absolute path. A relative one can pass File.Exists but throws
			// here.
			bitmap.UriSource = new Uri(uriString);
			bitmap.EndInit();

			// Without freeze, you will get a NotSupportedException when trying to access the Stream from a different thread than the creator thread later.
			bitmap.Freeze();

            	var imageType = ImageType.GetByMimeType(encodingMimeType);

            	if (imageType == null) {
            		imageType = ImageType.Png;
			}

            	var encoder = imageType.CreateEncoder();

			encoder.Frames.Add(BitmapFrame.Create(bitmap));

			var imageAsMemoryStream = new MemoryStream();
			encoder.Save(imageAsMemoryStream);
			// Rewound so the caller reads from the start. The caller owns the stream.
			imageAsMemoryStream.Seek(0, SeekOrigin.Begin);

			return imageAsMemoryStream;
		}
	}
}
