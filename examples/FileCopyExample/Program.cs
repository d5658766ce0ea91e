/*
 * Parses the command line into source and target pairs, opens the copy dialog in move or copy
 * mode, and turns the dialog result into the exit code: 0 for OK, 1 for any other result and 2 for
 * bad usage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tallalix.Foundation.Windows.Forms;

namespace FileCopyExample
{
    /// <summary>
    /// Shows the file-copy dialog for the files given on the command line and prints its result.
    /// Usage: FileCopyExample.exe [--move] source target [source target ...]
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // The switch counts only as the first argument; anywhere else it would be taken as a
            // file name.
            bool move = args.Length > 0 && args[0] == "--move";
            int first = move ? 1 : 0;
            // At least one pair is needed, and an odd count would leave a source without a target,
            // e.g. "--move a b c".
            if ((args.Length - first) < 2 || (args.Length - first) % 2 != 0)
            {
                Console.WriteLine("Usage: FileCopyExample.exe [--move] source target [source target ...]");
                return 2;
            }

            FileCopyForm form;
            // A single pair goes through the constructor that takes the two names directly.
            if (args.Length - first == 2)
            {
                form = new FileCopyForm(args[first], args[first + 1], move);
            }
            else
            {
                List<FileToCopy> files = new List<FileToCopy>();
                for (int i = first; i < args.Length; i += 2)
                    files.Add(new FileToCopy { SourceFilename = args[i], TargetFilename = args[i + 1] });
                form = new FileCopyForm(files, move);
            }

            DialogResult result = form.ShowDialog();
            Console.WriteLine(result);
            return result == DialogResult.OK ? 0 : 1;
        }
    }
}
