/*
 * Writes the totals of a ProfilingResult into one label that fills the control.
 */
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// The figures of a profiling result.
	/// </summary>
	public class ProfilingResults : UserControl
	{
		private Label labelResults;

		public ProfilingResults()
		{
			InitializeComponent();
		}

		public void SetProfilingResults(ProfilingResult result)
		{
			// Coverage is executed statements over all statements in percent, so 45 of 60 gives
			// "75.0 %"; with no statements it shows 0.0 instead of dividing by zero.
			labelResults.Text =
				"Files: " + result.Files + "\n"
				+ "Blocks: " + result.Blocks + ", executed: " + result.ExecutedBlocks + "\n"
				+ "Statements: " + result.Statements + ", executed: " + result.ExecutedStatements + "\n"
				+ "Coverage: " + FormatString.GetString(result.Statements == 0 ? 0.0 : 100.0 * result.ExecutedStatements / result.Statements) + "\n"
				+ "Statements run: " + result.Executions + "\n"
				+ "Highest block counter: " + result.MaximumCounter;
		}

		private void InitializeComponent()
		{
			this.labelResults = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelResults
			// 
			this.labelResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelResults.Name = "labelResults";
			// 
			// ProfilingResults
			// 
			this.Controls.Add(this.labelResults);
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Name = "ProfilingResults";
			this.ResumeLayout(false);
		}
	}
}
