using System;
using System.IO;
using System.Threading;
using Tallalix.Foundation.Utility;


namespace Tallalix.Foundation.IO
{
    //
    // Functions
    //      CheckFileExist - Prueft ob eine Datei existiert.
    //      FileSize - File Groesse einer Datei.
    //      DeleteFile - Datei loeschen.
    //      CopyFile - Datei kopieren.
    //

    /// <summary>
    /// Basic filesystem operations, such as retrieving file if
    /// file exist, query the file size in bytes.  
    /// </summary>
    public class FileSystem
    {
        #region Object

        /// <summary>
        /// Static FileSystem instance.
        /// </summary>
        public static FileSystem Self = new FileSystem();
        
        #endregion

        /// <summary>
        /// Event when a big file is copied. The FileCopyResponse give back the current
        /// progressing (bytes, copyied bytes) 
        /// and the copy state (copy, done, error).
        /// </summary>
        /// <param name="args"></param>
        public delegate void FileCopyEventHandler(FileCopyEventArgs args);
        
        /// <summary>
        /// Event when file coping has finish.
        /// </summary>
        /// <param name="args"></param>
        public delegate void FileCopyFinishEventhandler(FileCopyFinishEventArgs args);
        /// <summary>
        /// Both events are raised synchronously on the thread that runs CopyFile.
        /// </summary>
        public event FileCopyEventHandler FileCopyResponse;
        public event FileCopyFinishEventhandler FileCopyFinish;

        /// <summary>
        /// Starts false. CopyFile sets it when it ends or fails, and WaitForFinishCopying polls it.
        /// </summary>
        private bool _copyIsFinished;
        private bool _fileOpenForReading = false;
        private StreamWriter _sw = null;
        private StreamReader _sr = null;

        #region Constructor

        /// <summary>
        /// FileSystem constructor.
        /// </summary>
        public FileSystem()
        {

        }

        #endregion

        #region Stream File

        /// <summary>
        /// Throws unless OpenFile opened the file for reading.
        /// </summary>
        public bool FileIsEndOfStream
        {
            get
            {
                if (_sr != null)
                    return this._sr.EndOfStream;
                else
                    throw (new Exception("Please open at first a file for reading!"));
            }
        }

        /// <summary>
        /// Open a file.
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="forWriting">Open for writing (true/false for reading)</param>
        /// <param name="append">Append (on writing only)</param>
        public void OpenFile(string filename, bool forWriting, bool append)
        {
            // Each OpenFile uses only one of reader and writer. This flag tells CloseFile which
            // one to close.
            _fileOpenForReading = (forWriting == false ? true : false);

            try
            {
                if(_fileOpenForReading == true)
                    _sr = new System.IO.StreamReader(filename);
                else
                    _sw = new System.IO.StreamWriter(filename, append);
            }
            catch (Exception e)
            {
                throw new Exception("FileStream Object encoured an error!", e);
            }
        }

        /// <summary>
        /// Close the opened file.
        /// </summary>
        public void CloseFile()
        {
            try
            {
                if (_fileOpenForReading == true)
                {
                    this._sr.Close();
                    this._sr.Dispose();
                    _sr = null;
                }
                else
                {
                    this._sw.Close();
                    this._sw.Dispose();
                    _sw = null;
                }
            }
            catch (Exception e)
            {
                // Reached when the stream for the current mode was never opened, for example
                // CloseFile before OpenFile.
                throw new Exception("FileStream Object is not initialized, please open the file first!", e);
            }
        }

        /// <summary>
        /// Read a line.
        /// </summary>
        /// <returns></returns>
        public string ReadLine()
        {
            if (this._sr != null)
                return this._sr.ReadLine();
            else
                throw (new Exception("Please open at first a file for reading!"));
        }

        #endregion

        #region Path

        /// <summary>
        /// Get the directory name from a path (file exist but don't check isFile).
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string GetDirectoryNameFromPath(string path)
        {
            // Pure path work: the file does not have to exist.
            FileInfo fi = new FileInfo(path);
            return fi.DirectoryName;
        }

        /// <summary>
        /// Check if path is a directory.
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns></returns>
        public bool IsPathIsDirectoryName(string path)
        {
            // Returns false both for a missing path and for a path that names a file.
            DirectoryInfo fi = new DirectoryInfo(path);
            return fi.Exists;
        }

        /// <summary>
        /// Check if filename is really a file.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool IsPathIsFilename(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            return fi.Exists;
        }

        #endregion

        #region Folder (Pfade)

        /// <summary>
        /// Reads a directory path and return the DirectoryInfo object.
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>Directory information</returns>
        public DirectoryInfo GetDirectory(string path)
        {
            return GetDirectory(path, false);
        }

