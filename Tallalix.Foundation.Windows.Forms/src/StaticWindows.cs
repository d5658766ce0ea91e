using System.Windows.Forms;

namespace Tallalix.Foundation.Windows.Forms
{
	/// <summary>
	/// Message boxes for questions and errors.
	/// </summary>
	public static class StaticWindows
	{
		/// <summary>
		/// Asks a question with the buttons Yes and No.
		/// </summary>
		/// <param name="question">The question.</param>
		/// <returns>DialogResult.Yes or DialogResult.No.</returns>
		public static DialogResult Requester(string question)
		{
			return MessageBox.Show(question, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Shows an error message.
		/// </summary>
		/// <param name="title">The title of the message box.</param>
		/// <param name="message">The error message.</param>
		public static void ErrorBox(string title, string message)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
