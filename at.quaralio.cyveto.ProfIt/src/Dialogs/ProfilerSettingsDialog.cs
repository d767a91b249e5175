/*
 * Dialog that edits profiler settings. The constructor copies the current Configuration values
 * into the controls: the block font goes into the example label, the import strategy into the
 * radio buttons, the ranges into the list box, and the activation flag into the check box. The
 * user changes fonts and ranges through child dialogs, which only update these controls. The OK
 * handler then writes the block font, ranges and activation flag back to Configuration. The import
 * strategy is not saved there; the caller reads it from the ImportCountersStrategy property after
 * the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Shows a Dialog to Set the Profiling Settings and allows also to
	/// set the ranged Color over the list. Contains two Tabs: 
	/// Color-Tab, Counters-Import-Tab
	/// Saves the Colors after Pressing the OK-Button.
	/// </summary>
	public class ProfilerSettingsDialog : ProfItDialog {
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageColors;
		private System.Windows.Forms.TabPage tabPageCountersImport;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbImportAlways;
		private System.Windows.Forms.RadioButton rbImportNever;
		private System.Windows.Forms.RadioButton rbImportReset;
		private System.Windows.Forms.RadioButton rbImportAsk;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonEditMarkedBlockColor;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button buttonAddRangedColor;
		private System.Windows.Forms.Button buttonRemoveRangedColor;
		private System.Windows.Forms.Button buttonEditRangedColor;
		private System.Windows.Forms.Panel panelExample;
		private System.Windows.Forms.Label labelExample;
		private System.Windows.Forms.Panel panelRangedExample;
		private System.Windows.Forms.Label labelRangedExample;
		private System.Windows.Forms.ListBox lbRangedColors;
		private System.Windows.Forms.CheckBox cbActivateColorRanges;
		private System.ComponentModel.IContainer components;

		public ProfilerSettingsDialog() {
		
			//
			// Required für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();


			//
			// Load Current BlockFont
			//
			this.labelExample.BackColor = Configuration.BlockFont.BackgroundColor;
			// The example label keeps the pending block font, so NewBlockFont and the OK handler
			// read the user's choice back from its colors and font.
			this.labelExample.ForeColor = Configuration.BlockFont.FontColor;
			this.labelExample.Font = Configuration.BlockFont.Font;

			//
			// Load Current Import-Strategy
			//
			switch (Configuration.ImportCountersStrategy) {
				case ImportCounters.All: this.rbImportAlways.Checked = true; break;
				case ImportCounters.None: this.rbImportNever.Checked = true; break;
				case ImportCounters.AskMe: this.rbImportAsk.Checked = true; break;
				case ImportCounters.Reset: this.rbImportReset.Checked = true; break;
				// Any enum value not matched above falls back to the "ask" option, matching the
				// button checked by the designer.
				default: this.rbImportAsk.Checked = true; break; // default choice
			}

			//
			// Load Current Range-Colors
			//
			foreach (Range range in Configuration.ColorRanges) {
				this.lbRangedColors.Items.Add(range);
			}

			//
			// Load Checkbox-Check for Activate Ranges
			//
			this.cbActivateColorRanges.Checked = Configuration.ColorRangesActive;
			// Setting Checked raises CheckedChanged only when the value actually changes; the
			// check box starts unchecked, so a false setting would never reach the handler.
			// Calling it directly syncs the range controls in every case.
			cbActivateColorRanges_CheckedChanged(this.cbActivateColorRanges, null);

			//
			// disable buttons that need a selection
			//
			this.buttonEditRangedColor.Enabled = false;
			// This must come after the handler call above, which enables Edit and Remove whenever
			// ranges are active. No list item is selected yet, so both are turned off again.
			this.buttonRemoveRangedColor.Enabled = false;
		}

		public ImportCounters ImportCountersStrategy {
			get {
				// Reads the radio buttons in order; if none of the first three is checked, the
				// result is AskMe.
				if (this.rbImportAlways.Checked)
					return ImportCounters.All;
				else if (this.rbImportNever.Checked)
					return ImportCounters.None;
				else if (this.rbImportReset.Checked)
					return ImportCounters.Reset;
				else
					return ImportCounters.AskMe;
			}
		}
		
		public ColoredFont NewBlockFont {
			get {
				// Builds a new ColoredFont from the example label's current font and colors each
				// time the property is read.
				return new ColoredFont(this.labelExample.Font, this.labelExample.ForeColor, this.labelExample.BackColor);
			}
		}
		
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
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProfilerSettingsDialog));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageColors = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbRangedColors = new System.Windows.Forms.ListBox();
			this.panelRangedExample = new System.Windows.Forms.Panel();
			this.labelRangedExample = new System.Windows.Forms.Label();
			this.cbActivateColorRanges = new System.Windows.Forms.CheckBox();
			this.buttonEditRangedColor = new System.Windows.Forms.Button();
			this.buttonRemoveRangedColor = new System.Windows.Forms.Button();
			this.buttonAddRangedColor = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panelExample = new System.Windows.Forms.Panel();
			this.labelExample = new System.Windows.Forms.Label();
			this.buttonEditMarkedBlockColor = new System.Windows.Forms.Button();
			this.tabPageCountersImport = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbImportAsk = new System.Windows.Forms.RadioButton();
			this.rbImportReset = new System.Windows.Forms.RadioButton();
			this.rbImportNever = new System.Windows.Forms.RadioButton();
			this.rbImportAlways = new System.Windows.Forms.RadioButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabPageColors.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panelRangedExample.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panelExample.SuspendLayout();
			this.tabPageCountersImport.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageColors);
			this.tabControl.Controls.Add(this.tabPageCountersImport);
			this.tabControl.Cursor = System.Windows.Forms.Cursors.Default;
			this.tabControl.HotTrack = true;
			this.tabControl.ImageList = this.imageList;
			this.tabControl.Location = new System.Drawing.Point(0, 88);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(336, 272);
			this.tabControl.TabIndex = 12;
			// 
			// tabPageColors
			// 
			this.tabPageColors.Controls.Add(this.groupBox3);
			this.tabPageColors.Controls.Add(this.groupBox2);
			this.tabPageColors.ImageIndex = 16;
			this.tabPageColors.Location = new System.Drawing.Point(4, 23);
			this.tabPageColors.Name = "tabPageColors";
			this.tabPageColors.Size = new System.Drawing.Size(328, 245);
			this.tabPageColors.TabIndex = 0;
			this.tabPageColors.Text = "Colors";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lbRangedColors);
			this.groupBox3.Controls.Add(this.panelRangedExample);
			this.groupBox3.Controls.Add(this.cbActivateColorRanges);
			this.groupBox3.Controls.Add(this.buttonEditRangedColor);
			this.groupBox3.Controls.Add(this.buttonRemoveRangedColor);
			this.groupBox3.Controls.Add(this.buttonAddRangedColor);
			this.groupBox3.Location = new System.Drawing.Point(8, 80);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(312, 152);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Ranged source code colors";
			// 
			// lbRangedColors
			// 
			this.lbRangedColors.Location = new System.Drawing.Point(16, 42);
			this.lbRangedColors.Name = "lbRangedColors";
			this.lbRangedColors.Size = new System.Drawing.Size(200, 69);
			this.lbRangedColors.TabIndex = 7;
			this.lbRangedColors.SelectedIndexChanged += new System.EventHandler(this.lbRangedColors_SelectedIndexChanged);
			// 
			// panelRangedExample
			// 
			this.panelRangedExample.BackColor = System.Drawing.Color.White;
			this.panelRangedExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelRangedExample.Controls.Add(this.labelRangedExample);
			this.panelRangedExample.Location = new System.Drawing.Point(16, 120);
			this.panelRangedExample.Name = "panelRangedExample";
			this.panelRangedExample.Size = new System.Drawing.Size(200, 24);
			this.panelRangedExample.TabIndex = 6;
			// 
			// labelRangedExample
			// 
			this.labelRangedExample.Location = new System.Drawing.Point(16, 4);
			this.labelRangedExample.Name = "labelRangedExample";
			this.labelRangedExample.Size = new System.Drawing.Size(100, 14);
			this.labelRangedExample.TabIndex = 0;
			this.labelRangedExample.Text = "Example";
			this.labelRangedExample.Visible = false;
			// 
			// cbActivateColorRanges
			// 
			this.cbActivateColorRanges.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbActivateColorRanges.Location = new System.Drawing.Point(16, 16);
			this.cbActivateColorRanges.Name = "cbActivateColorRanges";
			this.cbActivateColorRanges.Size = new System.Drawing.Size(176, 24);
			this.cbActivateColorRanges.TabIndex = 4;
			this.cbActivateColorRanges.Text = "Activate ranged colors";
			this.cbActivateColorRanges.CheckedChanged += new System.EventHandler(this.cbActivateColorRanges_CheckedChanged);
			// 
			// buttonEditRangedColor
			// 
			this.buttonEditRangedColor.Enabled = false;
			this.buttonEditRangedColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonEditRangedColor.Location = new System.Drawing.Point(224, 104);
			this.buttonEditRangedColor.Name = "buttonEditRangedColor";
			this.buttonEditRangedColor.TabIndex = 3;
			this.buttonEditRangedColor.Text = "Edit";
			this.buttonEditRangedColor.Click += new System.EventHandler(this.buttonEditRangedColor_Click);
			// 
			// buttonRemoveRangedColor
			// 
			this.buttonRemoveRangedColor.Enabled = false;
			this.buttonRemoveRangedColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRemoveRangedColor.Location = new System.Drawing.Point(224, 72);
			this.buttonRemoveRangedColor.Name = "buttonRemoveRangedColor";
			this.buttonRemoveRangedColor.TabIndex = 2;
			this.buttonRemoveRangedColor.Text = "Remove";
			this.buttonRemoveRangedColor.Click += new System.EventHandler(this.buttonRemoveRangedColor_Click);
			// 
			// buttonAddRangedColor
			// 
			this.buttonAddRangedColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonAddRangedColor.Location = new System.Drawing.Point(224, 40);
			this.buttonAddRangedColor.Name = "buttonAddRangedColor";
			this.buttonAddRangedColor.TabIndex = 1;
			this.buttonAddRangedColor.Text = "Add";
			this.buttonAddRangedColor.Click += new System.EventHandler(this.buttonAddRangedColor_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.panelExample);
			this.groupBox2.Controls.Add(this.buttonEditMarkedBlockColor);
			this.groupBox2.Location = new System.Drawing.Point(8, 16);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(312, 56);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Currently marked block";
			// 
			// panelExample
			// 
			this.panelExample.BackColor = System.Drawing.Color.White;
			this.panelExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelExample.Controls.Add(this.labelExample);
			this.panelExample.Location = new System.Drawing.Point(16, 24);
			this.panelExample.Name = "panelExample";
			this.panelExample.Size = new System.Drawing.Size(200, 24);
			this.panelExample.TabIndex = 1;
			// 
			// labelExample
			// 
			this.labelExample.Location = new System.Drawing.Point(16, 4);
			this.labelExample.Name = "labelExample";
			this.labelExample.Size = new System.Drawing.Size(100, 14);
			this.labelExample.TabIndex = 0;
			this.labelExample.Text = "Example";
			// 
			// buttonEditMarkedBlockColor
			// 
			this.buttonEditMarkedBlockColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonEditMarkedBlockColor.Location = new System.Drawing.Point(224, 24);
			this.buttonEditMarkedBlockColor.Name = "buttonEditMarkedBlockColor";
			this.buttonEditMarkedBlockColor.TabIndex = 0;
			this.buttonEditMarkedBlockColor.Text = "Edit";
			this.buttonEditMarkedBlockColor.Click += new System.EventHandler(this.buttonEditMarkedBlockColor_Click);
			// 
			// tabPageCountersImport
			// 
			this.tabPageCountersImport.Controls.Add(this.groupBox1);
			this.tabPageCountersImport.Location = new System.Drawing.Point(4, 23);
			this.tabPageCountersImport.Name = "tabPageCountersImport";
			this.tabPageCountersImport.Size = new System.Drawing.Size(328, 245);
			this.tabPageCountersImport.TabIndex = 2;
			this.tabPageCountersImport.Text = "Import counters";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbImportAsk);
			this.groupBox1.Controls.Add(this.rbImportReset);
			this.groupBox1.Controls.Add(this.rbImportNever);
			this.groupBox1.Controls.Add(this.rbImportAlways);
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 128);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Import counters of previous profiling results";
			// 
			// rbImportAsk
			// 
			this.rbImportAsk.Checked = true;
			this.rbImportAsk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbImportAsk.Location = new System.Drawing.Point(16, 96);
			this.rbImportAsk.Name = "rbImportAsk";
			this.rbImportAsk.TabIndex = 3;
			this.rbImportAsk.TabStop = true;
			this.rbImportAsk.Text = "Always ask me";
			// 
			// rbImportReset
			// 
			this.rbImportReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbImportReset.Location = new System.Drawing.Point(16, 48);
			this.rbImportReset.Name = "rbImportReset";
			this.rbImportReset.Size = new System.Drawing.Size(176, 24);
			this.rbImportReset.TabIndex = 2;
			this.rbImportReset.Text = "Import and reset counters";
			// 
			// rbImportNever
			// 
			this.rbImportNever.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbImportNever.Location = new System.Drawing.Point(16, 72);
			this.rbImportNever.Name = "rbImportNever";
			this.rbImportNever.TabIndex = 1;
			this.rbImportNever.Text = "Never Import";
			// 
			// rbImportAlways
			// 
			this.rbImportAlways.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbImportAlways.Location = new System.Drawing.Point(16, 24);
			this.rbImportAlways.Name = "rbImportAlways";
			this.rbImportAlways.TabIndex = 0;
			this.rbImportAlways.Text = "Import";
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(169, 368);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(257, 368);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "Cancel";
			// 
			// ProfilerSettingsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(338, 400);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl);
			this.HelpDescription = "Edit color settings. You can change the appearence of the currently marked source" +
				" block as well as different color ranges.";
			this.HelpTitle = "General settings of Prof-It";
			this.Name = "ProfilerSettingsDialog";
			this.Text = "Edit settings for Prof-It";
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.tabControl.ResumeLayout(false);
			this.tabPageColors.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panelRangedExample.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.panelExample.ResumeLayout(false);
			this.tabPageCountersImport.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handler for ColoredBlockFont
		private void buttonEditMarkedBlockColor_Click(object sender, System.EventArgs e) {
			// The label changes only when the child dialog returns OK; the dialog is disposed on
			// either result.
			EditMarkingDialog editDialog = new EditMarkingDialog();
			if (editDialog.ShowDialog() == DialogResult.OK) {
				this.labelExample.BackColor = editDialog.SelectedFont.BackgroundColor;
				this.labelExample.ForeColor = editDialog.SelectedFont.FontColor;
				this.labelExample.Font = editDialog.SelectedFont.Font;
			}
			editDialog.Dispose();
		}
		#endregion

		#region Event Handler for Ranged Colors

		/// <summary>
		///  AddButton for DataFields (ranged colors)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAddRangedColor_Click(object sender, System.EventArgs e) {
			// Copies every range now in the list, including unsaved edits, into a fresh collection
			// for the child dialog.
			RangeCollection ranges = new RangeCollection();
			foreach (Range range in lbRangedColors.Items) {
				ranges.AddRange(range);
			}
			EditFrequencyRangesDialog dialog = new EditFrequencyRangesDialog(ranges);
			if (dialog.ShowDialog() == DialogResult.OK) {
				lbRangedColors.Items.Add(dialog.Range);
				// Selecting the new last entry raises SelectedIndexChanged, which shows its
				// preview and enables Edit and Remove.
				lbRangedColors.SelectedIndex = lbRangedColors.Items.Count - 1;
			}
			dialog.Dispose();
		}

		/// <summary>
		///  EditButton for DataFields (ranged colors)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonEditRangedColor_Click(object sender, System.EventArgs e) {
			if (lbRangedColors.SelectedItem == null) {
				return;
			}
			Range range = (Range)lbRangedColors.SelectedItem;
			RangeCollection ranges = new RangeCollection();
			foreach (Range r in lbRangedColors.Items) {
				// Compares by reference, so the child dialog gets every other range but not the
				// one being edited.
				if (r != range) {
					ranges.AddRange(r);
				}
			}
			EditFrequencyRangesDialog dialog = new EditFrequencyRangesDialog(ranges);
			dialog.Range = range;
			if (dialog.ShowDialog() == DialogResult.OK) {
				// bad implementation, but we are only allowed to remove and insert
				int selectedIndex = lbRangedColors.SelectedIndex;
				// Removing and re-inserting at the saved index puts the edited range back at the
				// same position in the list.
				lbRangedColors.Items.RemoveAt(selectedIndex);
				lbRangedColors.Items.Insert(selectedIndex, dialog.Range);
			}
			dialog.Dispose();
		}

		private void lbRangedColors_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Shows a preview of the selected range and enables Edit and Remove; with no selection
			// it hides the preview and disables both.
			ListBox lb = (ListBox)sender;
			if (lb.SelectedItem != null) {
				Range range = (Range)lb.SelectedItem;
				this.labelRangedExample.Visible = true;
				this.labelRangedExample.Font = range.Font.Font;
				this.labelRangedExample.ForeColor = range.Font.FontColor;
				this.labelRangedExample.BackColor = range.Font.BackgroundColor;
				this.buttonEditRangedColor.Enabled = true;
				this.buttonRemoveRangedColor.Enabled = true;
			} else {
				this.labelRangedExample.Visible = false;
				this.buttonEditRangedColor.Enabled = false;
				this.buttonRemoveRangedColor.Enabled = false;
			}
		}

		private void buttonRemoveRangedColor_Click(object sender, System.EventArgs e) {
			if (lbRangedColors.SelectedItem != null) {
				// Hides the preview because the range it showed is gone.
				lbRangedColors.Items.Remove(lbRangedColors.SelectedItem);
				this.labelRangedExample.Visible = false;
			}
		}
		#endregion

		/// <summary>
		/// Save the current Ranged Colors and the ColoredBlock if the OK - Button is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			// Runs before the dialog closes with DialogResult.OK. Ranges are stored in list-box
			// order, and the three Configuration fields are replaced together; Cancel leaves
			// Configuration unchanged.
			RangeCollection ranges = new RangeCollection();
			foreach (Range range in lbRangedColors.Items) {
				ranges.AddRange(range);
			}
			Configuration.BlockFont = this.NewBlockFont;
			Configuration.ColorRanges = ranges;
			Configuration.ColorRangesActive = cbActivateColorRanges.Checked;
		}

		/// <summary>
		/// Activates/Deactivates the Modification of the ranged colors.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbActivateColorRanges_CheckedChanged(object sender, System.EventArgs e) {
			CheckBox cb = (CheckBox)sender;
			
			// The chained assignment gives all five properties the value of cb.Checked, so the
			// whole range group turns on or off with the check box.
			this.buttonAddRangedColor.Enabled = 
			this.buttonRemoveRangedColor.Enabled = 
			this.buttonEditRangedColor.Enabled = 
			this.lbRangedColors.Enabled = 
			this.panelRangedExample.Visible = cb.Checked;
		}


	}
}
