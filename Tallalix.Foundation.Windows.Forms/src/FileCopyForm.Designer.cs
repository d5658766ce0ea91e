namespace Tallalix.Foundation.Windows.Forms
{
	partial class FileCopyForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbCopy = new System.Windows.Forms.ProgressBar();
			this.lblFilename = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblFile = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblSize = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pbCopy
			// 
			this.pbCopy.Location = new System.Drawing.Point(12, 25);
			this.pbCopy.Name = "pbCopy";
			this.pbCopy.Size = new System.Drawing.Size(402, 20);
			this.pbCopy.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.pbCopy.TabIndex = 0;
			// 
			// lblFilename
			// 
			this.lblFilename.AutoSize = true;
			this.lblFilename.Location = new System.Drawing.Point(12, 9);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(35, 13);
			this.lblFilename.TabIndex = 1;
			this.lblFilename.Text = "Datei:";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(339, 57);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblFile
			// 
			this.lblFile.AutoSize = true;
			this.lblFile.Location = new System.Drawing.Point(53, 9);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(16, 13);
			this.lblFile.TabIndex = 3;
			this.lblFile.Text = "...";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 62);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Kopiert:";
			// 
			// lblSize
			// 
			this.lblSize.AutoSize = true;
			this.lblSize.Location = new System.Drawing.Point(61, 62);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(61, 13);
			this.lblSize.TabIndex = 5;
			this.lblSize.Text = "0 KB / 0KB";
			// 
			// FileCopyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(426, 92);
			this.Controls.Add(this.lblSize);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblFilename);
			this.Controls.Add(this.pbCopy);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FileCopyForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dateien kopieren...";
			this.Shown += new System.EventHandler(this.FileCopyForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileCopyForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ProgressBar pbCopy;
		private System.Windows.Forms.Label lblFilename;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblSize;
	}
}
