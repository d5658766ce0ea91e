using System;
using System.Data;
using System.Collections.Generic;

namespace Tallalix.Foundation.Messaging
{
    /// <summary>
    /// Represents a Email (Domain Model)
    /// </summary>
    public class EmailMessage : Message
    {
        #region Properties

        /// <summary>
        /// Include the sender email address.
        /// </summary>
        public string FromEmail { get; set; }

        /// <summary>
        /// Target email list
        /// </summary>
        public List<String> TargetEmailList { get; set; }

        #endregion

        public EmailMessage(IDataRecord record)
            : base(record)
        {
            // The base constructor runs before this check, so it receives a null record first.
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }
            // Both constructors start with an empty recipient list, never null.
            this.TargetEmailList = new List<string>();
        }

        public EmailMessage()
        {
            this.TargetEmailList = new List<string>();
        }
    }
}
