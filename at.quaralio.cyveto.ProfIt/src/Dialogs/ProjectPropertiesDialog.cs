/*
 * Lists the current solution's projects, preselects its start project, and maps the configured
 * reset strategy onto three radio buttons. Choosing a project copies that project's stored start
 * parameters and ask flag into the edit boxes. Once the dialog has closed, the caller reads
 * Solution, a fresh solution carrying only the chosen start project's name and settings, and
 * ResetCountersStrategy.
 */
using System;
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Edits which project is started, with which parameters, and when counters are reset.
	/// The current solution is changed only by the caller, through Solution.
	/// </summary>
	public class ProjectPropertiesDialog : ProfItDialog
	{
		private Label labelStartProject;
		private ComboBox comboBoxStartProject;
		private Label labelParameters;
		private TextBox textBoxParameters;
		private CheckBox checkBoxAskForParameters;
		private GroupBox groupBoxReset;
		private RadioButton rbResetAlways;
		private RadioButton rbResetNever;
		private RadioButton rbResetAsk;
		private Button buttonOK;
		private Button buttonCancel;

		public ProjectPropertiesDialog()
		{
			InitializeComponent();
			Components.Solution solution = Components.SolutionController.CurrentSolution;
			if (solution != null)
			{
				foreach (Components.Project project in solution.Projects)
					comboBoxStartProject.Items.Add(project.Name);
				// Setting SelectedItem raises SelectedIndexChanged, which loads that project's
				// parameters and ask flag into the boxes.
				if (solution.StartProject != null)
					comboBoxStartProject.SelectedItem = solution.StartProject.Name;
			}
			ResetCounters strategy = Configuration.ResetCountersStrategy;
			// AskMe is tested before Always, so a strategy with both flags shows Ask me and one
			// with neither shows Never.
			if ((strategy & ResetCounters.AskMe) != 0)
				rbResetAsk.Checked = true;
			else if ((strategy & ResetCounters.Always) != 0)
				rbResetAlways.Checked = true;
			else
				rbResetNever.Checked = true;
		}

		/// <summary>
		/// A solution that holds the chosen start project, by name, with its start settings.
		/// </summary>
		public Components.Solution Solution
		{
			get
			{
				Components.Solution solution = new Components.Solution(Components.SolutionController.CurrentSolution.Name);
				if (comboBoxStartProject.SelectedItem != null)
				{
					// A new Project carrying only the name is built instead of the existing
					// object, so only the name, parameters and ask flag carry over.
					solution.StartProject = new Components.Project((string)comboBoxStartProject.SelectedItem, solution);
					solution.StartProject.StartParameters = textBoxParameters.Text;
					solution.StartProject.AskForStartParameters = checkBoxAskForParameters.Checked;
				}
				return solution;
			}
		}

		public ResetCounters ResetCountersStrategy
		{
			get
			{
				if (rbResetAlways.Checked)
					return ResetCounters.Always;
				else if (rbResetNever.Checked)
					return ResetCounters.Never;
				// Ask me is the fallback, also when no button is checked.
				return ResetCounters.AskMe;
			}
		}

		private void comboBoxStartProject_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Looking the project up by index works because the items were added in the order of
			// the solution's Projects.
			Components.Project project = (Components.Project)Components.SolutionController.CurrentSolution.Projects[comboBoxStartProject.SelectedIndex];
			textBoxParameters.Text = project.StartParameters;
			checkBoxAskForParameters.Checked = project.AskForStartParameters;
		}

		private void InitializeComponent()
		{
			this.labelStartProject = new System.Windows.Forms.Label();
			this.comboBoxStartProject = new System.Windows.Forms.ComboBox();
			this.labelParameters = new System.Windows.Forms.Label();
			this.textBoxParameters = new System.Windows.Forms.TextBox();
			this.checkBoxAskForParameters = new System.Windows.Forms.CheckBox();
			this.groupBoxReset = new System.Windows.Forms.GroupBox();
			this.rbResetAlways = new System.Windows.Forms.RadioButton();
			this.rbResetNever = new System.Windows.Forms.RadioButton();
			this.rbResetAsk = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxReset.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelStartProject
			// 
			this.labelStartProject.Location = new System.Drawing.Point(16, 80);
			this.labelStartProject.Name = "labelStartProject";
			this.labelStartProject.Size = new System.Drawing.Size(96, 20);
			this.labelStartProject.Text = "Start project:";
			// 
			// comboBoxStartProject
			// 
			this.comboBoxStartProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStartProject.Location = new System.Drawing.Point(120, 78);
			this.comboBoxStartProject.Name = "comboBoxStartProject";
			this.comboBoxStartProject.Size = new System.Drawing.Size(264, 21);
			this.comboBoxStartProject.TabIndex = 0;
			this.comboBoxStartProject.SelectedIndexChanged += new System.EventHandler(this.comboBoxStartProject_SelectedIndexChanged);
			// 
			// labelParameters
			// 
			this.labelParameters.Location = new System.Drawing.Point(16, 108);
			this.labelParameters.Name = "labelParameters";
			this.labelParameters.Size = new System.Drawing.Size(96, 20);
			this.labelParameters.Text = "Start parameters:";
			// 
			// textBoxParameters
			// 
			this.textBoxParameters.Location = new System.Drawing.Point(120, 106);
			this.textBoxParameters.Name = "textBoxParameters";
			this.textBoxParameters.Size = new System.Drawing.Size(264, 20);
			this.textBoxParameters.TabIndex = 1;
			// 
			// checkBoxAskForParameters
			// 
			this.checkBoxAskForParameters.Location = new System.Drawing.Point(120, 132);
			this.checkBoxAskForParameters.Name = "checkBoxAskForParameters";
			this.checkBoxAskForParameters.Size = new System.Drawing.Size(264, 20);
			this.checkBoxAskForParameters.TabIndex = 2;
			this.checkBoxAskForParameters.Text = "Ask for start parameters on each run";
			// 
			// groupBoxReset
			// 
			this.groupBoxReset.Controls.Add(this.rbResetAlways);
			this.groupBoxReset.Controls.Add(this.rbResetNever);
			this.groupBoxReset.Controls.Add(this.rbResetAsk);
			this.groupBoxReset.Location = new System.Drawing.Point(16, 160);
			this.groupBoxReset.Name = "groupBoxReset";
			this.groupBoxReset.Size = new System.Drawing.Size(368, 96);
			this.groupBoxReset.TabStop = false;
			this.groupBoxReset.Text = "Reset counters before a run";
			// 
			// rbResetAlways
			// 
			this.rbResetAlways.Location = new System.Drawing.Point(16, 20);
			this.rbResetAlways.Name = "rbResetAlways";
			this.rbResetAlways.Size = new System.Drawing.Size(336, 20);
			this.rbResetAlways.Text = "Always";
			// 
			// rbResetNever
			// 
			this.rbResetNever.Location = new System.Drawing.Point(16, 44);
			this.rbResetNever.Name = "rbResetNever";
			this.rbResetNever.Size = new System.Drawing.Size(336, 20);
			this.rbResetNever.Text = "Never";
			// 
			// rbResetAsk
			// 
			this.rbResetAsk.Location = new System.Drawing.Point(16, 68);
			this.rbResetAsk.Name = "rbResetAsk";
			this.rbResetAsk.Size = new System.Drawing.Size(336, 20);
			this.rbResetAsk.Text = "Ask me";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 268);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 268);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// ProjectPropertiesDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 302);
			this.Controls.Add(this.labelStartProject);
			this.Controls.Add(this.comboBoxStartProject);
			this.Controls.Add(this.labelParameters);
			this.Controls.Add(this.textBoxParameters);
			this.Controls.Add(this.checkBoxAskForParameters);
			this.Controls.Add(this.groupBoxReset);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The project that is run, its start parameters, and when counters are reset.";
			this.HelpTitle = "Properties of the solution";
			this.Name = "ProjectPropertiesDialog";
			this.Text = "Properties";
			this.groupBoxReset.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
