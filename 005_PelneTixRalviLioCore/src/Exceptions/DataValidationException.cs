/*
 * Carries validation failures as a map from key to message alongside the usual exception message.
 */
using System;
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Exceptions
{
    /// <summary>
    /// Represents errors of validation, used when input data is incorrect or faulty
    /// </summary>
    public class DataValidationException: Exception
    {
        /// <summary>
        /// Every constructor creates it, so AddError never meets null; it is protected so
        /// subclasses can reach it.
        /// </summary>
        protected Dictionary<string, string> errors;

        public DataValidationException ()
        {
            this.errors = new Dictionary<string, string>();
        }

        public DataValidationException(string message): base(message)
        {
            this.errors = new Dictionary<string, string>();
        }

        /// <summary>
        /// The single error's message also becomes the exception message.
        /// </summary>
        public DataValidationException(string key, string value): base(value)
        {
            this.errors = new Dictionary<string, string> {
                { key , value },
            };
        }

        /// <summary>
        /// Keeps the first message for a key and ignores later duplicates; returning this lets
        /// calls chain before a throw.
        /// </summary>
        public DataValidationException AddError(string key, string value)
        {
            if (!errors.ContainsKey(key))
                errors.Add(key, value);

            return this;
        }
    }
}
