/*
 * Message-only exception raised when a courier reply carries an error.
 */
using System;

namespace FenbeTec.Classes
{
    public class DPDApiException : Exception
    {
        public DPDApiException(string message) : base(message)
        {

        }
    }
}
