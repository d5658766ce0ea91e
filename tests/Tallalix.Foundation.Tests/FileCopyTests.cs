/*
 * Checks file copying in two forms, the FileCopyForm dialog for a list or a single file and
 * FileSystem.CopyFile with chunked progress events, plus FileSystem's basic file queries and line
 * reading. The event tests subscribe lists to FileCopyResponse and FileCopyFinish before calling
 * CopyFile, then call WaitForFinishCopying so every event has arrived before the assertions. Every
 * file lives in a TestFolder.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Tallalix.Foundation.IO;
using Tallalix.Foundation.Windows.Forms;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class FileCopyTests
    {
        [Fact]
        public void DialogCopiesAListAndClosesAfterTheLastFile()
        {
            using (TestFolder folder = new TestFolder())
            {
                // File sizes range from 10 bytes to 3,000,000, and the targets go into a new
                // subfolder that the copy has to create.
                string[] sources = { folder.CreateFile("a.txt", 10), folder.CreateFile("big.bin", 3000000), folder.CreateFile("c.bin", 2500) };
                List<FileToCopy> files = new List<FileToCopy>();
                foreach (string source in sources)
                    files.Add(new FileToCopy { SourceFilename = source, TargetFilename = folder.File(Path.Combine("new", Path.GetFileName(source))) });

                // ShowDialog returns OK once the dialog has closed itself after the last file;
                // false in the constructor copies, while true, as in the move test, removes the
                // source.
                using (FileCopyForm form = new FileCopyForm(files, false))
                    Assert.Equal(DialogResult.OK, form.ShowDialog());

                foreach (FileToCopy file in files)
                    Assert.Equal(File.ReadAllBytes(file.SourceFilename), File.ReadAllBytes(file.TargetFilename));
            }
        }

        [Fact]
        public void DialogMovesAFile()
        {
            using (TestFolder folder = new TestFolder())
            {
                string source = folder.CreateFile("move.bin", 5000);
                byte[] content = File.ReadAllBytes(source);
                string target = folder.File("moved.bin");

                using (FileCopyForm form = new FileCopyForm(source, target, true))
                    Assert.Equal(DialogResult.OK, form.ShowDialog());

                Assert.False(File.Exists(source));
                Assert.Equal(content, File.ReadAllBytes(target));
            }
        }

        [Fact]
        public void CopyFileReportsEachFullChunkAndFinishesOnce()
        {
            using (TestFolder folder = new TestFolder())
            {
                string source = folder.CreateFile("source.bin", 2500);
                string target = folder.File("target.bin");
                FileSystem fs = new FileSystem();
                List<FileCopyEventArgs> chunks = new List<FileCopyEventArgs>();
                List<FileCopyFinishEventArgs> finishes = new List<FileCopyFinishEventArgs>();
                fs.FileCopyResponse += chunks.Add;
                fs.FileCopyFinish += finishes.Add;

                // 2500 bytes in 1000-byte chunks: response events come only for the two full
                // chunks, with CurrentSize the offset before each, 0 and 1000; the last 500 bytes
                // raise none, and the finish event comes exactly once.
                Assert.True(fs.CopyFile(source, target, 1000));
                fs.WaitForFinishCopying();

                Assert.Equal(new long[] { 1000, 1000 }, chunks.ConvertAll(c => c.CurrentPackageSize).ToArray());
                Assert.Equal(new long[] { 0, 1000 }, chunks.ConvertAll(c => c.CurrentSize).ToArray());
                FileCopyFinishEventArgs finish = Assert.Single(finishes);
                Assert.True(finish.Successfull);
                Assert.Equal(source, finish.Filename);
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(target));
            }
        }

        [Fact]
        public void CopyFileOfAnEmptyFileWritesAnEmptyTarget()
        {
            using (TestFolder folder = new TestFolder())
            {
                string source = folder.CreateFile("empty.bin", 0);
                FileSystem fs = new FileSystem();
                int chunks = 0;
                fs.FileCopyResponse += args => chunks++;

                // An empty source raises no chunk event but still yields a zero-length target and
                // a true result.
                Assert.True(fs.CopyFile(source, folder.File("copy.bin"), 750));

                Assert.Equal(0, chunks);
                Assert.Equal(0, new FileInfo(folder.File("copy.bin")).Length);
            }
        }

        [Fact]
        public void CopyFileOfAMissingSourceFailsAndEndsTheWait()
        {
            using (TestFolder folder = new TestFolder())
            {
                FileSystem fs = new FileSystem();
                FileCopyFinishEventArgs finish = null;
                fs.FileCopyFinish += args => finish = args;

                // A nonexistent source makes CopyFile return false and still raise the finish
                // event, with Successfull false and text starting ERROR: , so WaitForFinishCopying
                // returns instead of blocking.
                Assert.False(fs.CopyFile(folder.File("missing.bin"), folder.File("copy.bin"), 750));
                fs.WaitForFinishCopying();

                Assert.False(finish.Successfull);
                Assert.StartsWith("ERROR: ", finish.Text);
            }
        }

        [Fact]
        public void FileBasicsOnMissingAndExistingFiles()
        {
            using (TestFolder folder = new TestFolder())
            {
                FileSystem fs = new FileSystem();
                string missing = folder.File("missing.txt");
                // For a nonexistent file, existence is false, size is 0 and DeleteFile does not
                // throw.
                Assert.False(fs.CheckFileExist(missing));
                Assert.Equal(0, fs.FileSize(missing));
                fs.DeleteFile(missing);

                string file = folder.CreateFile("data.bin", 42);
                Assert.True(fs.IsPathIsFilename(file));
                Assert.False(fs.IsPathIsDirectoryName(file));
                Assert.True(fs.IsPathIsDirectoryName(folder.Path));
                Assert.Equal(folder.Path, fs.GetDirectoryNameFromPath(file));
                Assert.Equal(42, fs.FileSize(file));
                // GetDirectory with true creates the folder when it does not exist yet.
                fs.GetDirectory(folder.File("sub"), true);
                Assert.True(Directory.Exists(folder.File("sub")));
                fs.DeleteFile(file);
                Assert.False(fs.CheckFileExist(file));
            }
        }

        [Fact]
        public void ReadsATextFileLineByLine()
        {
            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("lines.txt");
                File.WriteAllLines(file, new[] { "first", "second" });
                FileSystem fs = new FileSystem();

                // FileIsEndOfStream is checked before each ReadLine, so reading stops after the
                // last line and an empty file would yield no lines.
                fs.OpenFile(file, false, false);
                List<string> lines = new List<string>();
                while (!fs.FileIsEndOfStream)
                    lines.Add(fs.ReadLine());
                fs.CloseFile();

                Assert.Equal(new[] { "first", "second" }, lines);
            }
        }

        [Fact]
        public void ReadAndCloseWithoutAnOpenFileThrow()
        {
            FileSystem fs = new FileSystem();

            // Without OpenFile both calls throw a plain System.Exception, which can be told apart
            // only by its message.
            Assert.Equal("Please open at first a file for reading!", Assert.Throws<System.Exception>(() => fs.ReadLine()).Message);
            Assert.Equal("FileStream Object is not initialized, please open the file first!", Assert.Throws<System.Exception>(() => fs.CloseFile()).Message);
        }
    }
}
