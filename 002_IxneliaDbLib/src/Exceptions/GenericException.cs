using System;

namespace IxneliaDbLib.Exceptions
{
    /// <summary>
    /// Base of the library's exceptions; UserMessage is the text that may be shown to the user.
    /// </summary>
    public class GenericException : Exception
    {
        public GenericException(string msg, Exception innerException) : base(msg, innerException)
        {
        }

        public string UserMessage { get; protected set; }
    }
}