        /// <summary>
        /// Read a directory path and return the DirectoryInfo object. Create the directory if the parameter createIfNotExist is set to true.
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="createIfNotExist">Create folder if non existing</param>
        /// <returns></returns>
        public DirectoryInfo GetDirectory(string path, bool createIfNotExist)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            if (createIfNotExist == true && di.Exists == false)
                di.Create();
            return di;
        }

        #endregion


        /// <summary>
        /// Check file existing and return true of file exist.
        /// </summary>
        /// <param name="filename">Filename with path</param>
        /// <returns></returns>
        public bool CheckFileExist(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            return fi.Exists;
        }

        /// <summary>
        /// File size of filename
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <returns>File size in bytes</returns>
        public long FileSize(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            if (fi.Exists)
                return fi.Length;

            // A missing file reports 0, the same as an empty file.
            return 0;
        }

        /// <summary>
        /// Delete filename.
        /// </summary>
        /// <param name="filename">Filename with path</param>
        public void DeleteFile(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            // A missing file is ignored rather than reported.
            if (fi.Exists)
                fi.Delete();
        }

        /// <summary>
        /// Polls every 100 ms. The flag starts false and each CopyFile clears it, so this only
        /// returns once the latest CopyFile on this instance has ended; call it after starting one.
        /// </summary>
        public void WaitForFinishCopying()
        {
            while (_copyIsFinished == false)
                Thread.Sleep(100);
        }

        #region Copy file

        /// <summary>
        /// Copies in chunks of bufferSize bytes, raising FileCopyResponse for each full chunk and
        /// FileCopyFinish once. bufferSize must be positive for the loop to advance. On any
        /// exception it returns false and reports failure through FileCopyFinish.
        /// </summary>
        public bool CopyFile(string sourceFilename, string targetFilename, int bufferSize)
        {
            FileStream source = null;
            FileStream target = null;
            _copyIsFinished = false;

            try
            {
                //Open the source and target file
                source = new FileStream(sourceFilename, FileMode.Open);
                // FileMode.Create overwrites an existing target.
                target = new FileStream(targetFilename, FileMode.Create);
                System.IO.FileInfo fiSource = new System.IO.FileInfo(sourceFilename);
                System.IO.FileInfo fiTarget = new System.IO.FileInfo(targetFilename);

                //Create the buffer array and get the Filestream length
                byte[] bytebuffer = new byte[bufferSize + 1];
                int readBytes = 0;
                long readAllBytes = 0;
                long sourceLength = source.Length;
                int lastByte = 0;

                //Loop until we have reached the file length.
                while (true)
                {
                    //"Before Reading bits" of File
                    if (readAllBytes >= (sourceLength - bufferSize))
                    {
                        //"Read last bit" of File
                        lastByte = Convert.ToInt32(sourceLength - readAllBytes);
                        // The last read takes the remaining bytes, at most bufferSize, so the int
                        // conversion fits. Example: 2500 bytes with bufferSize 1000 are copied as
                        // 1000, 1000, then 500. An empty source comes straight here and writes
                        // nothing.
                        readBytes = source.Read(bytebuffer, 0, lastByte);

                        //"Write last bit" of File
                        target.Write(bytebuffer, 0, readBytes);
                        source.Close();
                        target.Close();

                        //Get Ready for Exit
                        _copyIsFinished = true;
                        if (FileCopyFinish != null)
                            FileCopyFinish(new FileCopyFinishEventArgs(true, fiSource.FullName, "Datei wurde erfolgreich übertragen."));
                        return true;
                    }
                    else
                    { 
                        //Read another bit of the file from the buffer size
                        readBytes = source.Read(bytebuffer, 0, bufferSize);

                        //Write another bit of the file
                        target.Write(bytebuffer, 0, readBytes);

                        // Exe Event FileCopyResponse with progress new bit and all bytes
                        _copyIsFinished = false;
                        // Reports this chunk's size and the total copied before it. The final
                        // chunk is reported only through FileCopyFinish.
                        if (FileCopyResponse != null)
                            FileCopyResponse(new FileCopyEventArgs(readBytes, readAllBytes, fiSource.FullName, Tallalix.Foundation.Utility.Text.ShortenString(fiSource.Name, 30, StringCutPlaceholderPosition.Middle) + " -> " + Tallalix.Foundation.Utility.Text.ShortenString(fiTarget.Name, 30, StringCutPlaceholderPosition.Middle)));
                        
                        // remember all transfered bytes
                        readAllBytes = readAllBytes + readBytes;
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure still marks the copy finished, so WaitForFinishCopying returns, and
                // closes the files it opened.
                if (source != null)
                    source.Close();
                if (target != null)
                    target.Close();
                _copyIsFinished = true;
                if (FileCopyFinish != null)
                    FileCopyFinish(new FileCopyFinishEventArgs(false, "", "ERROR: " + exc.Message));
                return false;
            }
        }

        #endregion
    }
}
