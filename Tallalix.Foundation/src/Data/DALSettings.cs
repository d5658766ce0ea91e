using System;
using System.Configuration;
using System.Text;

namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// The settings of a database connection: the ADO.NET provider name and the connection string,
    /// either taken from the application configuration or built from the parts that UdlParser reads.
    /// </summary>
    public class DALSettings
    {
        private string _providerName;
        private string _connectionString;

        #region Properties

        /// <summary>
        /// The database system.
        /// </summary>
        public ProviderType ProviderType { get; set; }

        /// <summary>
        /// The server name.
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// The port of the server.
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// The database name.
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// The user name.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Persist Security Info; null if not given.
        /// </summary>
        public bool? PersistSecurityInfo { get; set; }

        /// <summary>
        /// Integrated Security; null if not given.
        /// </summary>
        public bool? IntegratedSecurity { get; set; }

        /// <summary>
        /// Trusted_Connection; null if not given.
        /// </summary>
        public bool? TrustedConnection { get; set; }

        /// <summary>
        /// User Instance (MS SQL); null if not given.
        /// </summary>
        public bool? UserInstance { get; set; }

        /// <summary>
        /// MultipleActiveResultSets (MS SQL); null if not given.
        /// </summary>
        public bool? MultipleActiveResultSets { get; set; }

        /// <summary>
        /// Failover Partner (MS SQL).
        /// </summary>
        public string FailoverPartner { get; set; }

        /// <summary>
        /// The invariant name of the ADO.NET provider for DbProviderFactories. Unless set, it
        /// follows ProviderType: System.Data.SqlClient for MSSql2000, MySql.Data.MySqlClient for MySql.
        /// </summary>
        public string ProviderName
        {
            get
            {
                if (_providerName != null)
                    return _providerName;

                return ProviderType == ProviderType.MySql ? "MySql.Data.MySqlClient" : "System.Data.SqlClient";
            }
            set { _providerName = value; }
        }

        /// <summary>
        /// The connection string. Unless set, it is built from the given parts with ADO.NET keywords.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (_connectionString != null)
                    return _connectionString;

                StringBuilder sb = new StringBuilder();
                if (ProviderType == ProviderType.MySql)
                {
                    Append(sb, "Server", Server);
                    Append(sb, "Port", Port);
                }
                else
                    Append(sb, "Server", Port.IsNullOrTrimmedEmpty() ? Server : Server + "," + Port);
                Append(sb, "Database", Database);
                Append(sb, "User ID", User);
                Append(sb, "Password", Password);
                Append(sb, "Persist Security Info", PersistSecurityInfo);
                Append(sb, "Integrated Security", IntegratedSecurity);
                Append(sb, "Trusted_Connection", TrustedConnection);
                Append(sb, "User Instance", UserInstance);
                Append(sb, "MultipleActiveResultSets", MultipleActiveResultSets);
                Append(sb, "Failover Partner", FailoverPartner);
                return sb.ToString();
            }
            set { _connectionString = value; }
        }

        #endregion

        /// <summary>
        /// Reads the connection string and provider name of the named entry of the application's
        /// connectionStrings section.
        /// </summary>
        /// <param name="connectionStringName">The name of the entry.</param>
        /// <returns>The settings of that entry.</returns>
        public static DALSettings FromConfiguration(string connectionStringName)
        {
            ConnectionStringSettings entry = ConfigurationManager.ConnectionStrings[connectionStringName];
            if (entry == null)
                throw new ArgumentException("The connection string [" + connectionStringName + "] is not configured.", "connectionStringName");

            return new DALSettings { ConnectionString = entry.ConnectionString, ProviderName = entry.ProviderName };
        }

        /// <summary>
        /// Appends "keyword=value;" if the value was given.
        /// </summary>
        private static void Append(StringBuilder sb, string keyword, object value)
        {
            if (value != null && !value.ToString().IsNullOrTrimmedEmpty())
                sb.Append(keyword).Append('=').Append(value).Append(';');
        }
    }
}
