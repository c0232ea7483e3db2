using System;
using System.Runtime.Serialization;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    /// <summary>
    /// Thrown when a label file holds data the reader cannot use, or a label holds a part the
    /// writer cannot store.
    /// </summary>
    [Serializable]
    public class ReaderDataException : Exception
    {
        public ReaderDataException()
        {
        }

        public ReaderDataException(string message) : base(message)
        {
        }

        public ReaderDataException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ReaderDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
