using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;

namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// This Class helps you to export database Resultsets into simple text-files
    /// </summary>
    public class FlatfileExport
    {
        /// <summary>
        /// The constructor is private, so this shared instance is the only way to reach the
        /// exporter and all callers share its writer field; exports run one at a time.
        /// </summary>
        public static FlatfileExport Self = new FlatfileExport();
        private StreamWriter _sw;
        
        /// <summary>
        /// Creates a FlatfileExport instance
        /// </summary>
        private FlatfileExport()
        {
        }

        /// <summary>
        /// This private method loads a file with a streamwriter
        /// </summary>
        /// <param name="filename">Name of the file</param>
        /// <param name="append">Indicated wather to append the file or overwrite it</param>
        private void _OpenFile(string filename, bool append)
        {
            try
            {
                        // The file is opened for appending, so repeated exports to the same name
                        // add lines rather than replace the file.
                        _sw = new StreamWriter(filename, append);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception so the cause of the open
                // failure is not lost.
                throw new Exception("FileStream Object encoured an error!", ex);
            }
        }

        /// <summary>
        /// Closes the FileHandle if open
        /// </summary>
        private void _CloseFile()
        {
            try
            {
                // Calling this while no file is open makes _sw null, and the resulting exception
                // is rewrapped with the message below.
                _sw.Close();
                _sw.Dispose();
                _sw = null;
            }
            catch (Exception ex)
            {
                throw new Exception("FileStream Object is not initialized, please open the file first!", ex);
            }
        }

        /// <summary>
        /// Writes a new Row in to the File
        /// </summary>
        /// <param name="text">A text line</param>
        private void _WriteToFile(string text)
        {
            // Writing is only allowed between _OpenFile and _CloseFile.
            if(_sw == null)
                throw new Exception("Please open a file at first!");
            
            _sw.WriteLine(text);
        }

        #region Public Methods
        /// <summary>
        /// Exports a Datalist to a File
        /// </summary>
        /// <param name="dataSource">The Datalist that will be exported</param>
        /// <param name="fileName">The filename whereto it will be exported</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public FlatfileExportReturnValue ExportDataList(List<FlatfileExportDataContainer> dataSource, string fileName)
        {
            try
            {
                int cellcount = 0;
                int linecount = 0;
                // The file is opened before the source is checked, so a null dataSource throws
                // inside the try and is reported as DefaultExportError.
                _OpenFile(fileName, true);

				// count the number of cells and colums from the sorce
				if (dataSource.Count > 0)
				{
					// Separator counts are taken from the first container only; later containers
					// with more cells still get a separator only up to this count.
					cellcount = dataSource[0].Cells.Count;
					if (dataSource[0].Columns.Count > 0)
						cellcount++; // Add a Cell for the Column-Names row that needs to end with a Separator
				}
				
				// now count the number of rows
				linecount = dataSource.Count;
				// linecount is computed but never read below.
				if (dataSource.Count > 0 && dataSource[0].Columns.Count > 0)
					linecount++; // add a row for the columns

				// Run through the container
				StringBuilder val = new StringBuilder();
                bool firstrun = true;
                // Counting starts at 0 for the header as for the cells, so with 3 columns and 3
                // cells, cellcount is 4 and both rows end with a separator.
                int columncount = 0;
                foreach (FlatfileExportDataContainer cont in dataSource)
                {

					// Add the Columnnames at first 
	                if (firstrun && cont.Columns.Count > 0)
	                {
		                // Header names come from the first container alone; the Columns of later
		                // containers are ignored. Without names no header line is written.
		                val.Remove(0, val.Length);
		                foreach (string columnname in cont.Columns)
		                {
			                columncount++;
		                    val.Append(columnname);
		
		                    if (columncount < cellcount)
		                        val.Append(";");
		                }
		
						_WriteToFile(val.ToString());
	                }
					
            		// move on to the table values
                	columncount = 0;
                    val.Remove(0, val.Length);
                    foreach (string cel in cont.Cells)
                    {
                        columncount++;
                        val.Append(cel);
                        if (columncount < cellcount)
                            val.Append(";");
                    }

                    _WriteToFile(val.ToString());

                    firstrun = false;
                }
                _CloseFile();
                return FlatfileExportReturnValue.Successfull;
            }
            catch(Exception)
            {
                // Every failure, including an open or write error, is reduced to this single
                // return value and the exception is discarded; an opened file is closed.
                if (_sw != null)
                    _CloseFile();
                return FlatfileExportReturnValue.DefaultExportError;
            }
        }
        #endregion Public Methods
    }
}
