using System;
using System.Windows.Forms;
using Tallalix.Foundation.IO;
using System.IO;
using System.Threading;
using Tallalix.Foundation.Utility;
using System.Collections.Generic;

namespace Tallalix.Foundation.Windows.Forms
{
	public partial class FileCopyForm : Form
	{
		FileSystem _fs;
		string _logfilename;
		bool _progressIsRunning;

		List<FileToCopy> _files;
		string _currentFile;
		List<string> _copiedFiles = new List<string>();
		Thread _copyThread;
		bool _cancelled;

		bool _moveFiles;

		double _totalFileSize;
		double _copiedFileSize;

		/// SetProgressBar Delegate.
		public delegate void SetProgressBarCallback(long size);

		/// SetProgressBarStep Delegate.
		public delegate void SetProgressBarStepCallback(Int32 stepValue);

		/// SetFileText Delegate
		public delegate void SetFileTextCallback(string text);

		/// SetSizeText Delegate
		public delegate void SetSizeTextCallback(string text);

		/// SetWindowTitle Delegate
		public delegate void SetWindowTitleCallback(string text);

		/// WindowClose Delegate
		public delegate void WindowCloseCallback();

		public FileCopyForm(string sourceFilename, string targetFilename, bool moveFile)
		{
			InitializeComponent();
			// Starts as Cancel so that every close path except ThreadSafe_WindowClose reports
			// Cancel to the caller.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;

			_progressIsRunning = false;
			_moveFiles = moveFile;
			lblSize.Visible = true;
			label1.Visible = true;

			_logfilename = Application.StartupPath + "\\Log\\logfile.log";

			_fs = new FileSystem();
			_fs.FileCopyResponse += new FileSystem.FileCopyEventHandler(_fs_FileCopyResponse);
			_fs.FileCopyFinish += new FileSystem.FileCopyFinishEventhandler(_fs_FileCopyFinish);

			_files = new List<FileToCopy>();
			// The single-file overload wraps its pair in a one-element list so both constructors
			// share the list-based copy loop.
			_files.Add(new FileToCopy { SourceFilename = sourceFilename, TargetFilename = targetFilename });

			this.Text = "Copy files (0 of " + _files.Count.ToString() + ")";
		}

		public FileCopyForm(List<FileToCopy> files, bool moveFiles)
		{
			InitializeComponent();
			DialogResult = System.Windows.Forms.DialogResult.Cancel;

			_progressIsRunning = false;
			_moveFiles = moveFiles;
			lblSize.Visible = true;
			label1.Visible = true;

			_logfilename = Application.StartupPath + "\\Log\\logfile.log";

			_fs = new FileSystem();
			_fs.FileCopyResponse += new FileSystem.FileCopyEventHandler(_fs_FileCopyResponse);
			_fs.FileCopyFinish += new FileSystem.FileCopyFinishEventhandler(_fs_FileCopyFinish);

			_files = files;
			this.Text = "Copy files (0 of " + _files.Count.ToString() + ")";
		}

		public List<FileToCopy> FilesToCopy
		{
			get { return _files; }
			set { _files = value; }
		}

		private void _fs_FileCopyResponse(FileCopyEventArgs args)
		{
			// Cancel ends the running copy here, at its next chunk, through FileSystem's error path.
			if (_cancelled)
			{ throw new OperationCanceledException(); }

			ThreadSafe_SetProgressBarStep(Convert.ToInt32(args.CurrentPackageSize / ((long)_totalFileSize / int.MaxValue + 1)));

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(Measure.ConvertBytes(args.CurrentSize, ByteFormat.Kilobytes, 2).ToString());
			sb.Append(" KB / ");
			// _totalFileSize is the total of all files, so the right-hand figure is for the whole
			// job, not for the current file.
			sb.Append(Measure.ConvertBytes(_totalFileSize, ByteFormat.Kilobytes, 2).ToString());
			sb.Append(" KB");

			ThreadSafe_SetSizeText(sb.ToString());
		}

