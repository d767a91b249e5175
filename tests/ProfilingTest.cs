using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Controls;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// Profiling, building and running from the window, and what the lists and the source view
	/// show afterwards.
	/// </summary>
	public class ProfilingTest
	{
		private static ListView list(string field)
		{
			return (ListView)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, field), "listView");
		}

		private static AdvancedTextBox textBox()
		{
			return ((CSharpDocumentManager)ProgramTest.Field(ProgramTest.Window, "docManager")).FocusedDocument.TextBox;
		}

		[Fact]
		public void ProfileCurrentFileFillsTheListsAndTheExplorer()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(profileCurrentFileFillsTheListsAndTheExplorer));
		}

		private void profileCurrentFileFillsTheListsAndTheExplorer()
		{
			Solution solution = ProgramTest.OpenDemo();
			ProgramTest.OpenFile(solution, "App.cs");
			Assert.Equal("App.cs", textBox().Source.RelativePath);
			Assert.True(ProgramTest.Item("menuItemParseFile").Enabled);
			ProgramTest.Activate("menuItemParseFile");
			Assert.Equal(6, list("counterListBox1").Items.Count);
			Assert.Equal(2, list("methodListBox").Items.Count);
			Assert.Equal(2, list("classListBox").Items.Count);
			Assert.Contains("App.cs (6 blocks)", ProgramTest.Output + ((TreeView)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, "solutionExplorer"), "treeView")).Nodes[0].Nodes[0].Nodes[1].Text);
		}

		[Fact]
		public void ProfileSolutionBuildRunAndCount()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(profileSolutionBuildRunAndCount));
		}

		private void profileSolutionBuildRunAndCount()
		{
			Solution solution = ProgramTest.OpenDemo();
			ProgramTest.Activate("menuItemParse");
			Assert.Contains("Blocks: 6, executed: 0", ((Label)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, "profilingResults"), "labelResults")).Text);
			ProgramTest.Activate("menuItemBuild");
			Assert.Contains("Demo compiled successfully", ProgramTest.Output);
			Assert.True(File.Exists(solution.ExecutableFileName));

			ProgramTest.Run();
			Assert.Contains("sum 20", ProgramTest.Output);
			Assert.Contains("has exited with code 0", ProgramTest.Output);
			ProfilingResult result = solution.GetLastProfilingResult();
			Assert.Equal(5, result.MaximumCounter);
			Assert.Equal(5, result.ExecutedBlocks);
			ListView blocks = list("counterListBox1");
			blocks.Sort();
			ArrayList counters = new ArrayList();
			foreach (ListViewItem item in blocks.Items)
				counters.Add(item.SubItems[1].Text);
			counters.Sort();
			Assert.Equal(new object[] { "0", "1", "1", "1", "5", "5" }, counters.ToArray());

			ProgramTest.Run();
			Assert.Equal(10, solution.GetLastProfilingResult().MaximumCounter);

			ProgramTest.Activate("menuItemResetCounters");
			Assert.Equal(0, solution.GetLastProfilingResult().MaximumCounter);
		}
	}
}
