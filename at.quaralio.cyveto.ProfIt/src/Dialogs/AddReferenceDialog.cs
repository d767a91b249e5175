/*
 * A modal dialog for building a list of references to add to a project. The Add External and Add
 * Project buttons fetch references through DialogProvider and append each one to
 * selectedReferences and its Name to the list box, in the same order. Because the two lists stay
 * parallel, one selected index identifies both the shown name and its reference. After the dialog
 * closes with OK, the caller reads References.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Components=at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Dialogs {
	public class AddReferenceDialog : ProfItDialog {
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.ListBox listBoxComponents;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonAddProject;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kept index-aligned with listBoxComponents.Items, so every add and remove must touch
		/// both.
		/// </summary>
		private ArrayList selectedReferences = new ArrayList();
		
		public AddReferenceDialog() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.listBoxComponents = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAddProject = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(304, 208);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(224, 208);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBrowse.Location = new System.Drawing.Point(288, 104);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 23);
			this.buttonBrowse.TabIndex = 4;
			this.buttonBrowse.Text = "Add External";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// listBoxComponents
			// 
			this.listBoxComponents.Location = new System.Drawing.Point(16, 104);
			this.listBoxComponents.Name = "listBoxComponents";
			this.listBoxComponents.Size = new System.Drawing.Size(264, 82);
			this.listBoxComponents.TabIndex = 5;
			this.listBoxComponents.SelectedIndexChanged += new System.EventHandler(this.listBoxComponents_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 88);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "Selected Components:";
			// 
			// buttonRemove
			// 
			this.buttonRemove.Enabled = false;
			this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonRemove.Location = new System.Drawing.Point(288, 165);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(88, 23);
			this.buttonRemove.TabIndex = 10;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAddProject
			// 
			this.buttonAddProject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonAddProject.Location = new System.Drawing.Point(288, 134);
			this.buttonAddProject.Name = "buttonAddProject";
			this.buttonAddProject.Size = new System.Drawing.Size(88, 23);
			this.buttonAddProject.TabIndex = 11;
			this.buttonAddProject.Text = "Add Project";
			this.buttonAddProject.Click += new System.EventHandler(this.buttonAddProject_Click);
			// 
			// AddReferenceDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(394, 240);
			this.Controls.Add(this.buttonAddProject);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.listBoxComponents);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "You can choose between external assemblies and the output of other projects.";
			this.HelpTitle = "Add external Libraries to your Solution";
			this.Name = "AddReferenceDialog";
			this.Text = "Add Assembly";
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonBrowse, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.listBoxComponents, 0);
			this.Controls.SetChildIndex(this.buttonRemove, 0);
			this.Controls.SetChildIndex(this.buttonAddProject, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonBrowse_Click(object sender, System.EventArgs e) {
			// A null result means the file dialog was cancelled, and nothing is added.
			Components.IReference selectedReference = DialogProvider.ShowOpenComponentDialog();

			if (selectedReference != null) {
				selectedReferences.Add(selectedReference);
				listBoxComponents.Items.Add(selectedReference.Name);
			}
		}

		private void listBoxComponents_SelectedIndexChanged(object sender, System.EventArgs e) {
			// SelectedIndex is -1 when nothing is selected, so Remove is disabled then.
			buttonRemove.Enabled = ((ListBox)sender).SelectedIndex > -1;
		}

		private void buttonRemove_Click(object sender, System.EventArgs e) {
			// The index is read before the list box item is removed, because removing the item can
			// change SelectedIndex.
			selectedReferences.RemoveAt(listBoxComponents.SelectedIndex);
			listBoxComponents.Items.RemoveAt(listBoxComponents.SelectedIndex);
		}

		private void buttonAddProject_Click(object sender, System.EventArgs e) {
			ICollection selectedProjects = DialogProvider.ShowAddProjectReferenceDialog();
			// The count check skips the loop on cancel, which returns an empty list rather than
			// null.
			if (selectedProjects.Count > 0) {
				selectedReferences.AddRange(selectedProjects);
				foreach (Components.IReference reference in selectedProjects) {
					listBoxComponents.Items.Add(reference.Name);
				}
			}
		}

		public ArrayList References {
			get {
				// Returns the live list, not a copy, so later changes to it affect what the dialog
				// holds.
				return selectedReferences;
			}
		}
	}
}
