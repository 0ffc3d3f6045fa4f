/*
 * Exception for layout XML that cannot be used, with the standard constructors plus one that wraps
 * a cause under a fixed message.
 */
using System;
using System.Runtime.Serialization;

namespace ObriVan.Exceptions
{
    public class InvalidLayoutXmlException : Exception
    {
        public InvalidLayoutXmlException()
        {
        }

        public InvalidLayoutXmlException(string message) : base(message)
        {
        }

        public InvalidLayoutXmlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Wraps the underlying exception as InnerException with a generic message, so callers need
        /// not compose their own.
        /// </summary>
        public InvalidLayoutXmlException(Exception ex)
            : base("The provided XML for layout is invalid.", ex)
        {
        }

        protected InvalidLayoutXmlException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
