using System;

namespace Tallalix.Foundation.IO
{
    /// <summary>
    /// The end of FileSystem.CopyFile.
    /// </summary>
    public class FileCopyFinishEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the end of a copy.
        /// </summary>
        /// <param name="successful">true if the file was copied.</param>
        /// <param name="filename">The full name of the source file; empty on failure.</param>
        /// <param name="text">The success or error text.</param>
        public FileCopyFinishEventArgs(bool successful, string filename, string text)
        {
            this.Successfull = successful;
            this.Filename = filename;
            this.Text = text;
        }

        /// <summary>
        /// true if the file was copied.
        /// </summary>
        public bool Successfull { get; private set; }

        /// <summary>
        /// The full name of the source file; empty on failure.
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// The success or error text.
        /// </summary>
        public string Text { get; private set; }
    }
}
