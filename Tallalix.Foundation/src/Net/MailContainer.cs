namespace Tallalix.Foundation.Net
{
    /// <summary>
    /// A display name and its mail address.
    /// </summary>
    public class MailContainer
    {
        /// <summary>
        /// Creates an empty container.
        /// </summary>
        public MailContainer()
        {
        }

        /// <summary>
        /// Creates a container with name and mail address.
        /// </summary>
        /// <param name="name">The display name.</param>
        /// <param name="mail">The mail address.</param>
        public MailContainer(string name, string mail)
        {
            this.Name = name;
            this.Mail = mail;
        }

        /// <summary>
        /// The display name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The mail address.
        /// </summary>
        public string Mail { get; set; }
    }
}
