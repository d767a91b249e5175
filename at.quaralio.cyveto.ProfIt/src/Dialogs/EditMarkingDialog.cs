/*
 * Shows a sample label in the configured block font and colours and lets the user change its font,
 * text colour and background through standard pickers; the result is read back through
 * SelectedFont. Each picker starts from the label's current value and writes back only on OK, so
 * the label alone holds the pending choice and a cancelled pick changes nothing. Both colour
 * buttons share one ColorDialog.
 */
using System;
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Edits the font and colours a selected block is drawn in.
	/// </summary>
	public class EditMarkingDialog : ProfItDialog
	{
		private Label labelExample;
		private Button buttonFont;
		private Button buttonFontColor;
		private Button buttonBackgroundColor;
		private Button buttonOK;
		private Button buttonCancel;
		private FontDialog fontDialog;
		private ColorDialog colorDialog;

		public EditMarkingDialog()
		{
			InitializeComponent();
			labelExample.Font = Configuration.BlockFont.Font;
			labelExample.ForeColor = Configuration.BlockFont.FontColor;
			labelExample.BackColor = Configuration.BlockFont.BackgroundColor;
		}

		/// <summary>
		/// Built on each read from the sample label. Nothing here writes to Configuration, so the
		/// caller decides what to do with it.
		/// </summary>
		public ColoredFont SelectedFont
		{
			get { return new ColoredFont(labelExample.Font, labelExample.ForeColor, labelExample.BackColor); }
		}

		private void buttonFont_Click(object sender, EventArgs e)
		{
			// Seeding the picker with the sample's font opens it on the current choice.
			fontDialog.Font = labelExample.Font;
			if (fontDialog.ShowDialog() == DialogResult.OK)
				labelExample.Font = fontDialog.Font;
		}

		private void buttonFontColor_Click(object sender, EventArgs e)
		{
			colorDialog.Color = labelExample.ForeColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
				labelExample.ForeColor = colorDialog.Color;
		}

		private void buttonBackgroundColor_Click(object sender, EventArgs e)
		{
			colorDialog.Color = labelExample.BackColor;
			if (colorDialog.ShowDialog() == DialogResult.OK)
				labelExample.BackColor = colorDialog.Color;
		}

		private void InitializeComponent()
		{
			this.labelExample = new System.Windows.Forms.Label();
			this.buttonFont = new System.Windows.Forms.Button();
			this.buttonFontColor = new System.Windows.Forms.Button();
			this.buttonBackgroundColor = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// labelExample
			// 
			this.labelExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelExample.Location = new System.Drawing.Point(16, 80);
			this.labelExample.Name = "labelExample";
			this.labelExample.Size = new System.Drawing.Size(232, 64);
			this.labelExample.Text = "Example";
			this.labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonFont
			// 
			this.buttonFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFont.Location = new System.Drawing.Point(264, 80);
			this.buttonFont.Name = "buttonFont";
			this.buttonFont.Size = new System.Drawing.Size(120, 23);
			this.buttonFont.TabIndex = 0;
			this.buttonFont.Text = "Font";
			this.buttonFont.Click += new System.EventHandler(this.buttonFont_Click);
			// 
			// buttonFontColor
			// 
			this.buttonFontColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFontColor.Location = new System.Drawing.Point(264, 104);
			this.buttonFontColor.Name = "buttonFontColor";
			this.buttonFontColor.Size = new System.Drawing.Size(120, 23);
			this.buttonFontColor.TabIndex = 1;
			this.buttonFontColor.Text = "Text colour";
			this.buttonFontColor.Click += new System.EventHandler(this.buttonFontColor_Click);
			// 
			// buttonBackgroundColor
			// 
			this.buttonBackgroundColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonBackgroundColor.Location = new System.Drawing.Point(264, 128);
			this.buttonBackgroundColor.Name = "buttonBackgroundColor";
			this.buttonBackgroundColor.Size = new System.Drawing.Size(120, 23);
			this.buttonBackgroundColor.TabIndex = 2;
			this.buttonBackgroundColor.Text = "Background colour";
			this.buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 160);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 160);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// EditMarkingDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 194);
			this.Controls.Add(this.labelExample);
			this.Controls.Add(this.buttonFont);
			this.Controls.Add(this.buttonFontColor);
			this.Controls.Add(this.buttonBackgroundColor);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "The font and colours of the block selected in the source view.";
			this.HelpTitle = "Marked block";
			this.Name = "EditMarkingDialog";
			this.Text = "Edit Marking";
			this.ResumeLayout(false);
		}
	}
}
