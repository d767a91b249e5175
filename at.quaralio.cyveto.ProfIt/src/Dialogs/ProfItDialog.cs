/*
 * Base form for the dialogs: a fixed, centred, non-resizable window with a white panel docked at
 * the top, whose bold title and description labels are set through HelpTitle and HelpDescription.
 */
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Base of the program's dialogs: HelpTitle and HelpDescription are shown at its top.
	/// </summary>
	public class ProfItDialog : Form
	{
		private Panel panelHelp;
		private Label labelHelpTitle;
		private Label labelHelpDescription;

		public ProfItDialog()
		{
			InitializeComponent();
		}

		public string HelpTitle
		{
			get { return labelHelpTitle.Text; }
			set { labelHelpTitle.Text = value; }
		}

		public string HelpDescription
		{
			get { return labelHelpDescription.Text; }
			set { labelHelpDescription.Text = value; }
		}

		private void InitializeComponent()
		{
			this.panelHelp = new System.Windows.Forms.Panel();
			this.labelHelpTitle = new System.Windows.Forms.Label();
			this.labelHelpDescription = new System.Windows.Forms.Label();
			this.panelHelp.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelHelp
			// 
			this.panelHelp.BackColor = System.Drawing.Color.White;
			this.panelHelp.Controls.Add(this.labelHelpDescription);
			this.panelHelp.Controls.Add(this.labelHelpTitle);
			this.panelHelp.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHelp.Name = "panelHelp";
			this.panelHelp.Size = new System.Drawing.Size(400, 64);
			// 
			// labelHelpTitle
			// 
			this.labelHelpTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.labelHelpTitle.Location = new System.Drawing.Point(8, 8);
			this.labelHelpTitle.Name = "labelHelpTitle";
			this.labelHelpTitle.Size = new System.Drawing.Size(384, 16);
			// 
			// labelHelpDescription
			// 
			this.labelHelpDescription.Location = new System.Drawing.Point(16, 26);
			this.labelHelpDescription.Name = "labelHelpDescription";
			this.labelHelpDescription.Size = new System.Drawing.Size(376, 34);
			// 
			// ProfItDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 240);
			this.Controls.Add(this.panelHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProfItDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.panelHelp.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
