/*
 * Shows a range as two number fields and a sample label whose font and colours are the range's
 * ColoredFont. The colour buttons change only the sample, and Range reads the fields and the
 * sample back into a new Range.
 */
using System;
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Dialogs
{
	/// <summary>
	/// Edits a frequency range: the counters it holds and its colours. OK is refused while the
	/// range is empty or overlaps one of the ranges the dialog was given.
	/// </summary>
	public class EditFrequencyRangesDialog : ProfItDialog
	{
		private RangeCollection ranges;
		private Label labelFrom;
		private NumericUpDown numericFrom;
		private Label labelTo;
		private NumericUpDown numericTo;
		private Label labelExample;
		private Button buttonFontColor;
		private Button buttonBackgroundColor;
		private Label labelError;
		private Button buttonOK;
		private Button buttonCancel;
		private ColorDialog colorDialog;

		public EditFrequencyRangesDialog(RangeCollection ranges)
		{
			this.ranges = ranges;
			InitializeComponent();
		}

		public Range Range
		{
			get
			{
				return new Range((int)numericFrom.Value, (int)numericTo.Value,
					new ColoredFont(labelExample.Font, labelExample.ForeColor, labelExample.BackColor));
			}
			set
			{
				numericFrom.Value = value.From;
				numericTo.Value = value.To;
				labelExample.Font = value.Font.Font;
				labelExample.ForeColor = value.Font.FontColor;
				labelExample.BackColor = value.Font.BackgroundColor;
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			Range range = Range;
			labelError.Text = "";
			// Every check runs and each failure overwrites the message, so the last overlapping
			// range found wins; 5–12 against 10–max fails because 5 ≤ max and 10 ≤ 12, and reads
			// "overlaps the range 10 - max".
			if (range.From > range.To)
				labelError.Text = "From must not be greater than To.";
			foreach (Range other in ranges)
			{
				if (range.Overlaps(other))
					labelError.Text = "The range overlaps the range " + other + ".";
			}
			// buttonOK has no DialogResult of its own, so the dialog closes only here, when no
			// check wrote a message.
			if (labelError.Text.Length == 0)
				this.DialogResult = DialogResult.OK;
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
			this.labelFrom = new System.Windows.Forms.Label();
			this.numericFrom = new System.Windows.Forms.NumericUpDown();
			this.labelTo = new System.Windows.Forms.Label();
			this.numericTo = new System.Windows.Forms.NumericUpDown();
			this.labelExample = new System.Windows.Forms.Label();
			this.buttonFontColor = new System.Windows.Forms.Button();
			this.buttonBackgroundColor = new System.Windows.Forms.Button();
			this.labelError = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTo)).BeginInit();
			this.SuspendLayout();
			// 
			// labelFrom
			// 
			this.labelFrom.Location = new System.Drawing.Point(16, 80);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(40, 20);
			this.labelFrom.Text = "From:";
			// 
			// numericFrom
			// 
			this.numericFrom.Location = new System.Drawing.Point(64, 78);
			this.numericFrom.Maximum = new decimal(int.MaxValue);
			this.numericFrom.Name = "numericFrom";
			this.numericFrom.Size = new System.Drawing.Size(112, 20);
			this.numericFrom.TabIndex = 0;
			// 
			// labelTo
			// 
			this.labelTo.Location = new System.Drawing.Point(200, 80);
			this.labelTo.Name = "labelTo";
			this.labelTo.Size = new System.Drawing.Size(32, 20);
			this.labelTo.Text = "To:";
			// 
			// numericTo
			// 
			this.numericTo.Location = new System.Drawing.Point(240, 78);
			this.numericTo.Maximum = new decimal(int.MaxValue);
			this.numericTo.Name = "numericTo";
			this.numericTo.Size = new System.Drawing.Size(144, 20);
			this.numericTo.TabIndex = 1;
			// 
			// labelExample
			// 
			this.labelExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelExample.Font = new System.Drawing.Font("Courier New", 10F);
			this.labelExample.Location = new System.Drawing.Point(16, 112);
			this.labelExample.Name = "labelExample";
			this.labelExample.Size = new System.Drawing.Size(232, 44);
			this.labelExample.Text = "Example";
			this.labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonFontColor
			// 
			this.buttonFontColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonFontColor.Location = new System.Drawing.Point(264, 112);
			this.buttonFontColor.Name = "buttonFontColor";
			this.buttonFontColor.Size = new System.Drawing.Size(120, 23);
			this.buttonFontColor.TabIndex = 2;
			this.buttonFontColor.Text = "Text colour";
			this.buttonFontColor.Click += new System.EventHandler(this.buttonFontColor_Click);
			// 
			// buttonBackgroundColor
			// 
			this.buttonBackgroundColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonBackgroundColor.Location = new System.Drawing.Point(264, 136);
			this.buttonBackgroundColor.Name = "buttonBackgroundColor";
			this.buttonBackgroundColor.Size = new System.Drawing.Size(120, 23);
			this.buttonBackgroundColor.TabIndex = 3;
			this.buttonBackgroundColor.Text = "Background colour";
			this.buttonBackgroundColor.Click += new System.EventHandler(this.buttonBackgroundColor_Click);
			// 
			// labelError
			// 
			this.labelError.ForeColor = System.Drawing.Color.Red;
			this.labelError.Location = new System.Drawing.Point(16, 164);
			this.labelError.Name = "labelError";
			this.labelError.Size = new System.Drawing.Size(368, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(232, 192);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(312, 192);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// EditFrequencyRangesDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(400, 226);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.numericFrom);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.numericTo);
			this.Controls.Add(this.labelExample);
			this.Controls.Add(this.buttonFontColor);
			this.Controls.Add(this.buttonBackgroundColor);
			this.Controls.Add(this.labelError);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.HelpDescription = "Blocks whose counter lies in the range are drawn in its colours.";
			this.HelpTitle = "Frequency range";
			this.Name = "EditFrequencyRangesDialog";
			this.Text = "Edit Frequency Range";
			((System.ComponentModel.ISupportInitialize)(this.numericFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTo)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
