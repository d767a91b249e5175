/*
 * Collects a project's name, its folder relative to the current solution's root and its output
 * type, and hands them over after closing through GetProject, GetPath and AddFiles. Typing a name
 * copies it into the folder box, so the folder follows the name unless it is edited afterwards.
 * Output index 0 maps to Library and any other index to Executable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Asks for the name, folder (relative to the solution's) and output type of a new project,
	/// and whether the C# files below its folder are added.
	/// </summary>
	public class NewProjectDialog : ProfItDialog
	{
		private Label labelName;
		private TextBox textBoxName;
		private Label labelFolder;
		private TextBox textBoxFolder;
		private Label labelOutputType;
		private ComboBox comboBoxOutputType;
		private CheckBox checkBoxAddFiles;
		private Button buttonOK;
		private Button buttonCancel;

		public NewProjectDialog()
		{
			InitializeComponent();
			comboBoxOutputType.SelectedIndex = 0;
		}

		public Components.Project GetProject()
		{
			Components.Project project = new Components.Project(textBoxName.Text, Components.SolutionController.CurrentSolution);
			project.SetRelativeDirectory(textBoxFolder.Text);
			project.OutputType = comboBoxOutputType.SelectedIndex == 0 ? Components.OutputType.Library : Components.OutputType.Executable;
			return project;
		}

		/// <summary>
		/// The project's folder; it is made if it does not exist.
		/// </summary>
		public string GetPath()
		{
			// With root C:\Sol and folder Lib, the path C:\Sol\Lib is passed to FormatPath.
			// CreateDirectory leaves an existing folder as it is.
			string path = Components.FileUtility.FormatPath(Components.SolutionController.CurrentSolution.RootPath + "\\" + textBoxFolder.Text);
			Directory.CreateDirectory(path);
			return path;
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
			this.labelOutputType = new System.Windows.Forms.Label();
			this.comboBoxOutputType = new System.Windows.Forms.ComboBox();
			this.checkBoxAddFiles = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(16, 80);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(72, 20);
			this.labelName.Text = "Name:";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 78);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(288, 20);
			this.textBoxName.TabIndex = 0;
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// labelFolder
			// 
			this.labelFolder.Location = new System.Drawing.Point(16, 108);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(72, 20);
			this.labelFolder.Text = "Folder:";
			// 
			// textBoxFolder
			// 
			this.textBoxFolder.Location = new System.Drawing.Point(96, 106);
			this.textBoxFolder.Name = "textBoxFolder";
			this.textBoxFolder.Size = new System.Drawing.Size(288, 20);
			this.textBoxFolder.TabIndex = 1;
			// 
			// labelOutputType
			// 
			this.labelOutputType.Location = new System.Drawing.Point(16, 136);
			this.labelOutputType.Name = "labelOutputType";
			this.labelOutputType.Size = new System.Drawing.Size(72, 20);
			this.labelOutputType.Text = "Output:";
			// 
			// comboBoxOutputType
			// 
			this.comboBoxOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOutputType.Items.AddRange(new object[] {
																	"Class library",
																	"Console application"});
			this.comboBoxOutputType.Location = new System.Drawing.Point(96, 134);
			this.comboBoxOutputType.Name = "comboBoxOutputType";
			this.comboBoxOutputType.Size = new System.Drawing.Size(288, 21);
			this.comboBoxOutputType.TabIndex = 2;
			// 
			// checkBoxAddFiles
			// 
			this.checkBoxAddFiles.Location = new System.Drawing.Point(96, 164);
			this.checkBoxAddFiles.Name = "checkBoxAddFiles";
			this.checkBoxAddFiles.Size = new System.Drawing.Size(288, 24);
			this.checkBoxAddFiles.TabIndex = 3;
			this.checkBoxAddFiles.Text = "Add all C# files below the folder";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 204);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 204);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// NewProjectDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 238);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.textBoxFolder);
			this.Controls.Add(this.labelOutputType);
			this.Controls.Add(this.comboBoxOutputType);
			this.Controls.Add(this.checkBoxAddFiles);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The folder is relative to the solution's folder.";
			this.HelpTitle = "Add a project to the solution";
			this.Name = "NewProjectDialog";
			this.Text = "Add Project";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Each change of the name overwrites whatever folder was typed before.
		/// </summary>
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			textBoxFolder.Text = textBoxName.Text;
		}
	}
}
