/*
 * Shows the title, a description and the version of the assembly that holds this dialog; OK closes
 * it.
 */
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	public class AboutDialog : ProfItDialog
	{
		private Label labelVersion;
		private Button buttonOK;

		public AboutDialog()
		{
			InitializeComponent();
			labelVersion.Text = "Version " + typeof(AboutDialog).Assembly.GetName().Version;
		}

		private void InitializeComponent()
		{
			this.labelVersion = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(16, 80);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(368, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(312, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(400, 146);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.buttonOK);
			this.HelpDescription = "A code-coverage profiler for C#: it counts how often each block of statements runs.";
			this.HelpTitle = "Prof-It for C#";
			this.Name = "AboutDialog";
			this.Text = "About Prof-It";
			this.ResumeLayout(false);
		}
	}
}
