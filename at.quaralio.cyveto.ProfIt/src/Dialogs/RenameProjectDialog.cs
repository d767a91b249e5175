/*
 * Shows a project's current name in an editable box, and NewName returns the box text exactly as
 * typed.
 */
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks for a project's new name.
	/// </summary>
	public class RenameProjectDialog : ProfItDialog
	{
		private TextBox textBoxName;
		private Button buttonOK;
		private Button buttonCancel;

		public RenameProjectDialog(string name)
		{
			InitializeComponent();
			textBoxName.Text = name;
		}

		public string NewName
		{
			get { return textBoxName.Text; }
		}

		private void InitializeComponent()
		{
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(16, 80);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(368, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 116);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 116);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// RenameProjectDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 150);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The name of the project and of its output.";
			this.HelpTitle = "Rename the project";
			this.Name = "RenameProjectDialog";
			this.Text = "Rename Project";
			this.ResumeLayout(false);
		}
	}
}
