/*
 * Shows a file's source view under a top-docked label that sums up that file's counters.
 */
using System.Collections;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// The source view of a document with a line of the file's counter figures above it.
	/// </summary>
	public class InfoTextBox : UserControl
	{
		private SourceFile sourceFile;
		private AdvancedTextBox textBox;
		private Label labelInformation;

		public InfoTextBox(SourceFile sourceFile, CSharpDocumentManager manager)
		{
			this.sourceFile = sourceFile;
			InitializeComponent();
			textBox = new AdvancedTextBox(sourceFile, manager);
			Controls.Add(textBox);
			textBox.BringToFront();
			// The label is filled at once, so a new view already shows the file's figures.
			UpdateInformation();
		}

		public AdvancedTextBox TextBox
		{
			get { return textBox; }
		}

		public void UpdateInformation()
		{
			// Until the file has been parsed it has no counters, so only a note is shown.
			if (sourceFile.Counters == null)
			{
				labelInformation.Text = "Not profiled yet";
				return;
			}
			// Wraps the file's one CounterCollection in a list so that ProfilingResult totals only
			// this file: blocks, statements, executions and the highest counter.
			ProfilingResult result = new ProfilingResult(new ArrayList(new object[] { sourceFile.Counters }));
			labelInformation.Text = result.Blocks + " blocks (" + result.ExecutedBlocks + " executed), "
				+ result.Statements + " statements (" + result.ExecutedStatements + " executed), "
				+ result.Executions + " executions, highest counter " + result.MaximumCounter;
		}

		private void InitializeComponent()
		{
			this.labelInformation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelInformation
			// 
			this.labelInformation.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelInformation.Name = "labelInformation";
			this.labelInformation.Size = new System.Drawing.Size(150, 18);
			// 
			// InfoTextBox
			// 
			this.Controls.Add(this.labelInformation);
			this.Name = "InfoTextBox";
			this.ResumeLayout(false);
		}
	}
}
