/*
 * Turns the user's choice of resetting or keeping the counters, together with the don't-ask-again
 * box, into one ResetCounters value.
 */
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks whether the counters are reset before the run, and whether to ask again.
	/// </summary>
	public class ResetCountersDialog : ProfItDialog
	{
		private RadioButton rbReset;
		private RadioButton rbKeep;
		private CheckBox checkBoxDontAskAgain;
		private Button buttonOK;
		private Button buttonCancel;

		public ResetCountersDialog()
		{
			InitializeComponent();
		}

		public ResetCounters ResetCountersStrategy
		{
			get
			{
				ResetCounters strategy = rbReset.Checked ? ResetCounters.Always : ResetCounters.Never;
				// An unchecked box adds the AskMe flag. With the defaults this gives Always |
				// AskMe. Keep with the box checked gives plain Never.
				return checkBoxDontAskAgain.Checked ? strategy : strategy | ResetCounters.AskMe;
			}
		}

		private void InitializeComponent()
		{
			this.rbReset = new System.Windows.Forms.RadioButton();
			this.rbKeep = new System.Windows.Forms.RadioButton();
			this.checkBoxDontAskAgain = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// rbReset
			// 
			this.rbReset.Checked = true;
			this.rbReset.Location = new System.Drawing.Point(24, 80);
			this.rbReset.Name = "rbReset";
			this.rbReset.Size = new System.Drawing.Size(360, 20);
			this.rbReset.TabIndex = 0;
			this.rbReset.Text = "Reset all counters to 0";
			// 
			// rbKeep
			// 
			this.rbKeep.Location = new System.Drawing.Point(24, 104);
			this.rbKeep.Name = "rbKeep";
			this.rbKeep.Size = new System.Drawing.Size(360, 20);
			this.rbKeep.TabIndex = 1;
			this.rbKeep.Text = "Add the counts of this run to the counters";
			// 
			// checkBoxDontAskAgain
			// 
			this.checkBoxDontAskAgain.Location = new System.Drawing.Point(24, 136);
			this.checkBoxDontAskAgain.Name = "checkBoxDontAskAgain";
			this.checkBoxDontAskAgain.Size = new System.Drawing.Size(360, 20);
			this.checkBoxDontAskAgain.TabIndex = 2;
			this.checkBoxDontAskAgain.Text = "Don't ask again";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 168);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// ResetCountersDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 202);
			this.Controls.Add(this.rbReset);
			this.Controls.Add(this.rbKeep);
			this.Controls.Add(this.checkBoxDontAskAgain);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The counters hold the counts of earlier runs.";
			this.HelpTitle = "Reset the counters before the run?";
			this.Name = "ResetCountersDialog";
			this.Text = "Reset Counters";
			this.ResumeLayout(false);
		}
	}
}
