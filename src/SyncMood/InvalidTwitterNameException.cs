using System;
using System.Runtime.Serialization;

namespace SyncMood
{
    /// <summary>
    /// Exception class used if the user name is invalid
    /// </summary>
    [Serializable()]
    public class InvalidTwitterNameException : ApplicationException
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InvalidTwitterNameException()
        {
        }

        /// <summary>
        /// Overloaded consturctor which accepts a string parameter
        /// </summary>
        /// <param name="message">Exception message string</param>
        public InvalidTwitterNameException(string message) : base (message)
        {
        }

        /// <summary>
        /// Overloaded consturctor which accepts a string and an exceoption parameter
        /// </summary>
        /// <param name="message">Exception message string</param>
        /// <param name="innerException">Inner exception</param>
        public InvalidTwitterNameException(string message, Exception innerException) : base (message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info">The serialization info object</param>
        /// <param name="context">The streaming context object</param>
        protected InvalidTwitterNameException(SerializationInfo info, StreamingContext context) : base(info , context)
        {
        }
    }
}
