using System;
using System.IO;
using Xunit;

// The dialog, the shared holiday calendars and the database connections are process-wide state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// A new empty folder below the temp folder, deleted again on Dispose.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public TestFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tallalix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        /// <summary>
        /// Writes a file of the given size with varying bytes and returns its full name.
        /// </summary>
        public string CreateFile(string name, int size)
        {
            byte[] data = new byte[size];
            new Random(size).NextBytes(data);
            string fileName = File(name);
            System.IO.File.WriteAllBytes(fileName, data);
            return fileName;
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}

namespace Tallalix.Foundation.Tests
{
    /// <summary>
    /// Sets the current culture of the thread until Dispose.
    /// </summary>
    public sealed class CultureScope : System.IDisposable
    {
        private readonly System.Globalization.CultureInfo _previous = System.Globalization.CultureInfo.CurrentCulture;

        public CultureScope(string name)
        {
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(name);
        }

        public void Dispose()
        {
            System.Globalization.CultureInfo.CurrentCulture = _previous;
        }
    }
}
