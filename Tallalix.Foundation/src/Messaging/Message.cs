using System.Data;

namespace Tallalix.Foundation.Messaging
{
    /// <summary>
    /// Base of the messages (Domain Model).
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Creates an empty message.
        /// </summary>
        public Message()
        {
        }

        /// <summary>
        /// Creates a message from a data record.
        /// </summary>
        /// <param name="record">The data record.</param>
        public Message(IDataRecord record)
        {
        }
    }
}
