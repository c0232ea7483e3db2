/*
 * Exception for resource loading failures; every constructor, the serialization one included, sets
 * the same HResult. ToString builds "ResourceLoaderException: message", puts any inner exception
 * between " ---> " and " <---", and adds the stack trace on a new line only after the exception
 * has been thrown. The implicit string conversion returns that same text.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.Contracts;
using System.Text;

namespace Valrozo.LabelGen.Model
{
    [Serializable]
    public class ResourceLoaderException : Exception
    {
        private const string StrClassName = "ResourceLoaderException";
        private const int IntHResult = unchecked((int)0x80131600);

        public ResourceLoaderException() : base()
        {
            HResult = IntHResult;
        }

        public ResourceLoaderException(string message) : base(message)
        {
            HResult = IntHResult;
        }

        public ResourceLoaderException(string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = IntHResult;
        }

        protected ResourceLoaderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            HResult = IntHResult;
        }

        /// <summary>
        /// The exception must not be null; a null reference throws NullReferenceException here.
        /// </summary>
        public static implicit operator string(ResourceLoaderException ex)
        {
            return ex.ToString();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);

            base.GetObjectData(info, context);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1}", StrClassName, Message);

            if (InnerException != null)
            {
                sb.AppendFormat(" ---> {0} <---", InnerException.ToString());
            }

            // StackTrace is null until the exception is thrown, so for an instance that was never
            // thrown the text ends after the message and any inner exception.
            if (StackTrace == null)
            {
                return sb.ToString();
            }

            sb.Append(Environment.NewLine);
            sb.Append(StackTrace);

            return sb.ToString();
        }
    }
}
