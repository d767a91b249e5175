using System.Windows.Forms;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// A RichTextBox that is not redrawn between BeginUpdate and EndUpdate.
	/// </summary>
	public class ExtendedRichTextBox : RichTextBox
	{
		private int updating = 0;

		public void BeginUpdate()
		{
			updating++;
		}

		public void EndUpdate()
		{
			if (updating > 0 && --updating == 0)
				Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (updating == 0)
				base.OnPaint(e);
		}
	}
}
