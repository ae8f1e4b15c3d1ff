/*
 * Exception type thrown for LED card operation failures, with an optional inner exception carrying
 * the underlying cause.
 */
using System;

namespace JALMENO.LED
{
    public class LedException : Exception
    {
        public LedException()
        {
        }

        public LedException(string message) : base(message)
        {
        }

        public LedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
