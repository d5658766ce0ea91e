/*
 * Runs DAL and SimpleDAL against a live MySQL database named tallalix_test, covering queries,
 * parameterized commands, data-set updates, ambient transactions, command timeouts, disposal
 * checks and the safe reader accessors. xUnit builds a new instance for each test, so the
 * constructor drops and recreates dal_items first and every test starts from an empty table. Most
 * tests open the DAL through the TallalixTest configuration entry; the rest build settings from
 * the ConnectionString constant through UdlParser.ParseConnectionString. The Insert and
 * AddParameter helpers add parameterized rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Transactions;
using Tallalix.Foundation.Data;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// DAL, SimpleDAL and the readers against the MariaDB server named in App.config.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// Parsed with UdlParser.ParseConnectionString wherever a test needs settings without the
        /// configuration entry; Driver={mySQL} selects the MySQL provider.
        /// </summary>
        private const string ConnectionString = "Driver={mySQL};Server=localhost;Database=tallalix_test;Uid=tallalix;Pwd=tallalix";

        /// <summary>
        /// Because this runs before every test, rows left by one test cannot change the counts
        /// another expects; the name column allows NULL for the null-value reads.
        /// </summary>
        public DatabaseTests()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            {
                dal.ExecuteNonQuery("DROP TABLE IF EXISTS dal_items");
                dal.ExecuteNonQuery("CREATE TABLE dal_items (id INT PRIMARY KEY, name VARCHAR(50) NULL)");
            }
        }

        /// <summary>
        /// A null name is sent as DBNull.Value, which is how ADO.NET parameters express SQL NULL,
        /// and the assertion fails the test unless exactly one row was inserted.
        /// </summary>
        private static void Insert(DAL dal, int id, string name)
        {
            DbCommand cmd = dal.CreateCommand();
            cmd.CommandText = "INSERT INTO dal_items (id, name) VALUES (@id, @name)";
            AddParameter(cmd, "@id", id);
            AddParameter(cmd, "@name", (object)name ?? DBNull.Value);
            Assert.Equal(1, dal.ExecuteNonQuery(cmd));
        }

        private static void AddParameter(IDbCommand cmd, string name, object value)
        {
            // Works through the IDbCommand interface, so the same helper serves commands created
            // by DAL and by SimpleDAL.
            IDbDataParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value;
            cmd.Parameters.Add(parameter);
        }

        [Fact]
        public void DalFromConfigurationWritesAndReads()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            {
                Insert(dal, 1, "one");
                Insert(dal, 2, null);

                // Rows come back in id order, so row 0 is id 1 with the name one.
                DataSet ds = dal.ExecuteQuery("SELECT id, name FROM dal_items ORDER BY id");
                Assert.Equal(2, ds.Tables[0].Rows.Count);
                Assert.Equal("one", ds.Tables[0].Rows[0]["name"]);
                Assert.Equal(2L, Convert.ToInt64(dal.ExecuteScalar("SELECT COUNT(*) FROM dal_items", CommandType.Text)));

                // The data-reader overload needs an open connection, so it is opened explicitly
                // here and closed only after the reader has been disposed.
                dal.OpenConnection();
                DbCommand cmd = dal.CreateCommand();
                cmd.CommandText = "SELECT id, name FROM dal_items ORDER BY id";
                using (IDataReader reader = dal.ExecuteQueryForDataReader((IDbCommand)cmd))
                {
                    Assert.True(reader.Read());
                    // GetSafeValue returns default(T) for an unknown column and for DBNull, so 0
                    // for int and null for string; the two-argument form returns its fallback
                    // instead.
                    Assert.Equal("one", reader.GetSafeValue<string>("name"));
                    Assert.Equal(0, reader.GetSafeValue<int>("unknown"));
                    Assert.True(reader.Read());
                    Assert.Null(reader.GetSafeValue<string>("name"));
                    Assert.Equal("none", reader.GetSafeValue("name", "none"));
                }
                dal.CloseConnection();
                Assert.False(dal.IsConnected);

                // This call succeeds after CloseConnection, so it does not rely on the caller
                // having opened the connection.
                using (DataTableReader reader = dal.ExecuteQueryForDataTableReader("SELECT name FROM dal_items WHERE id = 1", CommandType.Text))
                {
                    Assert.True(reader.Read());
                    Assert.Equal("one", reader.GetString(0));
                }
            }
        }

        [Fact]
        public void DalUpdatesAChangedDataSet()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            {
                Insert(dal, 1, "one");
                DataSet ds = dal.ExecuteQuery("SELECT * FROM dal_items");
                ds.Tables[0].Rows[0]["name"] = "changed";

                // ExecuteUpdate returns the number of rows written back, here the one changed row,
                // both while the table keeps its default name and after it is named like the
                // database table.
                Assert.Equal(1, dal.ExecuteUpdate(ds, "dal_items"));
                Assert.Equal("changed", dal.ExecuteScalar("SELECT name FROM dal_items WHERE id = 1", CommandType.Text));

                // A data set table named like the database table.
                ds.Tables[0].TableName = "dal_items";
                ds.Tables[0].Rows[0]["name"] = "renamed";
                Assert.Equal(1, dal.ExecuteUpdate(ds, "dal_items"));
                Assert.Equal("renamed", dal.ExecuteScalar("SELECT name FROM dal_items WHERE id = 1", CommandType.Text));
            }
        }

        [Fact]
        public void DalKeepsOnlyCompletedTransactions()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            {
                // Commands enlist in the ambient transaction; the second scope is disposed without
                // Complete, so its insert is rolled back and only the kept row remains.
                using (TransactionScope scope = new TransactionScope())
                {
                    Insert(dal, 1, "kept");
                    scope.Complete();
                }
                using (new TransactionScope())
                {
                    Insert(dal, 2, "rolled back");
                }

                DataSet ds = dal.ExecuteQuery("SELECT name FROM dal_items");
                Assert.Equal("kept", Assert.Single(ds.Tables[0].Rows.Cast<DataRow>())["name"]);
            }
        }

        [Fact]
        public void DalKeepsTwoDatabasesApartInOneTransaction()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            using (DAL other = DAL.FromConnectionString("Driver={mySQL};Server=localhost;Database=information_schema;Uid=tallalix;Pwd=tallalix"))
            using (TransactionScope scope = new TransactionScope())
            {
                // Each DAL keeps its own connection inside the shared scope, so SELECT DATABASE()
                // reports each one's own database; the scope is never completed and nothing is
                // written.
                Assert.Equal("tallalix_test", dal.ExecuteScalar("SELECT DATABASE()", CommandType.Text));
                Assert.Equal("information_schema", other.ExecuteScalar("SELECT DATABASE()", CommandType.Text));
            }
        }

        [Fact]
        public void CommandTimeoutInSecondsEndsALongQuery()
        {
            using (DAL dal = DAL.FromConfiguration("TallalixTest"))
            {
                // One second against a three-second SLEEP makes the command time out; any
                // DbException subtype is accepted, whichever one the provider throws.
                dal.CommandTimeoutInSeconds = 1;
                Assert.ThrowsAny<DbException>(() => dal.ExecuteScalar("SELECT SLEEP(3)", CommandType.Text));
            }
            SimpleDAL simple = new SimpleDAL(UdlParser.ParseConnectionString(ConnectionString));
            simple.CommandTimeoutInSeconds = 1;
            Assert.ThrowsAny<DbException>(() => simple.ExecuteScalar("SELECT SLEEP(3)", CommandType.Text));
        }

        [Fact]
        public void DalRejectsUseAfterDisposeNullQueryAndBadTableName()
        {
            DAL dal = DAL.FromConfiguration("TallalixTest");
            // A null query, and a table name carrying a semicolon and a second statement, are
            // refused with argument exceptions; a query after Dispose throws
            // ObjectDisposedException.
            Assert.Throws<ArgumentNullException>(() => dal.ExecuteQuery(null));
            Assert.Throws<ArgumentException>(() => dal.ExecuteUpdate(new DataSet(), "dal_items; DROP TABLE dal_items"));
            dal.Dispose();
            Assert.Throws<ObjectDisposedException>(() => dal.ExecuteQuery("SELECT 1"));
        }

        [Fact]
        public void DalFromConnectionStringOpensThroughTheParsedParts()
        {
            using (DAL dal = DAL.FromConnectionString(ConnectionString))
            {
                // The parsed Driver keyword chooses the MySQL ADO.NET provider name.
                Assert.Equal("MySql.Data.MySqlClient", dal.Settings.ProviderName);
                Assert.Equal(42L, Convert.ToInt64(dal.ExecuteScalar("SELECT 42", CommandType.Text)));
            }
        }

        [Fact]
        public void SimpleDalWritesAndReads()
        {
            // SimpleDAL takes DALSettings directly; plain SQL and a parameterized command each
            // report one affected row.
            SimpleDAL dal = new SimpleDAL(UdlParser.ParseConnectionString(ConnectionString));
            Assert.Equal(1, dal.ExecuteNonQuery("INSERT INTO dal_items (id, name) VALUES (1, 'one')"));
            DbCommand insert = dal.CreateCommand();
            insert.CommandText = "INSERT INTO dal_items (id, name) VALUES (@id, @name)";
            AddParameter(insert, "@id", 2);
            AddParameter(insert, "@name", "two");
            Assert.Equal(1, dal.ExecuteNonQuery(insert));

            Assert.Equal(2, dal.ExecuteQuery("SELECT * FROM dal_items").Tables[0].Rows.Count);
            Assert.Equal("two", dal.ExecuteScalar("SELECT name FROM dal_items WHERE id = 2", CommandType.Text));

            // The reader overloads do not open the connection themselves; the other calls keep
            // the caller's open connection open.
            Assert.True(dal.OpenConnection());
            // OpenConnection returns true only when it actually opened the connection; a second
            // call on an already open one returns false.
            Assert.False(dal.OpenConnection());
            Assert.Equal(1, dal.ExecuteNonQuery("INSERT INTO dal_items (id, name) VALUES (3, 'three')"));
            Assert.Equal(3, dal.ExecuteQuery("SELECT * FROM dal_items").Tables[0].Rows.Count);
            Assert.Equal("three", dal.ExecuteScalar("SELECT name FROM dal_items WHERE id = 3", CommandType.Text));
            using (IDataReader reader = dal.ExecuteQueryForDataReader("SELECT name FROM dal_items ORDER BY id", CommandType.Text))
            {
                Assert.True(reader.Read());
                Assert.Equal("one", reader.GetString(0));
            }
            // After closing, ExecuteQuery, ExecuteUpdate and the table reader still work on their
            // own; the table is renamed to dal_items before the update as in the DAL test.
            dal.CloseConnection();

            DataSet ds = dal.ExecuteQuery("SELECT * FROM dal_items");
            ds.Tables[0].TableName = "dal_items";
            ds.Tables[0].Rows[0]["name"] = "changed";
            Assert.Equal(1, dal.ExecuteUpdate(ds, "dal_items"));
            using (DataTableReader reader = dal.ExecuteQueryForDataTableReader("SELECT name FROM dal_items WHERE id = 1", CommandType.Text))
            {
                Assert.True(reader.Read());
                Assert.Equal("changed", reader.GetString(0));
            }
        }
    }
}
