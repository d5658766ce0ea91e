using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;
using System.Transactions;

namespace Tallalix.Foundation.Data
{
    public class DAL : IDisposable
    {
        private DbConnection _translessConnection;
        private bool disposed;
        private DALSettings _settings;
        private string _connectionString;
        private DbProviderFactory _providerFactory;
        private int _commandTimeout;
        private string _configurationName;
        private static int _connectionCounter;

        /// <summary>
        /// Erzeugt zu den übergebenen Datenbankeinstellungen eine Datenbankklasse.
        /// </summary>
        /// <param name="dbConfig"></param>
        public DAL(DALSettings dbConfig)
        {
            this._settings = dbConfig;
            this._connectionString = dbConfig.ConnectionString;
            this._commandTimeout = -1;
        }

        /// <summary>
        /// erzeugt die DAL - Klasse, gibt alle zugeordneten Objekt wieder frei.
        /// </summary>
        ~DAL()
        {
            Dispose(false);
        }

        /// <summary>
        /// gibt die nicht - verwalteten Objekte wieder frei.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// gibt die nicht - verwalteten Objekte frei. Schließt auch die Verbindung.
        /// </summary>
        /// <param name="disposing">true, wenn die verschiedenen Objekte freigekegeben werden sollen.
        /// false wenn nur die Datenbankverbindung geschlossen werden soll.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_translessConnection != null)
                {
                    _translessConnection.Dispose();
                    _translessConnection = null;
                }
            }
            disposed = true;
        }
        
        /// <summary>
        /// Erstellt anhand des angegebenen Datenbanknamens eine erste Instanz der Datenbankklasse.
        /// </summary>
        /// <param name="connectionStringName">Name des Datenbanklog.</param>
        /// <returns></returns>
        public static DAL FromConfiguration(string connectionStringName)
        {
            return new DAL(DALSettings.FromConfiguration(connectionStringName))
                { _configurationName = connectionStringName };
        }

        public static DAL FromConnectionString(string connectionString)
        {
            return new DAL(UdlParser.ParseConnectionString(connectionString));
        }
     
        public DALSettings Settings
        {
            get
            {
                return _settings;
            }
        }

        /// <summary>
        /// Liefert den Namen der Datenbankverbindung aus der die Verbindung hergestellt wurde.
        /// </summary>
        public string ConfigurationName
        {
            get
            {
                return _configurationName;
            }
        }

        /// <summary>
        /// Liefert oder setzt den Timeoutwert für die Ausführung von
        /// Befehlen in Millisekunden.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                return _commandTimeout;
            }
            set
            {
                _commandTimeout = value;
            }
        }

        /// <summary>
        /// Liefert oder setzt den Timeoutwert für die Ausführung von
        /// Befehlen. Hierbei wird der Wert in Sekunden angegeben.
        /// </summary>
        public int CommandTimeoutInSeconds
        {
            get
            {
                return _commandTimeout / 1000;
            }
            set
            {
                try
                {
                    _commandTimeout = checked(value * 1000);
                }
                catch (OverflowException)
                {
                    _commandTimeout = value;
                }
                
            }
        }

        public void CloseConnection()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            if (Transaction.Current == null
                && _translessConnection != null
                && _translessConnection.State == ConnectionState.Open)
            {
                _translessConnection.Close();
                _translessConnection = null;
                _connectionCounter--;
            }
        }

        /// <summary>
        /// gibt an ob eine Datenbank verbindung besteht.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                Transaction trans = Transaction.Current;
                if (trans == null)
                {
                    return _translessConnection != null && _translessConnection.State == ConnectionState.Open;
                }
                else
                {
                    lock (_transConnections)
                    {
                        return _transConnections.ContainsKey(TransKey(trans));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the configured connection.
        /// </summary>
        public bool OpenConnection()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            Transaction trans = Transaction.Current;
            bool state;
            if (trans == null)
            {
                if (this._translessConnection != null && this._translessConnection.State == ConnectionState.Open)
                    state = false;
                else
                {
                    this._translessConnection = CreateConnection();
                    state = true;
                }
            }
            else
            {
                DbConnection con = null;
                Tuple<Transaction, string> key = TransKey(trans);
                lock (_transConnections)
                {
                    if (_transConnections.TryGetValue(key, out con))
                    {
                        state = false;
                    }
                    else
                    {
                        con = CreateConnection();
                        con.StateChange += new StateChangeEventHandler(con_StateChange);

                        trans.TransactionCompleted += new TransactionCompletedEventHandler(trans_TransactionCompleted);

                        _transConnections.Add(key, con);

                        state = false;
                    }
                }
            }
            return state;
        }

        void con_StateChange(object sender, StateChangeEventArgs e)
        {
            if (e.CurrentState != ConnectionState.Open)
            {
                lock (_transConnections)
                {
                    foreach (var kvpair in _transConnections)
                    {
                        if (kvpair.Value == sender)
                        {
                            _transConnections.Remove(kvpair.Key);
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Schließt die Verbindung der abgeschlossenen Transaktion.
        /// </summary>
        /// <param name="sender">Wer löst das Event aus.</param>
        /// <param name="e">Ereignisargumente.</param>
        void trans_TransactionCompleted(object sender, TransactionEventArgs e)
        {
            lock (_transConnections)
            {
                // A connection that was closed before the transaction ended has already been
                // removed by con_StateChange.
                Tuple<Transaction, string> key = TransKey(e.Transaction);
                DbConnection con;
                if (!_transConnections.TryGetValue(key, out con))
                    return;
                con.StateChange -= new StateChangeEventHandler(con_StateChange);
                
                con.Close();

                _transConnections.Remove(key);
            }
        }

        public DbCommand CreateCommand()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            return ProviderFactory.CreateCommand();
        }
        
        /// <summary>
        /// Führt einen Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="cmd">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>Die Anzahl der veränderten Zeilen.</returns>
        public int ExecuteNonQuery(IDbCommand cmd)
        {
            if(disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if(cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }
            bool closeCon = OpenConnection();
            
            cmd.Connection = this.GetConnection();
            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;
            int numRows = cmd.ExecuteNonQuery();

            cmd.Connection = null;
            if(closeCon)
                CloseConnection();

            return numRows;
        }
        
        /// <summary>
        /// Führt eine SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>Die Anzahl der veränderten Zeilen.</returns>
        public int ExecuteNonQuery(string query)
        {
            IDbCommand cmd = this.CreateCommand();
            cmd.CommandText = query;
            return ExecuteNonQuery(cmd);
        }
        
        /// <summary>
        /// Führt eine SQL-Abfrage im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <param name="startAsTransaction">Gibt an ob der SQL-Befehl in einer Transaktion ausgeführt werden soll.</param>
        /// <returns>Die Anzahl der veränderten Zeilen.</returns>
        [Obsolete("Use TransactionScopes for transactional operations instead.")]
        public int ExecuteNonQuery(string query, bool startAsTransaction)
        {
            if(disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if(query == null)
            {
                throw new ArgumentNullException("query");
            }
            int numRows;
            if (startAsTransaction)
            {
                using (TransactionScope t = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    numRows = ExecuteNonQuery(query);
                    t.Complete();
                }
            }
            else
            {
                numRows = ExecuteNonQuery(query);
            }
            return numRows;
        }
        
        /// <summary>
        /// Führt einen SQL-Text-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>DataSet des SQL-Befehls.</returns>
        public DataSet ExecuteQuery(string query)
        {
            return ExecuteQuery(query, CommandType.Text);
        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <param name="cmdType">Art des SQL-Befehls.</param>
        /// <returns>DataSet des SQL-Befehls.</returns>
        public DataSet ExecuteQuery(string query, System.Data.CommandType cmdType)
        {
            if(disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if(query == null)
            {
                throw new ArgumentNullException("query");
            }
            
            DataSet ds = new DataSet();

            bool closeCon = OpenConnection();

            IDbCommand cmd = CreateCommand();
            cmd.Connection = this.GetConnection();
            cmd.CommandText = query;
            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;
            cmd.CommandType = cmdType;

            IDbDataAdapter da = GetDataAdapter(cmd);
            da.Fill(ds);

            if(closeCon)
            {
                CloseConnection();
            }

            return ds;
        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="cmd">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>IDataReader des SQL-Befehls.</returns>
        public IDataReader ExecuteQueryForDataReader(IDbCommand cmd)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }

            DbConnection con = GetConnection();
            if (con == null)
            {
                throw new InvalidOperationException("Database connection not available.");
            }

            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;

            cmd.Connection = con;

            IDataReader dr = cmd.ExecuteReader();

            return dr;
        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="cmd">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>ADO.NET DB READER des SQL-Befehls.</returns>
        public DbDataReader ExecuteQueryForDataReader(DbCommand cmd)
        {
            return (DbDataReader) ExecuteQueryForDataReader((IDbCommand) cmd);
        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <param name="cmdType">Art des SQL-Befehls.</param>
        /// <returns>IDataReader des SQL-Befehls.</returns>
        public IDataReader ExecuteQueryForDataReader(string query, CommandType cmdType)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            IDbCommand cmd = this.CreateCommand();
            cmd.CommandText = query;
            cmd.CommandType = cmdType;

            return this.ExecuteQueryForDataReader(cmd);
        }
        
        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="cmd">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>DataTableReader des SQL-Befehls.</returns>
        public DataTableReader ExecuteQueryForDataTableReader(IDbCommand cmd)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }

            bool closeCon = OpenConnection();

            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;

            cmd.Connection = this.GetConnection();

            DataTableReader dr = null;
            IDbDataAdapter dda = GetDataAdapter(cmd);
            DataSet ds = new DataSet();
            dda.Fill(ds);

            if (ds != null)
            {
                dr = ds.CreateDataReader();
            }

            if (closeCon)
            {
                this.CloseConnection();
            }

            return dr;
        }
        
        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <param name="cmdType">Art des SQL-Befehls.</param>
        /// <returns>DataTableReader des SQL-Befehls.</returns>
        public DataTableReader ExecuteQueryForDataTableReader(string query, System.Data.CommandType cmdType)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            bool closeCon = OpenConnection();

            IDbCommand cmd = this.CreateCommand();
            cmd.CommandText = query;

            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;

            cmd.CommandType = cmdType;
            cmd.Connection = this.GetConnection();

            DataTableReader dr = null;
            IDbDataAdapter dda = GetDataAdapter(cmd);
            DataSet ds = new DataSet();
            dda.Fill(ds);

            if (ds != null)
            {
                dr = ds.CreateDataReader();
            }

            if (closeCon)
            {
                this.CloseConnection();
            }

            return dr;

        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="cmd">SQL-Befehl der ausgeführt werden soll.</param>
        /// <returns>Object des SQL-Befehls.</returns>
        public Object ExecuteScalar(IDbCommand cmd)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }

            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }

            Object returnValue;
            bool closeCon = OpenConnection();

            if (CommandTimeoutInSeconds > 0)
                cmd.CommandTimeout = CommandTimeoutInSeconds;
            else
                cmd.CommandTimeout = 60;
            
            cmd.Connection = this.GetConnection();
            returnValue = cmd.ExecuteScalar();

            if (closeCon)
            {
                CloseConnection();
            }

            return returnValue;
        }
        
        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="query">SQL-Befehl der ausgeführt werden soll.</param>
        /// <param name="cmdType">Art des SQL-Befehls.</param>
        /// <returns>Object des SQL-Befehls.</returns>
        public Object ExecuteScalar(string query, System.Data.CommandType cmdType)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            IDbCommand cmd = CreateCommand();
            cmd.CommandText = query;
            cmd.CommandType = cmdType;

            return ExecuteScalar(cmd);
        }

        /// <summary>
        /// Führt einen SQL-Befehl im Datenbanknamen aus.
        /// </summary>
        /// <param name="data">DataSet mit den Daten.</param>
        /// <param name="table">Tabellenname in der Datenbank.</param>
        /// <returns>Anzahl der geänderten Zeilen.</returns>
        public int ExecuteUpdate(DataSet data, string table)
        {
            if(disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
            if(data == null)
            {
                throw new ArgumentNullException("data");
            }
            if(table == null)
            {
                throw new ArgumentNullException("table");
            }
            if(!Regex.IsMatch(table, @"^[\w\.\[\]]*$"))
            {
                throw new ArgumentException("Invalid table name.", "table");
            }

            int numRows = 0;

            bool closeCon = OpenConnection();
            
            System.Data.Common.DbCommand cmd = ProviderFactory.CreateCommand();
            cmd.CommandText = string.Format("SELECT * FROM {0}", table);
            cmd.Connection = GetConnection();
            System.Data.Common.DbDataAdapter da = ProviderFactory.CreateDataAdapter();
            da.SelectCommand = cmd;

            System.Data.Common.DbCommandBuilder builder = ProviderFactory.CreateCommandBuilder();
            
            builder.DataAdapter = da;
            da.UpdateCommand = builder.GetUpdateCommand();
            // A data set table named like the database table is updated by that name.
            numRows = data.Tables.Contains(table) ? da.Update(data, table) : da.Update(data);
            
            if(closeCon)
                CloseConnection();

            return numRows;
        }

        /// <summary>
        /// Erstellt anhand der SQL-Servereinstellungen den SQL-Connectionstext.
        /// </summary>
        private DbConnection CreateConnection()
        {
            DbConnection con = ProviderFactory.CreateConnection();

            if (_connectionString != _settings.ConnectionString)
            {
                _connectionString = _settings.ConnectionString;
            }

            con.ConnectionString = _connectionString;
            try
            {
                con.Open();
                _connectionCounter++;
                return con;
            }
            catch(Exception)
            {
                con.Open();
                _connectionCounter++;
                return con;
            }
        }

        private DbConnection GetConnection()
        {
            Transaction trans = Transaction.Current;
            if(trans == null)
            {
                return _translessConnection;
            }
            else
            {
                DbConnection con = null;
                lock (_transConnections)
                {
                    _transConnections.TryGetValue(TransKey(trans), out con);
                }
                return con;
            }
        }

        /// <summary>
        /// Gibt den zum gewählten ADO-Datenbanktypen entsprechenden Data Adapter zurück.
        /// </summary>
        /// <param name="cmd">DataRecordset</param>
        /// <returns>Gibt den zum gewählten ADO-Datenbanktypen entsprechenden Data Adapter zurück.</returns>
        private IDbDataAdapter GetDataAdapter(IDbCommand cmd)
        {
            IDbDataAdapter da = ProviderFactory.CreateDataAdapter();
            da.SelectCommand = cmd;

            return da;
        }

        private DbProviderFactory ProviderFactory
        {
            get
            {
                if(_providerFactory == null)
                {
                    _providerFactory = DbProviderFactories.GetFactory(_settings.ProviderName);
                }
                return _providerFactory;
            }
        }
        



        /// <summary>
        /// Liefert den Schlüssel der Verbindung in der Transaktion. Er enthält die Verbindungszeichenfolge,
        /// damit zwei Datenbanken in derselben Transaktion nicht dieselbe Verbindung benutzen.
        /// </summary>
        private Tuple<Transaction, string> TransKey(Transaction trans)
        {
            return Tuple.Create(trans, _settings.ConnectionString);
        }

        /// <summary>
        /// Transaktionsstatische Zuordnung zur Verbindung.
        /// </summary>
        private static Dictionary<Tuple<Transaction, string>, DbConnection> _transConnections =
            new Dictionary<Tuple<Transaction, string>, DbConnection>();
        
    }

}
