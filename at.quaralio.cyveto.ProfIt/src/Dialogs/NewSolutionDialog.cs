/*
 * Collects a solution name and a root folder, which can also be picked with a folder browser, and
 * builds the solution from them in GetSolution. The OK button has no DialogResult of its own. Its
 * click handler closes the dialog with OK only when both boxes hold non-blank text; otherwise it
 * writes a message into the red error label and the dialog stays open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks for the name and folder of a new solution, and whether the C# files below the folder
	/// are added. OK is refused while the name or the folder is empty.
	/// </summary>
	public class NewSolutionDialog : ProfItDialog
	{
		private Label labelName;
		private TextBox textBoxName;
		private Label labelFolder;
		private TextBox textBoxFolder;
		private Button buttonBrowse;
		private CheckBox checkBoxAddFiles;
		private Label labelError;
		private Button buttonOK;
		private Button buttonCancel;
		private FolderBrowserDialog folderBrowserDialog;

		public NewSolutionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The new solution; its folder is made if it does not exist.
		/// </summary>
		public Components.Solution GetSolution()
		{
			// An existing folder is left as it is; a path that cannot be made throws here, before
			// any solution is built.
			Directory.CreateDirectory(textBoxFolder.Text);
			Components.Solution solution = new Components.Solution(textBoxName.Text);
			solution.RootPath = textBoxFolder.Text;
			return solution;
		}

		public bool AddFiles
		{
			get { return checkBoxAddFiles.Checked; }
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelFolder = new System.Windows.Forms.Label();
			this.textBoxFolder = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.checkBoxAddFiles = new System.Windows.Forms.CheckBox();
			this.labelError = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(16, 80);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(64, 20);
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(88, 78);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(296, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// labelFolder
			// 
			this.labelFolder.Location = new System.Drawing.Point(16, 112);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(64, 20);
			this.labelFolder.Text = "Folder:";
			// 
			// textBoxFolder
			// 
			this.textBoxFolder.Location = new System.Drawing.Point(88, 110);
			this.textBoxFolder.Name = "textBoxFolder";
			this.textBoxFolder.Size = new System.Drawing.Size(216, 20);
			this.textBoxFolder.TabIndex = 1;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonBrowse.Location = new System.Drawing.Point(312, 108);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(72, 23);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// checkBoxAddFiles
			// 
			this.checkBoxAddFiles.Location = new System.Drawing.Point(88, 144);
			this.checkBoxAddFiles.Name = "checkBoxAddFiles";
			this.checkBoxAddFiles.Size = new System.Drawing.Size(296, 24);
			this.checkBoxAddFiles.TabIndex = 3;
			this.checkBoxAddFiles.Text = "Add all C# files below the folder";
			// 
			// labelError
			// 
			this.labelError.ForeColor = System.Drawing.Color.Red;
			this.labelError.Location = new System.Drawing.Point(16, 172);
			this.labelError.Name = "labelError";
			this.labelError.Size = new System.Drawing.Size(368, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 200);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 200);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// NewSolutionDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 234);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.textBoxFolder);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.checkBoxAddFiles);
			this.Controls.Add(this.labelError);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The solution is stored in its folder as <name>.csps.";
			this.HelpTitle = "Create a new solution";
			this.Name = "NewSolutionDialog";
			this.Text = "New Solution";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The name is checked first, so with both boxes blank only the name message shows. Enter
		/// also lands here because this button is the AcceptButton.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (textBoxName.Text.Trim().Length == 0)
				labelError.Text = "Please enter the name of the solution.";
			else if (textBoxFolder.Text.Trim().Length == 0)
				labelError.Text = "Please enter the folder of the solution.";
			else
				this.DialogResult = DialogResult.OK;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				textBoxFolder.Text = folderBrowserDialog.SelectedPath;
		}
	}
}
