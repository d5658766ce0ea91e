using System;
using System.Data;
using System.Data.Common;

namespace Tallalix.Foundation.Data
{
    public class SimpleDAL
    {
        #region Members
        private IDbConnection _idbcon;
        private DALSettings _dbcfg;
        private string _connectionString;
        private int _commandtimeout;
        #endregion Members
        #region Constructors
        /// <summary>
        /// Initialize a new instance of the Class
        /// </summary>
        /// <param name="dbConfig">The database settings containing the provider name and the connection string</param>
        public SimpleDAL(DALSettings dbConfig)
        {
            _dbcfg = dbConfig;
            _connectionString = dbConfig.ConnectionString;
            // -1 means no override: every execute method only applies the timeout when it is
            // at least one second, leaving the provider default.
            _commandtimeout = -1;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Gets/Sets the database command/query timeout in milliseconds
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return _commandtimeout;
            }
            set
            {
                _commandtimeout = value;
            }
        } 

        /// <summary>
        /// Gets/Sets the database command/query timeout in seconds. Note: when getting the value in seconds it is the result of an integer division. 1000 Milliseconds equals 1 second. Query all Properties to keep to original values
        /// </summary>
        public int CommandTimeoutInSeconds
        {
            get
            {
                // Integer division truncates, so 1500 ms reads back as 1 second and -1 reads back
                // as 0.
                return _commandtimeout / 1000;
            }
            set
            {
                // Seconds are stored as milliseconds; large values can overflow int when
                // multiplied by 1000.
                _commandtimeout = value * 1000;
            }
        }

