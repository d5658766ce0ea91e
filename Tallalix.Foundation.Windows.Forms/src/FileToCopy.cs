namespace Tallalix.Foundation.Windows.Forms
{
	/// <summary>
	/// A source file and the target it is copied or moved to.
	/// </summary>
	public class FileToCopy
	{
		/// <summary>
		/// The source file name with path.
		/// </summary>
		public string SourceFilename { get; set; }

		/// <summary>
		/// The target file name with path.
		/// </summary>
		public string TargetFilename { get; set; }
	}
}
