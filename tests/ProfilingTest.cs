/*
 * Drives the main window through ProgramTest to cover the profiling jobs. They are parsing the
 * open file, parsing, building and running the whole demo solution, answering the reset and
 * start-parameter dialogs, stopping a running program, and reopening a solution with the counters
 * of its last run. Each Fact runs its private method on the window's thread through OnWindow.
 * Dialog answerers are registered before the menu item that opens the dialog, because the dialog
 * blocks until answered.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Controls;
using at.quaralio.cyveto.ProfIt.Dialogs;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// Profiling, building and running from the window, and what the lists and the source view
	/// show afterwards.
	/// </summary>
	public class ProfilingTest
	{
		/// <summary>
		/// Reads the private "listView" of the named window field.
		/// </summary>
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
			ProgramTest.OpenFile("App.cs");
			Assert.Equal("App.cs", textBox().Source.RelativePath);
			Assert.True(ProgramTest.Item("menuItemParseFile").Enabled);
			ProgramTest.Activate("menuItemParseFile");
			Assert.Equal(5, list("blockListBox").Items.Count);
			Assert.Equal(1, list("methodListBox").Items.Count);
			Assert.Equal(1, list("classListBox").Items.Count);
			// The node text carries the block count after the file name, which is why NodeOf
			// matches a prefix.
			Assert.Equal("App.cs (5 blocks)", ProgramTest.NodeOf("App.cs").Text);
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
			// Six blocks in all: the five of App.cs and one in Lib.cs.
			Assert.Contains("Blocks: 6, executed: 0", ((Label)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, "profilingResults"), "labelResults")).Text);
			ProgramTest.Activate("menuItemBuild");
			Assert.Contains("Demo compiled successfully", ProgramTest.Output);
			Assert.True(File.Exists(solution.ExecutableFileName));

			ProgramTest.Run();
			// Twice doubles 0..4, so s = 2 * 10 = 20.
			Assert.Contains("sum 20", ProgramTest.Output);
			Assert.Contains("has exited with code 0", ProgramTest.Output);
			ProfilingResult result = solution.GetLastProfilingResult();
			Assert.Equal(5, result.MaximumCounter);
			// Five of six blocks ran; "s = 0" after "if (s > 100)" never does, since s is 20.
			Assert.Equal(5, result.ExecutedBlocks);
			((ComboBox)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, "blockListBox"), "cbDisplayMode")).SelectedIndex = 1;
			ListView blocks = list("blockListBox");
			blocks.Sort();
			ArrayList counters = new ArrayList();
			foreach (ListViewItem item in blocks.Items)
				counters.Add(item.SubItems[1].Text);
			// The counters are compared as strings; sorting them works here because each is a
			// single digit.
			counters.Sort();
			// The loop body and Twice run five times, the remaining blocks except "s = 0" once.
			Assert.Equal(new object[] { "0", "1", "1", "1", "5", "5" }, counters.ToArray());

			// AskMe makes the run show ResetCountersDialog, answered with "keep", and the
			// parameters dialog gets "x y".
			Configuration.ResetCountersStrategy = ResetCounters.AskMe;
			solution.StartProject.AskForStartParameters = true;
			new ProgramTest.Answerer(typeof(ResetCountersDialog), new ProgramTest.Answer(keepCounters));
			new ProgramTest.Answerer(typeof(StartParametersDialog), new ProgramTest.Answer(startWithParameters));
			ProgramTest.RunAsIs();
			// Kept counters add up: 5 + 5 = 10.
			Assert.Equal(10, solution.GetLastProfilingResult().MaximumCounter);
			Assert.Equal("x y", solution.StartParameters);
			// Choosing "keep" stores Never alongside the AskMe flag.
			Assert.Equal(ResetCounters.Never | ResetCounters.AskMe, Configuration.ResetCountersStrategy);

			ProgramTest.Activate("menuItemResetCounters");
			Assert.Equal(0, solution.GetLastProfilingResult().MaximumCounter);
		}

		private static void keepCounters(Form dialog)
		{
			ProgramTest.Set(dialog, "rbKeep", true);
			dialog.DialogResult = DialogResult.OK;
		}

		private static void startWithParameters(Form dialog)
		{
			ProgramTest.Set(dialog, "textBoxParameters", "x y");
			dialog.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Prints and then sleeps a minute, so the program is still running when Stop is used.
		/// </summary>
		private const string sleeper = "class App {\n static void Main() {\n  System.Console.WriteLine(\"waiting\");\n  System.Threading.Thread.Sleep(60000);\n }\n}\n";

		[Fact]
		public void StopEndsTheRunningProgram()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(stopEndsTheRunningProgram));
		}

		private void stopEndsTheRunningProgram()
		{
			ProgramTest.OpenDemo(sleeper);
			Configuration.ResetCountersStrategy = ResetCounters.Never;
			ProgramTest.Activate("menuItemRun");
			Assert.True(ProgramTest.Item("menuItemStop").Enabled);
			Assert.False(ProgramTest.Item("menuItemRun").Enabled);
			// One 30-second deadline covers both waits; DoEvents lets output and exit events reach
			// the window meanwhile.
			DateTime end = DateTime.Now.AddSeconds(30);
			while (ProgramTest.Output.IndexOf("waiting") < 0 && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			ProgramTest.Activate("menuItemStop");
			while (ProgramTest.Output.IndexOf("has exited") < 0 && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Assert.Contains("has exited", ProgramTest.Output);
			Assert.True(ProgramTest.Item("menuItemRun").Enabled);
		}

		[Fact]
		public void OpenImportsTheCountersOfTheLastRun()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(openImportsTheCountersOfTheLastRun));
		}

		private void openImportsTheCountersOfTheLastRun()
		{
			Solution solution = ProgramTest.OpenDemo();
			ProgramTest.Run();
			string path = solution.RootPath + "/Demo.csps";
			// Marked unchanged so that closing asks nothing; the answerer then accepts the import
			// of the last run's counters.
			ProgramTest.Unchanged();
			SolutionManager.CloseCurrentSolution();
			Configuration.ImportCountersStrategy = ImportCounters.AskMe;
			new ProgramTest.Answerer(typeof(ImportCountersDialog), new ProgramTest.Answer(ProgramTest.CloseWithOK));
			SolutionManager.OpenSolution(path);
			Assert.Equal(5, SolutionController.CurrentSolution.GetLastProfilingResult().MaximumCounter);
			Assert.Equal(ImportCounters.AskMe, Configuration.ImportCountersStrategy);
		}
	}
}