		/// <summary>
		/// On success a move deletes the source, and after the last file of the list the dialog
		/// closes with OK. On failure only the message is shown and the dialog stays open.
		/// </summary>
		private void _fs_FileCopyFinish(FileCopyFinishEventArgs args)
		{
			if (args.Successfull)
			{
				// The finished target is complete, so Cancel no longer deletes it as the current file.
				// A copied target is one that Cancel may delete; a moved one has lost its source.
				if (!_moveFiles)
				{ _copiedFiles.Add(_currentFile); }
				_currentFile = null;
				_progressIsRunning = false;

				ThreadSafe_SetSizeText(args.Text.ShortenString(65, StringCutPlaceholderPosition.Middle));
				if (_moveFiles)
				{ _fs.DeleteFile(args.Filename); }

				if (_GetFileIndex(args.Filename) == _files.Count)
				{ ThreadSafe_WindowClose(); }
			}
			else
			{
				_progressIsRunning = false;

				ThreadSafe_SetSizeText(args.Text.ShortenString(65, StringCutPlaceholderPosition.End));
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The copy thread is stopped first, so no file is written after the user cancelled.
			btnCancel.Enabled = false;
			_cancelled = true;
			while (_copyThread != null && !_copyThread.Join(50))
			{ Application.DoEvents(); }

			if (StaticWindows.Requester("Do you want to delete the already copied files?") == System.Windows.Forms.DialogResult.Yes)
			{
				//lösche alle Dateien welche bereits kopiert wurden.
				foreach (var item in _files)
				{
					// Only targets that this dialog copied, or began to copy, are deleted. Delete
					// errors are swallowed so that one failing file does not stop the others.
					try
					{
						if (_copiedFiles.Contains(item.TargetFilename) || item.TargetFilename == _currentFile)
						{ _fs.DeleteFile(item.TargetFilename); }
					}
					catch (Exception)
					{ }
				}
			}
			else
			{
				//lösche die aktuelle Datei, da diese möglicherweise nicht komplett kopiert wurde
				try
				{ _fs.DeleteFile(_currentFile); }
				catch (Exception)
				{ }
			}

			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Closing is refused while a copy is running. The flag is cleared on finish and on a copy
		/// error.
		/// </summary>
		private void FileCopyForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_progressIsRunning == true)
			{ e.Cancel = true; }
		}

		private void FileCopyForm_Shown(object sender, EventArgs e)
		{
			// The copy runs on its own thread so the dialog keeps painting, and every UI update
			// from it goes through the ThreadSafe_ methods or Invoke.
			_copyThread = new Thread(new ThreadStart(_StartCopy));
			_copyThread.Start();
		}

		#region ThreadSafe Funktions
		private void ThreadSafe_SetProgressBar(long size)
		{
			// Check if the property using needs to be invoked.
			if (pbCopy.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				SetProgressBarCallback d = new SetProgressBarCallback(ThreadSafe_SetProgressBar);
				object[] pList = { size };
				// BeginInvoke does not wait, so the worker thread keeps copying while the updates
				// queue on the UI thread in call order.
				this.BeginInvoke(d, pList);
			}
			else
			{
				pbCopy.Step = 1;
				pbCopy.Minimum = 0;
				// Maximum is the byte count of all files together. For example, 3000 + 5000 bytes
				// gives 8000, and each package advances the bar by its own byte count. Beyond
				// int.MaxValue bytes both count in units of (size / int.MaxValue + 1) bytes.
				pbCopy.Maximum = Convert.ToInt32(size / (size / int.MaxValue + 1));

				pbCopy.Refresh();
			}
		}

		private void ThreadSafe_SetProgressBarStep(Int32 stepValue)
		{
			// Check if the property using needs to be invoked.
			if (pbCopy.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				SetProgressBarStepCallback d = new SetProgressBarStepCallback(ThreadSafe_SetProgressBarStep);
				object[] pList = { stepValue };
				this.BeginInvoke(d, pList);
			}
			else
			{
				// Clamps at Maximum because setting Value above Maximum throws
				// ArgumentOutOfRangeException. For example, Maximum 8000, Value 7600 and a step of
				// 750 gives 8000.
				int newValue = pbCopy.Value + stepValue;
				if (newValue <= pbCopy.Maximum)
				{
					pbCopy.Value = pbCopy.Value + stepValue;
					pbCopy.Refresh();
				}
				else
				{
					pbCopy.Value = pbCopy.Maximum;
					pbCopy.Refresh();
				}
			}
		}

