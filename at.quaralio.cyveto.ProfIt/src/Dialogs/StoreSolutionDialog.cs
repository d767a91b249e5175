/*
 * Shows the solution's file path. Yes, or Enter, returns DialogResult.OK, and No, or Escape,
 * returns Cancel.
 */
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks whether the changed solution is stored; Yes closes it with OK.
	/// </summary>
	public class StoreSolutionDialog : ProfItDialog
	{
		private Label labelPath;
		private Button buttonYes;
		private Button buttonNo;

		public StoreSolutionDialog(string path)
		{
			InitializeComponent();
			labelPath.Text = path;
		}

		private void InitializeComponent()
		{
			this.labelPath = new System.Windows.Forms.Label();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPath
			// 
			this.labelPath.Location = new System.Drawing.Point(16, 80);
			this.labelPath.Name = "labelPath";
			this.labelPath.Size = new System.Drawing.Size(368, 40);
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonYes.Location = new System.Drawing.Point(232, 132);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.TabIndex = 0;
			this.buttonYes.Text = "Yes";
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonNo.Location = new System.Drawing.Point(312, 132);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.TabIndex = 1;
			this.buttonNo.Text = "No";
			// 
			// StoreSolutionDialog
			// 
			this.AcceptButton = this.buttonYes;
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(400, 166);
			this.Controls.Add(this.labelPath);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonNo);
			this.HelpDescription = "The solution has changed. Store the changes to this file?";
			this.HelpTitle = "Store the solution";
			this.Name = "StoreSolutionDialog";
			this.Text = "Store Solution";
			this.ResumeLayout(false);
		}
	}
}
