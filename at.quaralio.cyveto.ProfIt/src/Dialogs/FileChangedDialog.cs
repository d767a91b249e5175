/*
 * Fills a list box with the entries of the given ArrayList, each shown by its ToString, behind a
 * single OK button; nothing is returned to the caller.
 */
using System.Collections;
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Lists the files changed after they were profiled, whose counters were not imported.
	/// </summary>
	public class FileChangedDialog : ProfItDialog
	{
		private ListBox listBoxFiles;
		private Button buttonOK;

		public FileChangedDialog(ArrayList list)
		{
			InitializeComponent();
			listBoxFiles.Items.AddRange(list.ToArray());
		}

		private void InitializeComponent()
		{
			this.listBoxFiles = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxFiles
			// 
			this.listBoxFiles.Location = new System.Drawing.Point(16, 76);
			this.listBoxFiles.Name = "listBoxFiles";
			this.listBoxFiles.Size = new System.Drawing.Size(368, 108);
			this.listBoxFiles.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(312, 196);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// FileChangedDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(400, 230);
			this.Controls.Add(this.listBoxFiles);
			this.Controls.Add(this.buttonOK);
			this.HelpDescription = "Their counters were not imported. Profile them again to count them.";
			this.HelpTitle = "These files changed after they were profiled";
			this.Name = "FileChangedDialog";
			this.Text = "Files changed";
			this.ResumeLayout(false);
		}
	}
}
