/*
 * Shows the date, block count and highest counter of an earlier profiling result. The user picks
 * import, import and reset, or no import, and whether to be asked again. The caller reads Strategy
 * and AskAgain once the dialog has closed.
 */
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks whether the counters of an earlier run are imported, reset or left out.
	/// </summary>
	public class ImportCountersDialog : ProfItDialog
	{
		private Label labelResult;
		private RadioButton rbImport;
		private RadioButton rbImportReset;
		private RadioButton rbImportNever;
		private CheckBox checkBoxAskAgain;
		private Button buttonOK;

		public ImportCountersDialog(Components.ProfilingResult profilingResult)
		{
			InitializeComponent();
			labelResult.Text = "Counters of " + profilingResult.LastModification.ToString()
				+ ": " + profilingResult.Blocks + " blocks, highest counter " + profilingResult.MaximumCounter;
		}

		public ImportCounters Strategy
		{
			get
			{
				// The radio buttons are exclusive and rbImport starts checked. None is returned
				// only when neither of the first two is checked.
				if (rbImport.Checked)
					return ImportCounters.All;
				else if (rbImportReset.Checked)
					return ImportCounters.Reset;
				return ImportCounters.None;
			}
		}

		public bool AskAgain
		{
			get { return checkBoxAskAgain.Checked; }
		}

		private void InitializeComponent()
		{
			this.labelResult = new System.Windows.Forms.Label();
			this.rbImport = new System.Windows.Forms.RadioButton();
			this.rbImportReset = new System.Windows.Forms.RadioButton();
			this.rbImportNever = new System.Windows.Forms.RadioButton();
			this.checkBoxAskAgain = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelResult
			// 
			this.labelResult.Location = new System.Drawing.Point(16, 76);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(368, 32);
			// 
			// rbImport
			// 
			this.rbImport.Checked = true;
			this.rbImport.Location = new System.Drawing.Point(24, 112);
			this.rbImport.Name = "rbImport";
			this.rbImport.Size = new System.Drawing.Size(360, 20);
			this.rbImport.TabIndex = 0;
			this.rbImport.Text = "Import";
			// 
			// rbImportReset
			// 
			this.rbImportReset.Location = new System.Drawing.Point(24, 136);
			this.rbImportReset.Name = "rbImportReset";
			this.rbImportReset.Size = new System.Drawing.Size(360, 20);
			this.rbImportReset.TabIndex = 1;
			this.rbImportReset.Text = "Import and reset counters";
			// 
			// rbImportNever
			// 
			this.rbImportNever.Location = new System.Drawing.Point(24, 160);
			this.rbImportNever.Name = "rbImportNever";
			this.rbImportNever.Size = new System.Drawing.Size(360, 20);
			this.rbImportNever.TabIndex = 2;
			this.rbImportNever.Text = "Do not import";
			// 
			// checkBoxAskAgain
			// 
			this.checkBoxAskAgain.Checked = true;
			this.checkBoxAskAgain.Location = new System.Drawing.Point(24, 192);
			this.checkBoxAskAgain.Name = "checkBoxAskAgain";
			this.checkBoxAskAgain.Size = new System.Drawing.Size(200, 20);
			this.checkBoxAskAgain.TabIndex = 3;
			this.checkBoxAskAgain.Text = "Ask me again";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(312, 192);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// ImportCountersDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(400, 226);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.rbImport);
			this.Controls.Add(this.rbImportReset);
			this.Controls.Add(this.rbImportNever);
			this.Controls.Add(this.checkBoxAskAgain);
			this.Controls.Add(this.buttonOK);
			this.HelpDescription = "The counters of an earlier run of this solution were found.";
			this.HelpTitle = "Import counters";
			this.Name = "ImportCountersDialog";
			this.Text = "Import Counters";
			this.ResumeLayout(false);
		}
	}
}
