/*
 * Asks the user what to do about a referenced file that could not be found, and returns the choice
 * as the dialog result. Ignore, Remove and Cancel close the dialog at once with Ignore, No and
 * Cancel. Search closes it with OK only once a replacement is picked. Callers set OldFileName
 * before showing the dialog and read NewFileName after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Dialogs;

namespace at.quaralio.cyveto.ProfIt.Import.VS2003
{
	/// <summary>
	/// Lets the user locate, remove or ignore a referenced file that could not be found.
	/// </summary>
	public class ReferenceCheckerDialog : ProfItDialog
	{
		#region Controls
		private Button buttonIgnore;
		private Button buttonSearch;
		private Button buttonRemove;
		private GroupBox groupBox1;
		private Label labelFileName;
		private OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button buttonStop;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private string newFileName;

		public ReferenceCheckerDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Gets/Sets the original file name.
		/// </summary>
		public string OldFileName{
			get{
				// The label text is the only place the old name is kept.
				return labelFileName.Text;
			}
			set{
				labelFileName.Text = value;
			}
		}

		/// <summary>
		/// Gets the new file name.
		/// </summary>
		public string NewFileName{
			get{
				return this.newFileName;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
            this.buttonIgnore = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonStop = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonIgnore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonIgnore.Location = new System.Drawing.Point(264, 160);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new System.Drawing.Size(64, 23);
            this.buttonIgnore.TabIndex = 10;
            this.buttonIgnore.Text = "Ignore";
            // 
            // buttonSearch
            // 
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Location = new System.Drawing.Point(120, 160);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(64, 23);
            this.buttonSearch.TabIndex = 11;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Location = new System.Drawing.Point(192, 160);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(64, 23);
            this.buttonRemove.TabIndex = 13;
            this.buttonRemove.Text = "Remove";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelFileName);
            this.groupBox1.Location = new System.Drawing.Point(8, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 72);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Original file which couldn\'t be found:";
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(16, 24);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(360, 40);
            this.labelFileName.TabIndex = 0;
            // 
            // buttonStop
            // 
            this.buttonStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStop.Location = new System.Drawing.Point(336, 160);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(56, 23);
            this.buttonStop.TabIndex = 15;
            this.buttonStop.Text = "Cancel";
            // 
            // ReferenceCheckerDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(410, 192);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonIgnore);
            this.HelpDescription = "You have 3 possibilities: Search the file manually, remove the file from the solu" +
                "tion or ignore the problem.";
            this.HelpTitle = "Prof-It could not find a file during the import";
            this.Name = "ReferenceCheckerDialog";
            this.Text = "Could not find file";
            this.Controls.SetChildIndex(this.buttonIgnore, 0);
            this.Controls.SetChildIndex(this.buttonSearch, 0);
            this.Controls.SetChildIndex(this.buttonRemove, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonStop, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens an OpenFileDialog to allow the user to locate the missing file manually.
		/// </summary>
		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			// Description and pattern are both the old file's short name, so the picker lists only
			// files that match that name.
			string filter = FileUtility.ToShortFileName(OldFileName);
			filter += "|" + FileUtility.ToShortFileName(OldFileName);

			this.openFileDialog.Filter = filter;

			if (this.openFileDialog.ShowDialog() == DialogResult.OK){
				newFileName = openFileDialog.FileName;
				this.DialogResult = DialogResult.OK;
				this.Close();
				return;
			}

			// A cancelled picker clears the name but leaves this dialog open for another choice.
			newFileName = "";
		}
	}
}
