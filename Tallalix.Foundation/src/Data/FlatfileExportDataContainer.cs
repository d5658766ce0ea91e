using System.Collections.Generic;

namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// This class is a simple container that contains with will be used to export
    /// </summary>
    public class FlatfileExportDataContainer
    {
        /// <summary>
        /// Both lists are created in the constructor and exposed directly, so callers fill them in
        /// place and they are never null.
        /// </summary>
        private List<string> _columns;
        private List<string> _cell;

        /// <summary>
        /// Creates an instance of FlatfileExportDataContainer.
        /// </summary>
        public FlatfileExportDataContainer()
        {
            _columns = new List<string>();
            _cell = new List<string>();
        }

        /// <summary>
        /// returns the list of columns
        /// </summary>
        public List<string> Columns { get { return _columns; } }

        /// <summary>
        /// returns the list of cells
        /// </summary>
        public List<string> Cells { get { return _cell; } }
    }
}
