using System;

namespace Tallalix.Foundation.IO
{
    /// <summary>
    /// The progress of FileSystem.CopyFile after one chunk.
    /// </summary>
    public class FileCopyEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the progress of one chunk.
        /// </summary>
        /// <param name="packageSize">The bytes of this chunk.</param>
        /// <param name="copiedSoFar">The bytes copied before this chunk.</param>
        /// <param name="filename">The full name of the source file.</param>
        /// <param name="text">A text that names source and target.</param>
        public FileCopyEventArgs(long packageSize, long copiedSoFar, string filename, string text)
        {
            this.CurrentPackageSize = packageSize;
            this.CurrentSize = copiedSoFar;
            this.Filename = filename;
            this.Text = text;
        }

        /// <summary>
        /// The bytes of this chunk.
        /// </summary>
        public long CurrentPackageSize { get; private set; }

        /// <summary>
        /// The bytes copied before this chunk.
        /// </summary>
        public long CurrentSize { get; private set; }

        /// <summary>
        /// The full name of the source file.
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// A text that names source and target.
        /// </summary>
        public string Text { get; private set; }
    }
}
