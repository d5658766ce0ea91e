/*
 * Exercises the configuration and file side of the data layer: reading UDL files and connection
 * strings into DALSettings, writing rows to a semicolon-separated file, and looking up named SQL
 * texts. The UDL test writes its own file into the dbconnect folder, opens a real database
 * connection through the parsed settings and deletes the file again. The SqlResources test changes
 * the process-wide current directory and restores it afterwards, and the export test writes into a
 * TestFolder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Tallalix.Foundation.Data;
using Tallalix.Foundation.Messaging;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// UDL files and connection strings, flat-file export and the SQL resource file.
    /// </summary>
    public class DataFileTests
    {
        [Fact]
        public void UdlFileFromTheDbconnectFolderOpensTheDatabase()
        {
            // The dbconnect folder sits beside the folder that holds the library assembly, which
            // is where Parse looks up a bare file name such as tallalix-test.udl.
            string dbconnect = Path.Combine(new FileInfo(typeof(UdlParser).Assembly.Location).Directory.Parent.FullName, "dbconnect");
            Directory.CreateDirectory(dbconnect);
            string udl = Path.Combine(dbconnect, "tallalix-test.udl");
            // The UDL text is written as UTF-16: a first line [oledb], a comment line, then the
            // connection string itself.
            File.WriteAllText(udl, "[oledb]\r\n; Everything after this line is an OLE DB initstring\r\n"
                + "Driver={mySQL};Server=localhost;Database=tallalix_test;Uid=tallalix;Pwd=tallalix\r\n", Encoding.Unicode);
            try
            {
                // The Driver={mySQL} keyword selects ProviderType.MySql; the next call passes the
                // full path to the constructor instead of a bare name.
                DALSettings settings = new UdlParser().Parse("tallalix-test.udl");
                Assert.Equal(ProviderType.MySql, settings.ProviderType);
                Assert.Equal("tallalix_test", new UdlParser(udl).Parse().Database);

                // A parser that holds a connection string reads the file in its place.
                UdlParser parser = new UdlParser("Provider=SQLOLEDB;Data Source=other", UdlParserParameterValueType.ConnectionString);
                // Parse() without an argument parses the held connection string, where
                // Provider=SQLOLEDB maps to MSSql2000.
                Assert.Equal(ProviderType.MSSql2000, parser.Parse().ProviderType);
                Assert.Equal(ProviderType.MySql, parser.Parse("tallalix-test.udl").ProviderType);

                // Running SELECT 7 proves the parsed settings reach the server; Convert.ToInt64
                // keeps the check independent of the integer type the provider returns.
                using (DAL dal = new DAL(settings))
                    Assert.Equal(7L, Convert.ToInt64(dal.ExecuteScalar("SELECT 7", CommandType.Text)));
            }
            finally
            {
                // Deleting in finally keeps a failed assertion from leaving the file behind for
                // later runs.
                File.Delete(udl);
            }
        }

        [Fact]
        public void ParseConnectionStringKnowsBothKeywordForms()
        {
            // OLE DB keyword form: Provider, User ID, Initial Catalog and Data Source; SSPI counts
            // as integrated security and 0 as false.
            DALSettings first = UdlParser.ParseConnectionString("Provider=SQLOLEDB.1;Password=secret;Persist Security Info=False;User ID=sa;"
                + "Initial Catalog=Sales;Data Source=dbserver;Integrated Security=SSPI;User Instance=true;MultipleActiveResultSets=0;Failover Partner=mirror");
            Assert.Equal(ProviderType.MSSql2000, first.ProviderType);
            Assert.Equal("System.Data.SqlClient", first.ProviderName);
            Assert.Equal("sa", first.User);
            Assert.Equal("secret", first.Password);
            Assert.Equal("Sales", first.Database);
            Assert.Equal("dbserver", first.Server);
            Assert.Equal(false, first.PersistSecurityInfo);
            Assert.Equal(true, first.IntegratedSecurity);
            Assert.Equal(true, first.UserInstance);
            Assert.Equal(false, first.MultipleActiveResultSets);
            Assert.Equal("mirror", first.FailoverPartner);

            // ODBC keyword form: Driver, Uid, Pwd, Database, Server and Port; the rebuilt
            // ConnectionString lists the parts in a fixed order regardless of the input order.
            DALSettings second = UdlParser.ParseConnectionString("Driver={mySQL};Pwd=pw;Uid=me;Database=shop;Server=host;Port=3307;Trusted_Connection=no");
            Assert.Equal(ProviderType.MySql, second.ProviderType);
            Assert.Equal("Server=host;Port=3307;Database=shop;User ID=me;Password=pw;Trusted_Connection=True;", second.ConnectionString);
            // A provider name the parser does not know falls back to MSSql2000.
            Assert.Equal(ProviderType.MSSql2000, UdlParser.ParseConnectionString("Data Provider=Other;Server=x").ProviderType);
        }

        [Fact]
        public void FlatfileExportWritesHeaderAndRows()
        {
            using (TestFolder folder = new TestFolder())
            {
                FlatfileExportDataContainer first = new FlatfileExportDataContainer();
                first.Columns.AddRange(new[] { "id", "name", "city" });
                first.Cells.AddRange(new[] { "1", "Anna", "Bonn" });
                FlatfileExportDataContainer second = new FlatfileExportDataContainer();
                second.Cells.AddRange(new[] { "2", "Ben", "Köln" });
                string file = folder.File("export.csv");

                // The header comes from the first container's Columns; the second container has
                // none, so it adds only its cell row. Every value, the last included, is followed
                // by a semicolon.
                Assert.Equal(FlatfileExportReturnValue.Successfull, FlatfileExport.Self.ExportDataList(new List<FlatfileExportDataContainer> { first, second }, file));

                Assert.Equal(new[] { "id;name;city;", "1;Anna;Bonn;", "2;Ben;Köln;" }, File.ReadAllLines(file));
                // A target inside a folder that does not exist gives DefaultExportError instead of
                // an exception.
                Assert.Equal(FlatfileExportReturnValue.DefaultExportError,
                    FlatfileExport.Self.ExportDataList(new List<FlatfileExportDataContainer> { first }, folder.File(Path.Combine("missing", "export.csv"))));

                // A failing export closes its file, so what was written before the error is in it.
                Assert.Equal(FlatfileExportReturnValue.DefaultExportError,
                    FlatfileExport.Self.ExportDataList(new List<FlatfileExportDataContainer> { first, null }, folder.File("broken.csv")));
                Assert.Equal(new[] { "id;name;city;", "1;Anna;Bonn;" }, File.ReadAllLines(folder.File("broken.csv")));
            }
        }

        [Fact]
        public void SqlResourcesReadsNamedQueriesBesideTheProgram()
        {
            SqlResources resources = new SqlResources();
            // The indexer looks the query up by name; an unknown name throws KeyNotFoundException.
            Assert.Equal("SELECT COUNT(*) FROM dal_items", resources["CountItems"]);
            Assert.Equal("SELECT name FROM dal_items WHERE id = @id", resources["ItemById"]);
            Assert.Throws<KeyNotFoundException>(() => resources["Unknown"]);

            string programFolder = Environment.CurrentDirectory;
            using (TestFolder folder = new TestFolder())
            {
                try
                {
                    // From a folder without the resource file the same name yields an empty
                    // string, so the file is not read once at construction but relative to the
                    // current directory at lookup.
                    Environment.CurrentDirectory = folder.Path;
                    Assert.Equal("", resources["CountItems"]);
                }
                finally
                {
                    // The current directory belongs to the whole process, so it is restored even
                    // when an assertion fails.
                    Environment.CurrentDirectory = programFolder;
                }
            }
        }
    }
}
