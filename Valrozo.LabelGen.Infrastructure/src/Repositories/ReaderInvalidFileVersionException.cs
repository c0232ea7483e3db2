/*
 * Declares a serializable exception type whose constructors only pass an optional message and
 * inner exception through to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    [Serializable]
    public class ReaderInvalidFileVersionException : Exception
    {
        public ReaderInvalidFileVersionException()
        {
        }

        public ReaderInvalidFileVersionException(string message) : base(message)
        {
        }

        public ReaderInvalidFileVersionException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo during deserialization, which the
        /// [Serializable] attribute relies on.
        /// </summary>
        protected ReaderInvalidFileVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
