/*
 * Exception for missing data, with an optional message stored in UserMessage.
 */
using System;

namespace IxneliaDbLib.Exceptions
{
    public class NotFoundException : GenericException
    {
        public NotFoundException(string msg, String userMessage = null) : base(msg, null)
        {
            this.UserMessage = userMessage;
        }
    }
}
