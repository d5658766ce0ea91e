using System;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// The UdlParser reads the content of an
    /// OLE DB Udl file and parses the 
    /// name-value connection parameters.
    /// </summary>
    public class UdlParser
    {
        #region Fields

        /// <summary>
        /// Holds either the filtered UDL lines joined with no separator or a connection string
        /// given as is. InternalParse only splits and reads it.
        /// </summary>
        private string _buffer;

        #endregion

        #region Properties

        /// <summary>
        /// Current DALSettings object.
        /// </summary>
        private DALSettings _db;

        #endregion

        #region Constructor and Initializing methods

        /// <summary>
        /// Constructor
        /// </summary>
        public UdlParser()
        {
            _db = new DALSettings();
        }

        /// <summary>
        /// <c>UdlParser</c> constructor that recevies
        /// the UDL filename.
        /// </summary>
        /// <param name="fileName">UDL filename</param>
        public UdlParser(string fileName)
        {
            _db = new DALSettings();
            // The file is read during construction, so a missing file throws here from
            // StreamReader rather than later in Parse.
            ReadToConnectionStringLine(fileName);
        }

        /// <summary>
        /// To fill constructor.
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="type">Value type</param>
        public UdlParser(String value, UdlParserParameterValueType type)
        {
            _db = new DALSettings();

            // A type value outside both cases leaves _buffer unset.
            switch (type)
            {
                case UdlParserParameterValueType.Filename:
                    ReadToConnectionStringLine(value);
                    break;

                case UdlParserParameterValueType.ConnectionString:
                    _buffer = value;
                    break;
            }
        }

        /// <summary>
        /// Read all line and return it.
        /// </summary>
        /// <returns></returns>
        public String ReadConnectionString()
        {
            // Stores the raw buffer, that is the filtered file content, not a string rebuilt from
            // the parsed fields.
            this._db.ConnectionString = this._buffer;
            return this._db.ConnectionString;
        }

        /// <summary>
        /// Parse a existing connection string.
        /// </summary>
        /// <returns>Ole Db Settings</returns>
        public DALSettings Parse()
        {
            return InternalParse();
        }

        /// <summary>
        /// Load file by filename and parse file content.
        /// </summary>
        /// <param name="fileName">Filename with path</param>
        /// <returns></returns>
        public DALSettings Parse(string fileName)
        {
            // A blank name returns null before any file access, and so does a name CorrectFileName
            // cannot resolve.
            if(fileName.IsNullOrTrimmedEmpty())
                return null;

            fileName = UdlParser.CorrectFileName(fileName);
            if (fileName != null)
            {
                // CorrectFileName runs again inside this call. A resolved path that exists is
                // returned unchanged by the second call.
                ReadToConnectionStringLine(fileName);
                return this.InternalParse();
            }
            return null;
        }

        /// <summary>
        /// Parse a existing connection string.
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns>Ole Db Settings</returns>
        public static DALSettings ParseConnectionString(String connectionString)
        {
            UdlParser parser = new UdlParser(connectionString, UdlParserParameterValueType.ConnectionString);
            return parser.Parse();
        }

        /// <summary>
        /// Only a name that does not exist as given and contains no backslash is redirected to a
        /// dbconnect folder two levels above the executing assembly file. Example: assembly
        /// C:\App\bin\Lib.dll and name main.udl give C:\App\dbconnect\main.udl.
        /// </summary>
        public static String CorrectFileName(String fileName)
        {
            if(!File.Exists(fileName) && fileName.IndexOf("\\", System.StringComparison.CurrentCulture) < 0)
            {
                try
                {
                    // Location is the assembly file itself, so Parent is its folder and
                    // Parent.Parent is the folder above that.
                    DirectoryInfo di = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
                    fileName = Path.Combine(di.Parent.Parent.FullName, "dbconnect", fileName);
                }
                catch (Exception)
                {
                    // An assembly at a drive root has no Parent.Parent. The NullReferenceException
                    // lands here and null is returned.
                    return null;
                }
            }
            return fileName;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Filters the Udl file content and puts
        /// the lines that contain the OLE DB parameters
        /// into the buffer, in place of what it held.
        /// </summary>
        /// <param name="fileName">FileName with path</param>
        private void ReadToConnectionStringLine(String fileName)
        {
            fileName = UdlParser.CorrectFileName(fileName);

            StreamReader sr = new StreamReader(fileName);
            _buffer = null;

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();

                // Drops comment lines starting with ';' and the [oledb] section header. The match
                // is case-sensitive, so "[OLEDB]" would be kept.
                if (line.Trim().StartsWith(";", StringComparison.CurrentCulture) || line.IndexOf("[oledb]", StringComparison.CurrentCulture) != -1)
                {
                    continue;
                }
                // Lines are joined without any separator, so only the ';' characters inside the
                // content divide the pairs.
                _buffer += line;
            }
            sr.Close();
        }

        /// <summary>
        /// Parse content and return it.
        /// </summary>
        /// <returns>OLE DB Settings</returns>
        private DALSettings InternalParse()
        {
            // An empty or blank buffer skips parsing and returns _db with whatever it already
            // holds.
            if(!_buffer.IsNullOrTrimmedEmpty())
            { 
                string link = "";
                string val = "";

                // Each segment is matched by an exact, case-sensitive prefix with no space before
                // '='. "Initial Catalog=Sales" sets Database to "Sales"; "initial catalog=Sales"
                // sets nothing.
                string[] lineContent = _buffer.Split(new Char[] { ';' });
                foreach (string line in lineContent)
                {
                    val = line.Trim();


                    // Options for the OLE DB Provider. This connection parameter differs from 
                    // Microsoft SQL Server Driver to OLE DB Driver.
                    // 
                    // mySQL database: {mySQL}
                    // MSSQL Server: {SQL Server} or {SQL Native Client}
                    // MSSQL OLE DB Provider: SQLOLEDB
                    //
                    if(val.Length > 6)
                    {
                        link = null;

                        // The length checks stop Substring from throwing on short segments:
                        // "Driver=" needs at least 7 characters.
                        if (val.Length > 6 && val.Substring(0, 7) == "Driver=")
                        {
                            link = val.Substring(7);
                        }
                        else if (val.Length > 8 && val.Substring(0, 9) == "Provider=")
                        {
                            link = val.Substring(9);
                        }
                        else if (val.Length > 13 && val.Substring(0, 14) == "Data Provider=")
                        {
                            link = val.Substring(14);
                        }

                        if (!String.IsNullOrEmpty(link))
                        {
                            // Any provider value not listed falls back to MSSql2000, the same as
                            // the SQL Server values.
                            switch (link)
                            {
                                case "SQLOLEDB.1":
                                case "SQLOLEDB":
                                case "{SQL Server}":
                                case "{SQL Native Client}":
                                    this._db.ProviderType = ProviderType.MSSql2000;
                                    break;
                                case "{mySQL}":
                                    this._db.ProviderType = ProviderType.MySql;
                                    break;
                                default:
                                    this._db.ProviderType = ProviderType.MSSql2000;
                                    break;
                            }
                        }
                        
                    }

                    // Password
                    if (val.Length > 3 && val.Substring(0, 4) == "Pwd=")
                    {
                        // When both Pwd= and Password= appear, the later segment wins. The same
                        // holds for every setting below.
                        this._db.Password = val.Substring(4);
                    }
                    else if (val.Length > 8 && val.Substring(0, 9) == "Password=")
                    {
                        this._db.Password = val.Substring(9);
                    }

                    // Persist Security Info
                    if (val.Length > 21 && val.Substring(0, 22) == "Persist Security Info=")
                    {
                        link = val.Substring(22).ToLower(CultureInfo.CurrentCulture);
                        // Only "0" or "false", in any case, gives false. Any other value gives
                        // true, including "no" or an empty value.
                        this._db.PersistSecurityInfo = (link == "0" || link == "false" ? false : true);
                    }


                    // Integrated Security - Security with client authentication
                    if (val.Length > 19 && val.Substring(0, 20) == "Integrated Security=")
                    {
                        link = val.Substring(20).ToLower(CultureInfo.CurrentCulture);
                        this._db.IntegratedSecurity = (link == "0" || link == "false" ? false : true);
                    }

                    // User Id
                    if (val.Length > 3 && val.Substring(0, 4) == "Uid=")
                    {
                        this._db.User = val.Substring(4);
                    }
                    else if (val.Length > 7 && val.Substring(0, 8) == "User ID=")
                    {
                        this._db.User = val.Substring(8);
                    }

                    // Database
                    if (val.Length > 8 && val.Substring(0, 9) == "Database=")
                    {
                        this._db.Database = val.Substring(9);
                    }
                    else if (val.Length > 15 && val.Substring(0, 16) == "Initial Catalog=")
                    {
                        this._db.Database = val.Substring(16);
                    }

                    // Server and eventually Port (PostgreSQL)
                    if (val.Length > 6 && val.Substring(0, 7) == "Server=")
                    {
                        // The value is stored whole, so a port written after the server name stays
                        // part of Server.
                        this._db.Server = val.Substring(7);
                    }
                    else if (val.Length > 11 && val.Substring(0, 12) == "Data Source=")
                    {
                        this._db.Server = val.Substring(12);
                    }

                    // Port, port number, only using by ProviderType.PostgreSQL
                    if (val.Length > 4 && val.Substring(0, 5) == "Port=")
                    {
                        this._db.Port = val.Substring(5);
                    }

                    // Trusted_Connection - Security with client authentication
                    if (val.Length > 18 && val.Substring(0, 19) == "Trusted_Connection=")
                    {
                        link = val.Substring(19).ToLower(CultureInfo.CurrentCulture);
                        this._db.TrustedConnection = (link == "0" || link == "false" ? false : true);
                    }

                    // MS SQL specific
                    // User Instance - Access local database
                    if (val.Length > 13 && val.Substring(0, 14) == "User Instance=")
                    {
                        link = val.Substring(14).ToLower(CultureInfo.CurrentCulture);
                        this._db.UserInstance = (link == "0" || link == "false" ? false : true);
                    }

                    // MS SQL specific
                    // MARS - Multiple Active result sets
                    if (val.Length > 24 && val.Substring(0, 25) == "MultipleActiveResultSets=")
                    {
                        link = val.Substring(25).ToLower(CultureInfo.CurrentCulture);
                        this._db.MultipleActiveResultSets = (link == "0" || link == "false" ? false : true);
                    }

                    // MS SQL specific
                    // Failover Partner - DNS name of redundanat or mirrored database
                    if (val.Length > 16 && val.Substring(0, 17) == "Failover Partner=")
                    {
                        link = val.Substring(17).ToLower(CultureInfo.CurrentCulture);
                        this._db.FailoverPartner = val.Substring(17);
                    }
                }
            }
            // The same _db instance is returned on every call, so the caller shares it with this
            // parser.
            return this._db;
        }
        #endregion
    }

    /// <summary>
    /// Value type for UDL parsing
    /// </summary>
    public enum UdlParserParameterValueType
    {
        Filename, ConnectionString
    }
}
