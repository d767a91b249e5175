/*
 * Shows the current solution's projects by name in a checked list and turns the checked entries
 * into ProjectReference objects. OK and Cancel close it with the matching DialogResult.
 */
using System.Collections;
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Lets the user check the projects of the solution that are referenced.
	/// </summary>
	public class ProjectReferenceDialog : ProfItDialog
	{
		private CheckedListBox listBoxProjects;
		private Button buttonOK;
		private Button buttonCancel;

		public ProjectReferenceDialog()
		{
			InitializeComponent();
			foreach (Components.Project project in Components.SolutionController.CurrentSolution.Projects)
				listBoxProjects.Items.Add(project.Name);
		}

		/// <summary>
		/// A ProjectReference for each checked project.
		/// </summary>
		public ICollection SelectedProjects
		{
			get
			{
				ArrayList references = new ArrayList();
				// The list was filled with one entry per project, in the order of Projects, so
				// each checked index is also that project's position in Projects.
				foreach (int index in listBoxProjects.CheckedIndices)
					references.Add(new Components.ProjectReference((Components.Project)Components.SolutionController.CurrentSolution.Projects[index]));
				return references;
			}
		}

		private void InitializeComponent()
		{
			this.listBoxProjects = new System.Windows.Forms.CheckedListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxProjects
			// 
			this.listBoxProjects.CheckOnClick = true;
			this.listBoxProjects.Location = new System.Drawing.Point(16, 76);
			this.listBoxProjects.Name = "listBoxProjects";
			this.listBoxProjects.Size = new System.Drawing.Size(368, 109);
			this.listBoxProjects.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 196);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 196);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// ProjectReferenceDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 230);
			this.Controls.Add(this.listBoxProjects);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "A referenced project is built first, and its output is referenced.";
			this.HelpTitle = "Reference projects of the solution";
			this.Name = "ProjectReferenceDialog";
			this.Text = "Add Project Reference";
			this.ResumeLayout(false);
		}
	}
}
