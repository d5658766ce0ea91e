namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// The database systems that DALSettings knows.
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Microsoft SQL Server (provider System.Data.SqlClient).
        /// </summary>
        MSSql2000,

        /// <summary>
        /// MySQL or MariaDB (provider MySql.Data.MySqlClient).
        /// </summary>
        MySql,
    }
}