        /// <summary>
        /// Opens a sql datasource connection
        /// </summary>
        /// <returns></returns>
        public bool OpenConnection()
        {
            // Returns true only when this call opened the connection; callers use that to decide
            // whether they should close it again.
            if (_idbcon == null || _idbcon.State != ConnectionState.Open)
            {
                try
                {
                    // The provider factory is resolved by invariant name from DALSettings on every
                    // open, so the provider must be registered with DbProviderFactories.
                    DbProviderFactory dbprov = System.Data.Common.DbProviderFactories.GetFactory(_dbcfg.ProviderName);
                    IDbConnection dbConnection = dbprov.CreateConnection();
                    dbConnection.ConnectionString = _connectionString;
                    dbConnection.Open();
                    // The field is assigned only after Open succeeds, so a failed open leaves the
                    // previous connection object in place.
                    _idbcon = dbConnection;
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception("Error on connecting to the database server!", ex);
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Closes a open database connection
        /// </summary>
        public void CloseConnection()
        {
            if (_idbcon != null && _idbcon.State != ConnectionState.Closed)
            {
                _idbcon.Close();
            }
        }

        /// <summary>
        /// Creates a ADO Command Object
        /// </summary>
        /// <returns></returns>
        public DbCommand CreateCommand()
        {
            DbProviderFactory dbprov = System.Data.Common.DbProviderFactories.GetFactory(_dbcfg.ProviderName);
            return dbprov.CreateCommand();
        }

        /// <summary>
        /// Executes a Sql Command without returning a result
        /// </summary>
        /// <param name="query">The Sql-Command</param>
        /// <returns>The records affected</returns>
        public int ExecuteNonQuery(string query)
        {
            int recordsAffected = 0;
            // Only a connection opened by this call is closed, so an outer caller's open
            // connection survives.
            bool closeafter = OpenConnection();
            if (_idbcon.State == ConnectionState.Open)
            {
                IDbCommand cmd = _idbcon.CreateCommand();                
                cmd.CommandText = query;
                recordsAffected = cmd.ExecuteNonQuery();
                if (closeafter)
                    CloseConnection();
            }
            return recordsAffected;
        }

        /// <summary>
        /// Executes a Sql Command without returning a result
        /// </summary>
        /// <param name="cmd">Sql IDbCommand statement</param>
        /// <returns>The records affected</returns>
        public int ExecuteNonQuery(IDbCommand cmd)
        {
            if (cmd == null)
                throw new ArgumentNullException("cmd");
            bool closeafter = OpenConnection();
            // The command's own connection and timeout are saved and restored afterwards so the
            // caller's command is left as it was, also when the execution fails.
            IDbConnection lastconnection = cmd.Connection;
            int timeout = cmd.CommandTimeout;
            // IDbCommand.CommandTimeout counts seconds, so the timeout is passed in seconds.
            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            cmd.Connection = this._idbcon;
            try
            {
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.CommandTimeout = timeout;
                cmd.Connection = lastconnection;
                // Only a connection opened by this call is closed, so an outer caller's open
                // connection survives.
                if (closeafter)
                    CloseConnection();
            }
        }

        /// <summary>
        /// Executes a Sql Query
        /// </summary>
        /// <param name="query">query as text</param>
        /// <returns>the DataSet from database</returns>
        public DataSet  ExecuteQuery(string query)
        {
            return this.ExecuteQuery(query, System.Data.CommandType.Text);
        }

        /// <summary>
        /// Executes a Sql Query
        /// </summary>
        /// <param name="query">query as text</param>
        /// <returns>the DataSet from database</returns>
        public DataSet ExecuteQuery(string query, CommandType cmdtype)
        {
            bool closeafter = OpenConnection();
            DataSet resultset = new DataSet();
            // After OpenConnection either succeeds or throws, this check only fires if the
            // connection was open and then dropped.
            if (_idbcon.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Database connection not available.");
            }
            if (_idbcon.State == ConnectionState.Open)
            {
                IDbCommand cmd = _idbcon.CreateCommand();
                if (CommandTimeoutInSeconds > 0)
                    cmd.CommandTimeout = CommandTimeoutInSeconds;
                cmd.CommandText = query;
                cmd.CommandType = cmdtype;
                IDbDataAdapter adapter = _GetDataAdapter(cmd);
                try
                {
                    adapter.Fill(resultset);
                }
                finally
                {
                    // The connection is closed afterwards only if this call opened it.
                    if (closeafter)
                        CloseConnection();
                }
            }
            return resultset;
        }

        /// <summary>
        /// Executes a Sql Query
        /// </summary>
        /// <param name="query">query as IDbCommand statement</param>
        /// <returns>the DataSet from database</returns>
        public DataSet  ExecuteQuery(IDbCommand cmd)
        {
            bool closeafter = OpenConnection();
            DataSet resultset = new DataSet();
            if (_idbcon.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Database connection not available.");
            }
            if (_idbcon.State == ConnectionState.Open)
            {
                // Unlike the IDbCommand overload of ExecuteNonQuery, the command's connection and
                // timeout are not restored after filling.
                if (CommandTimeoutInSeconds > 0)
                    cmd.CommandTimeout = CommandTimeoutInSeconds;
                cmd.Connection = this._idbcon;
                IDbDataAdapter adapter = _GetDataAdapter(cmd);
                adapter.Fill(resultset);
                if (closeafter)
                    CloseConnection();
            }
            return resultset;
        }

        /// <summary>
        /// Executes a sql query and returns a database data reader
        /// </summary>
        /// <param name="cmd">Sql IDbCommand statement</param>
        /// <returns>The database data reader</returns>
        public IDataReader ExecuteQueryForDataReader(IDbCommand cmd)
        {
            IDataReader reader = null;
            // This overload does not open the connection; OpenConnection must be called first, and
            // before any open _idbcon is null and this line throws.
            if (_idbcon.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("Database connection not available.");
            }
                if (CommandTimeoutInSeconds > 0)
                   cmd.CommandTimeout = CommandTimeoutInSeconds;
            cmd.Connection = this._idbcon;
            // The reader holds the open connection; the caller must close the reader and then the
            // connection.
            reader = cmd.ExecuteReader();
            return reader;
        }


        /// <summary>
        /// Executes a sql query and returns a database data reader
        /// </summary>
        /// <param name="query">sql query</param>
        /// <returns>The database data reader</returns>
        public IDataReader ExecuteQueryForDataReader(string query, CommandType cmdtype)
        {
            IDataReader reader = null;
            // Without an open connection this returns null instead of throwing, and a null _idbcon
            // throws here.
            if (_idbcon.State == ConnectionState.Open)
            {
                IDbCommand cmd = _idbcon.CreateCommand();
                if (CommandTimeoutInSeconds > 0)
                    cmd.CommandTimeout = CommandTimeoutInSeconds;
                cmd.CommandText = query;
                cmd.CommandType = cmdtype;
                reader = cmd.ExecuteReader();
            }
            return reader;
        }

        /// <summary>
        /// Executes a sql query and returns a DataTable reader
        /// </summary>
        /// <param name="query">query Command Text</param>
        /// <returns>The database data table reader</returns>
        public DataTableReader ExecuteQueryForDataTableReader(IDbCommand cmd)
        {
            bool closeafter = OpenConnection();
            DataTableReader reader = null;
            if (_idbcon.State == ConnectionState.Open)
            {
                if (CommandTimeoutInSeconds > 0)
                    cmd.CommandTimeout = CommandTimeoutInSeconds;
                cmd.Connection = this._idbcon;
                IDbDataAdapter adapter = _GetDataAdapter(cmd);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                // Fill runs into a new DataSet, so ds is never null at this point.
                if(ds != null)
                    reader = ds.CreateDataReader();
                if (closeafter)
                    CloseConnection();
            }
            return reader;
        }

        /// <summary>
        /// Executes a sql query and returns a DataTable reader
        /// </summary>
        /// <returns>The database data table reader</returns>
        public DataTableReader ExecuteQueryForDataTableReader(string query, CommandType cmdtype)
        {
            bool closeafter = OpenConnection();
            DataTableReader reader = null;
            if (_idbcon.State == ConnectionState.Open)
            {
                IDbCommand cmd = _idbcon.CreateCommand();
                if (CommandTimeoutInSeconds > 0)
                    cmd.CommandTimeout = CommandTimeoutInSeconds;
                cmd.CommandText = query;
                cmd.CommandType = cmdtype;
                IDbDataAdapter adapter = _GetDataAdapter(cmd);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                reader = ds.CreateDataReader();
                if (closeafter)
                    CloseConnection();
            }
            return reader;
        }

        /// <summary>
        /// Executes a Sql Command and returns a single value
        /// </summary>
        /// <param name="cmd">Sql IDbCommand statement</param>
        /// <returns>The first value of the first line of the resultset</returns>
        public object ExecuteScalar(IDbCommand cmd)
        {
            object result;
            // Only a connection opened here is closed again after the scalar is read.
            bool closeafter = OpenConnection();
            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            cmd.Connection = this._idbcon;
            result = cmd.ExecuteScalar();
            if (closeafter)
                CloseConnection();
            return result;
        }

        /// <summary>
        /// Executes a Sql Command and returns a single value
        /// </summary>
        /// <param name="query">The Sql-Command(scalar) will only return the first value of the first line of resultset</param>
        /// <returns>The first value of the first line of the resultset <see cref="CommandType"/></returns>
        public object ExecuteScalar(string query, CommandType cmdType)
        {
            bool closeafter = OpenConnection();
            IDbCommand cmd = _idbcon.CreateCommand();
            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            cmd.CommandText = query;
            cmd.CommandType = cmdType;
            object result = cmd.ExecuteScalar();
            // Only a connection opened here is closed again after the scalar is read.
            if (closeafter)
                CloseConnection();
            return result;
        }

        /// <summary>
        /// Updates a database table with a data set
        /// </summary>
        /// <param name="data">the dataset with the changes</param>
        /// <param name="table">the table to update</param>
        /// <returns>the count of updated recordsets</returns>
        public int ExecuteUpdate(DataSet data, string table)
        {
            int recordsAffected = 0;
            bool closeafter = OpenConnection();
            if (_idbcon.State == ConnectionState.Open)
            {
                DbProviderFactory dbprov = System.Data.Common.DbProviderFactories.GetFactory(_dbcfg.ProviderName);
                DbCommand cmd = dbprov.CreateCommand();
                // The table name is concatenated into the SQL text, and the command builder
                // derives the update statement from this select, so the table needs a primary key
                // or unique column.
                cmd.CommandText = "SELECT * FROM " + table;
                cmd.Connection = (DbConnection)_idbcon;
                DbDataAdapter adapter = dbprov.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                DbCommandBuilder cmdbuilder = dbprov.CreateCommandBuilder();
                cmdbuilder.DataAdapter = adapter;
                adapter.UpdateCommand = cmdbuilder.GetUpdateCommand();
                // Only UpdateCommand is set explicitly. A data set table named like the database
                // table is updated by that name, otherwise the adapter's default table.
                recordsAffected = data.Tables.Contains(table) ? adapter.Update(data, table) : adapter.Update(data);
                if (closeafter)
                    CloseConnection();
            }
            return recordsAffected;
        }

        /// <summary>
        /// Returns a database-type-specific dataadapter
        /// </summary>
        /// <param name="cmd">sql query statement</param>
        /// <returns>a database-type specific data adapter</returns>
        private IDbDataAdapter _GetDataAdapter(IDbCommand cmd)
        {
            // A fresh provider-specific adapter is built for each command so that Fill works with
            // any registered provider.
            DbProviderFactory dbprov = System.Data.Common.DbProviderFactories.GetFactory(_dbcfg.ProviderName);
            IDbDataAdapter adapter = dbprov.CreateDataAdapter();
            adapter.SelectCommand = cmd;
            return adapter;
        }
        #endregion Methods
    }
}
