using System;


namespace Tallalix.Foundation.IO.Compression
{
    /// <summary>
    /// The class ZipFileInfo contains the file informations
    /// of a zip file system.
    /// </summary>
    public class ZipFileInfo
    {
        #region Properties

        /// <summary>
        /// File name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// File size in bytes
        /// </summary>
        public Int64 Size { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor of <strong>ZipFileInfo</strong>.
        /// </summary>
        public ZipFileInfo()
        {
        }

        #endregion
    }
}
