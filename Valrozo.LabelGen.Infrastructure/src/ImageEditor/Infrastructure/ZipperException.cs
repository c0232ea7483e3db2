using System;
using System.Runtime.Serialization;

namespace ImageEditor.Infrastructure
{
    /// <summary>
    /// Thrown when a label file cannot be packed into or unpacked from its zip container.
    /// </summary>
    [Serializable]
    public class ZipperException : Exception
    {
        public ZipperException()
        {
        }

        public ZipperException(string message) : base(message)
        {
        }

        public ZipperException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ZipperException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
