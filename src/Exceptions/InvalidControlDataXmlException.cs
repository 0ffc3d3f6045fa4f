/*
 * Signals control data XML that cannot be used. It offers the usual exception constructors plus
 * one that wraps an inner exception under a fixed message.
 */
namespace ObriVan.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    public class InvalidControlDataXmlException : Exception
    {
        public InvalidControlDataXmlException()
        {
        }

        public InvalidControlDataXmlException(string message) : base(message)
        {
        }

        public InvalidControlDataXmlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public InvalidControlDataXmlException(Exception ex)
            : base("The provided XML for control data is invalid.", ex)
        {
        }

        /// <summary>
        /// The serialization constructor, which lets the exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected InvalidControlDataXmlException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }
    }
}
