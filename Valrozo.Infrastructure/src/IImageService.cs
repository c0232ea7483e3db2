/*
 * Declares fetching an image by URI string as a stream, given a MIME type and maximum dimensions.
 */
using System.IO;

namespace Valrozo.Infrastructure
{
    public interface IImageService
    {
        Stream GetImageAsStream(string uriString, string encodingMimeType,
            int maxWidth, int maxHeight);
    }
}
