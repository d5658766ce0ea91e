/*
 * Checks four system helpers: MIME type lookup by file extension, starting external programs
 * through AppLoader, reading and changing process environment variables, and creating an
 * EmailMessage. Program starts run /bin/sh commands that write marker files into a TestFolder, so
 * their effect shows up as files. Starts that do not wait are polled with WaitForFile. The test
 * environment variable is removed in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using Tallalix.Foundation.IO;
using Tallalix.Foundation.Messaging;
using Tallalix.Foundation.SystemLayer;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// MIME types, program start, environment variables and the message holder.
    /// </summary>
    public class SystemTests
    {
        [Fact]
        public void MimeTypesFromTheExtension()
        {
            // The extension match ignores case, since .JPG still gives image/jpeg.
            Assert.Equal("image/jpeg", new FileInfo("Photo.JPG").MimeTypeFromExtension());
            // Only the last extension counts, so .tar.gz is mapped by .gz.
            Assert.Equal("application/x-gzip", new FileInfo("archive.tar.gz").MimeTypeFromExtension());
            // A name without an extension and an unknown extension both fall back to text/plain.
            Assert.Equal("text/plain", new FileInfo("README").MimeTypeFromExtension());
            Assert.Equal("text/plain", new FileInfo("data.unknownext").MimeTypeFromExtension());
            // This machine is not 32-bit x86, so MimeType takes the table as well.
            Assert.NotEqual(ProcessorArchType.x86, Processor.NativeArchitecture);
            Assert.Equal("application/zip", new FileInfo("a.zip").MimeType());
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms intervals, about ten seconds in all, and reports whether
        /// the file appeared.
        /// </summary>
        private static bool WaitForFile(string file)
        {
            for (int i = 0; i < 100 && !File.Exists(file); i++)
                Thread.Sleep(100);
            return File.Exists(file);
        }

        [Fact]
        public void AppLoaderStartsProgramsWaitingOrNot()
        {
            using (TestFolder folder = new TestFolder())
            {
                AppLoader loader = new AppLoader();
                string waited = folder.File("waited.txt");
                // With waiting on and a 10000 timeout, the shell has written the file by the time
                // LoadApp returns.
                loader.LoadApp("/bin/sh", "-c \"echo ran > '" + waited + "'\"", true, 10000);
                Assert.True(File.Exists(waited));

                string script = folder.File("script.sh");
                File.WriteAllText(script, "#!/bin/sh\necho ran > '" + folder.File("script.txt") + "'\n");
                // The script needs the execute bit before the next line can start it directly by
                // its path.
                loader.LoadApp("chmod", "+x '" + script + "'", true, 0);
                loader.LoadApp(script, true);
                Assert.True(File.Exists(folder.File("script.txt")));

                // Neither this call nor LoadAppInThread waits for the program, so the marker file
                // is polled for instead of being checked at once.
                loader.LoadApp("/bin/sh", "-c \"echo ran > '" + folder.File("later.txt") + "'\"");
                Assert.True(WaitForFile(folder.File("later.txt")));
                loader.LoadAppInThread("/bin/sh", "-c \"echo ran > '" + folder.File("thread.txt") + "'\"");
                Assert.True(WaitForFile(folder.File("thread.txt")));
            }
        }

        [Fact]
        public void EnvironmentVariablesOfTheProcess()
        {
            WindowsEnvironment env = WindowsEnvironment.Self;
            Environment.SetEnvironmentVariable("TALLALIX_TEST", "a");
            try
            {
                // A lowercase name finds the uppercase variable, so the lookup ignores case.
                Assert.Equal("a", env.GetVariable("tallalix_test", EnvironmentVariableTarget.Process));
                // AddVariable appends the text exactly as given and adds no separator, so the
                // caller supplies the semicolon.
                Assert.True(env.AddVariable("TALLALIX_TEST", ";b", EnvironmentVariableTarget.Process));
                Assert.Equal("a;b", env.GetVariable("TALLALIX_TEST", EnvironmentVariableTarget.Process));
                // With the true flag the value replaces the old one instead of being appended.
                Assert.True(env.AddVariable("TALLALIX_TEST", "c", true, EnvironmentVariableTarget.Process));
                Assert.Equal("c", Environment.GetEnvironmentVariable("TALLALIX_TEST"));
                // A missing variable cannot be appended to, and it reads back as an empty string
                // rather than null.
                Assert.False(env.AddVariable("TALLALIX_MISSING", "x", EnvironmentVariableTarget.Process));
                Assert.Equal("", env.GetVariable("TALLALIX_MISSING", EnvironmentVariableTarget.Process));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TALLALIX_TEST", null);
            }
        }

        [Fact]
        public void EmailMessageNeedsARecordAndStartsWithNoRecipients()
        {
            DataTable table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Rows.Add(1);
            using (DataTableReader reader = table.CreateDataReader())
            {
                // The reader has to be positioned on a row before EmailMessage reads from it.
                reader.Read();
                Assert.Empty(new EmailMessage(reader).TargetEmailList);
            }
            Assert.Empty(new EmailMessage().TargetEmailList);
            // A null reader is refused in the constructor.
            Assert.Throws<ArgumentNullException>(() => new EmailMessage(null));
        }
    }
}