		private void ThreadSafe_SetFileText(string text)
		{
			// Check if the property using needs to be invoked.
			if (lblFile.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				SetFileTextCallback d = new SetFileTextCallback(ThreadSafe_SetFileText);
				object[] pList = { text };
				this.BeginInvoke(d, pList);
			}
			else
			{
				lblFile.Text = text;
				lblFile.Refresh();
			}
		}

		private void ThreadSafe_SetSizeText(string text)
		{
			// Check if the property using needs to be invoked.
			if (lblSize.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				SetSizeTextCallback d = new SetSizeTextCallback(ThreadSafe_SetSizeText);
				object[] pList = { text };
				this.BeginInvoke(d, pList);
			}
			else
			{
				lblSize.Text = text;
				lblSize.Refresh();
			}
		}

		private void ThreadSafe_SetWindowTitle(string text)
		{
			// Check if the property using needs to be invoked.
			if (lblFile.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				SetWindowTitleCallback d = new SetWindowTitleCallback(ThreadSafe_SetWindowTitle);
				object[] pList = { text };
				this.BeginInvoke(d, pList);
			}
			else
			{
				this.Text = text;
			}
		}

		private void ThreadSafe_WindowClose()
		{
			// Check if the property using needs to be invoked.
			if (lblFile.InvokeRequired == true)
			{
				// Create a delegate and invoke it.
				WindowCloseCallback d = new WindowCloseCallback(ThreadSafe_WindowClose);
				this.BeginInvoke(d);
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}
		#endregion

		/// <summary>
		/// Returns the 1-based position of the first entry whose full source path matches exactly,
		/// including case, or -1 if none matches.
		/// </summary>
		Int32 _GetFileIndex(string filename)
		{
			string checkname = "";
			Int32 i = 0;
			foreach (var item in _files)
			{
				i++;
				checkname = Path.GetFullPath(item.SourceFilename);
				if (checkname == filename)
				{ return i; }
			}

			return -1;
		}

		private void _StartCopy()
		{
			long totalSize = 0;
			Int32 fileCounter = 0;

			//Berechne die gesamte Dateigröße aller zu kopierenden Dateien
			foreach (var item in _files)
			{
				totalSize = totalSize + _fs.FileSize(item.SourceFilename);
			}

			ThreadSafe_SetProgressBar(totalSize);
			_totalFileSize = Convert.ToDouble(totalSize);

			foreach (var item in _files)
			{
				if (_cancelled)
				{ break; }
				fileCounter++;
				FileInfo source = new FileInfo(item.SourceFilename);
				FileInfo target = new FileInfo(item.TargetFilename);

				ThreadSafe_SetFileText(source.Name.ShortenString(30, StringCutPlaceholderPosition.Middle) + " -> " + target.Name.ShortenString(30, StringCutPlaceholderPosition.Middle));

				#region prüfe, ob Datei bereits existiert
				bool startcopy = false;

				// A declined overwrite skips this file and leaves the existing target untouched.
				if (_fs.CheckFileExist(item.TargetFilename) == true)
				{
					if ((System.Windows.Forms.DialogResult)Invoke(new Func<string, System.Windows.Forms.DialogResult>(StaticWindows.Requester), "The file \"" + target.Name + "\" already exist, do you want to overwrite the file?") == System.Windows.Forms.DialogResult.Yes)
					{ startcopy = true; }
					else
					{ startcopy = false; }
				}
				else
				{ startcopy = true; }
				#endregion

				if (startcopy == true)
				{
					try
					{
						ThreadSafe_SetWindowTitle("Copy files (" + fileCounter + " of " + _files.Count.ToString() + ")");
						_progressIsRunning = true;

						DirectoryInfo targetFolder = new DirectoryInfo(Path.GetDirectoryName(item.TargetFilename));
						if (targetFolder.Exists == false)
						{ targetFolder.Create(); }

						_currentFile = item.TargetFilename;
						_fs.CopyFile(item.SourceFilename, item.TargetFilename, 750);
					}
					catch (Exception)
					{
						// Any exception from creating the folder or copying ends up here. It is
						// reported as a locked file, and the loop moves on to the next file.
						_progressIsRunning = false;
						Invoke(new Action<string, string>(StaticWindows.ErrorBox), "File Copy Error", "The file \"" + target.Name + "\" is locked and cannot be overwriten!");
					}
				}
			}

			//Progress bar auf 100% setzen
			ThreadSafe_SetProgressBarStep(pbCopy.Maximum);
		}
	}
}
