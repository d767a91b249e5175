/*
 * Prefills a text box with the current solution's StartParameters. It exposes the edited text and
 * the don't-ask-again box for the caller to read after the dialog closes with OK or Cancel.
 */
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks for the arguments the profiled program is started with.
	/// </summary>
	public class StartParametersDialog : ProfItDialog
	{
		private TextBox textBoxParameters;
		private CheckBox checkBoxDontAskAgain;
		private Button buttonOK;
		private Button buttonCancel;

		public StartParametersDialog()
		{
			InitializeComponent();
			// Nothing in this dialog writes the edited text back to the solution.
			textBoxParameters.Text = Components.SolutionController.CurrentSolution.StartParameters;
		}

		public string StartParameters
		{
			get { return textBoxParameters.Text; }
		}

		public bool DontAskAgain
		{
			get { return checkBoxDontAskAgain.Checked; }
		}

		private void InitializeComponent()
		{
			this.textBoxParameters = new System.Windows.Forms.TextBox();
			this.checkBoxDontAskAgain = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxParameters
			// 
			this.textBoxParameters.Location = new System.Drawing.Point(16, 80);
			this.textBoxParameters.Name = "textBoxParameters";
			this.textBoxParameters.Size = new System.Drawing.Size(368, 20);
			this.textBoxParameters.TabIndex = 0;
			// 
			// checkBoxDontAskAgain
			// 
			this.checkBoxDontAskAgain.Location = new System.Drawing.Point(16, 112);
			this.checkBoxDontAskAgain.Name = "checkBoxDontAskAgain";
			this.checkBoxDontAskAgain.Size = new System.Drawing.Size(368, 20);
			this.checkBoxDontAskAgain.TabIndex = 1;
			this.checkBoxDontAskAgain.Text = "Don't ask again";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 144);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 144);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// StartParametersDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 178);
			this.Controls.Add(this.textBoxParameters);
			this.Controls.Add(this.checkBoxDontAskAgain);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The arguments the program is started with.";
			this.HelpTitle = "Start parameters";
			this.Name = "StartParametersDialog";
			this.Text = "Start Parameters";
			this.ResumeLayout(false);
		}
	}
}
