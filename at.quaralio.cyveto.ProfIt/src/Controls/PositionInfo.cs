using System;
using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// Status-bar panel with the caret's line and column in the source view.
	/// </summary>
	public class PositionInfo : StatusBarPanel
	{
		/// <summary>
		/// SelectionChanged handler of an AdvancedTextBox.
		/// </summary>
		public void Update(object sender, EventArgs e)
		{
			AdvancedTextBox textBox = (AdvancedTextBox)sender;
			Text = "Ln " + textBox.CurrentLine + ", Col " + textBox.CurrentPosition;
		}

		public void Reset()
		{
			Text = "Ln 1, Col 1";
		}

		public void Clear()
		{
			Text = "";
		}
	}
}
