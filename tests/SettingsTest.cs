/*
 * Covers the frequency ranges, the global settings dialog, the project properties, the
 * recent-solutions list and the reading of stored solutions. Most steps drive dialogs through
 * ProgramTest answerers and call their private handlers. Configuration.Load after a change shows
 * the value was written out, not only kept in memory. Several tests change shared Configuration
 * values and set them back afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Dialogs;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// Frequency ranges, the global settings and the project properties, and the rules they
	/// rest on.
	/// </summary>
	public class SettingsTest
	{
		[Fact]
		public void FrequencyRangesSwitchIsKeptAcrossARestart()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(frequencyRangesSwitchIsKeptAcrossARestart));
		}

		private void frequencyRangesSwitchIsKeptAcrossARestart()
		{
			// The switch is toggled twice so that the setting ends as it started.
			bool active = Configuration.ColorRangesActive;
			ProgramTest.Activate("menuButtonActivateRangedColors");
			Configuration.Load();
			Assert.Equal(!active, Configuration.ColorRangesActive);
			Assert.Equal(!active, ProgramTest.Item("menuButtonActivateRangedColors").Checked);
			ProgramTest.Activate("menuButtonActivateRangedColors");
			Assert.Equal(active, Configuration.ColorRangesActive);
		}

		/// <summary>
		/// Static because an Answer receives only the dialog; both are set before each answerer is
		/// registered.
		/// </summary>
		private static int from;
		private static int to;

		private static void answerRange(Form dialog)
		{
			((NumericUpDown)ProgramTest.Field(dialog, "numericFrom")).Value = from;
			((NumericUpDown)ProgramTest.Field(dialog, "numericTo")).Value = to;
			((Button)ProgramTest.Field(dialog, "buttonOK")).PerformClick();
		}

		/// <summary>
		/// Removes range 2, adds 10 - 99 and edits range 1 to 1 - 5, giving the "0 - 0|1 - 5|10 -
		/// 99" checked later. Each answerer is registered before the handler that shows its modal
		/// dialog.
		/// </summary>
		private static void answerSettings(Form dialog)
		{
			ListBox ranges = (ListBox)ProgramTest.Field(dialog, "lbRangedColors");
			ranges.SelectedIndex = 2;
			ProgramTest.Call(dialog, "buttonRemoveRangedColor_Click");
			from = 10;
			to = 99;
			new ProgramTest.Answerer(typeof(EditFrequencyRangesDialog), new ProgramTest.Answer(answerRange));
			ProgramTest.Call(dialog, "buttonAddRangedColor_Click");
			ranges.SelectedIndex = 1;
			from = 1;
			to = 5;
			new ProgramTest.Answerer(typeof(EditFrequencyRangesDialog), new ProgramTest.Answer(answerRange));
			ProgramTest.Call(dialog, "buttonEditRangedColor_Click");
			ProgramTest.Set(dialog, "rbImportAlways", true);
			// The OK handler is called directly; setting DialogResult then closes the modal
			// dialog.
			ProgramTest.Call(dialog, "buttonOK_Click");
			dialog.DialogResult = DialogResult.OK;
		}

		[Fact]
		public void GlobalSettingsAddEditAndRemoveRangesAndAreKept()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(globalSettingsAddEditAndRemoveRangesAndAreKept));
		}

		private void globalSettingsAddEditAndRemoveRangesAndAreKept()
		{
			RangeCollection old = Configuration.ColorRanges;
			new ProgramTest.Answerer(typeof(ProfilerSettingsDialog), new ProgramTest.Answer(answerSettings));
			ProgramTest.Activate("menuButtonProfilerSettings");
			Configuration.Load();
			Assert.Equal(ImportCounters.All, Configuration.ImportCountersStrategy);
			Assert.Equal("0 - 0|1 - 5|10 - 99", Configuration.ColorRanges[0] + "|" + Configuration.ColorRanges[1] + "|" + Configuration.ColorRanges[2]);
			Configuration.ColorRanges = old;
		}

		private static void answerProperties(Form dialog)
		{
			ProgramTest.Set(dialog, "textBoxParameters", "-v");
			ProgramTest.Set(dialog, "checkBoxAskForParameters", false);
			ProgramTest.Set(dialog, "rbResetAlways", true);
			dialog.DialogResult = DialogResult.OK;
		}

		[Fact]
		public void ProjectPropertiesSetStartParametersAndResetStrategy()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(projectPropertiesSetStartParametersAndResetStrategy));
		}

		private void projectPropertiesSetStartParametersAndResetStrategy()
		{
			Solution solution = ProgramTest.OpenDemo();
			solution.StartProject.AskForStartParameters = true;
			new ProgramTest.Answerer(typeof(ProjectPropertiesDialog), new ProgramTest.Answer(answerProperties));
			ProgramTest.Activate("menuItemProjectProperties");
			Assert.Equal("-v", solution.StartParameters);
			Assert.False(solution.AskForStartParameters);
			Assert.Equal(ResetCounters.Always, Configuration.ResetCountersStrategy);
			Assert.True(solution.Changed);
		}

		private static ColoredFont font = new ColoredFont(new System.Drawing.Font("Courier New", 10), System.Drawing.Color.Black, System.Drawing.Color.White);

		/// <summary>
		/// Against 10 - 20 and 0 - 0: 5 - 10 and 20 - 30 touch 10 - 20, 0 - 3 covers 0, and 8 - 7
		/// runs backwards. The dialog stays open after each refusal, so a new answerer waits on it.
		/// </summary>
		private static void answerWrongRanges(Form dialog)
		{
			Button ok = (Button)ProgramTest.Field(dialog, "buttonOK");
			foreach (int[] range in new int[][] { new int[] { 5, 10 }, new int[] { 20, 30 }, new int[] { 0, 3 }, new int[] { 8, 7 } })
			{
				((EditFrequencyRangesDialog)dialog).Range = new Range(range[0], range[1], font);
				ok.PerformClick();
				Assert.NotEqual("", ((Label)ProgramTest.Field(dialog, "labelError")).Text);
			}
			new ProgramTest.Answerer(typeof(EditFrequencyRangesDialog), new ProgramTest.Answer(answerFreeRange));
		}

		/// <summary>
		/// 1 - 9 lies between 0 - 0 and 10 - 20, so it is accepted.
		/// </summary>
		private static void answerFreeRange(Form dialog)
		{
			((EditFrequencyRangesDialog)dialog).Range = new Range(1, 9, font);
			((Button)ProgramTest.Field(dialog, "buttonOK")).PerformClick();
			Assert.Equal("", ((Label)ProgramTest.Field(dialog, "labelError")).Text);
		}

		[Fact]
		public void FrequencyRangeDialogRefusesEmptyAndOverlappingRanges()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(frequencyRangeDialogRefusesEmptyAndOverlappingRanges));
		}

		private void frequencyRangeDialogRefusesEmptyAndOverlappingRanges()
		{
			RangeCollection others = new RangeCollection();
			others.AddRange(new Range(10, 20, font));
			others.AddRange(new Range(0, 0, font));
			EditFrequencyRangesDialog dialog = new EditFrequencyRangesDialog(others);
			new ProgramTest.Answerer(typeof(EditFrequencyRangesDialog), new ProgramTest.Answer(answerWrongRanges));
			// ShowDialog blocks; the answerer runs inside its message loop.
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			Assert.Equal("1 - 9", dialog.Range.ToString());
		}

		[Fact]
		public void RangesStayOrderedAndFindTheirCounters()
		{
			ColoredFont font = new ColoredFont(new System.Drawing.Font("Courier New", 10), System.Drawing.Color.Black, System.Drawing.Color.White);
			RangeCollection ranges = new RangeCollection();
			// Added out of order, the ranges come back ordered by From. An index past the end
			// gives null, and 101 lies in no range.
			ranges.AddRange(new Range(10, 40, font));
			ranges.AddRange(new Range(0, 9, font));
			ranges.AddRange(new Range(41, 100, font));
			Assert.Equal(0, ranges[0].From);
			Assert.Equal(41, ranges[2].From);
			Assert.Null(ranges[3]);
			Assert.Same(ranges[2], ranges.GetRange(50));
			Assert.Null(ranges.GetRange(101));
		}

		[Fact]
		public void RecentSolutionsPutTheLastFirstAndKeepFour()
		{
			// A path added again moves to the front, and only four are kept: after a..e the list
			// is e, d, c, b, and b again gives b, e, d, c.
			foreach (string path in new string[] { "a", "b", "c", "d", "e", "b" })
				Configuration.AddSolution(path);
			Assert.Equal(new object[] { "b", "e", "d", "c" }, Configuration.LastSolutions.ToArray());
			// The first 5 characters "C:\Do", then "...", then the end of the path fill 21
			// characters after "&2: ".
			Assert.Equal("&2: C:\\Do...ects\\Sol.csps", FileUtility.ConvertPathToMenuItem("C:\\Dokumente\\Visual Studio Projects\\Sol.csps", 2, 21, 5));
		}

		[Fact]
		public void StoredSolutionIsReadRelativeToItsNewFolder()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(storedSolutionIsReadRelativeToItsNewFolder));
		}

		private void storedSolutionIsReadRelativeToItsNewFolder()
		{
			Solution solution = ProgramTest.OpenDemo();
			string moved = ProgramTest.NewFolder();
			File.Copy(solution.RootPath + "/Demo.csps", moved + "/Demo.csps");
			// RootPath follows the folder the file was read from, and a missing file gives null.
			Solution read = SolutionManager.ReadSolution(moved + "/Demo.csps");
			Assert.Equal(moved, read.RootPath);
			Assert.NotNull(read.FindFile(moved + "/App.cs"));
			Assert.False(read.StartProject.AskForStartParameters);
			Assert.Null(SolutionManager.ReadSolution(moved + "/Missing.csps"));

			// a file that names a type outside the solution model is not read
			read.Projects.Add(new System.Collections.Specialized.StringCollection());
			using (FileStream stream = File.Create(moved + "/Other.csps"))
				new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(stream, read);
			Assert.Null(SolutionManager.ReadSolution(moved + "/Other.csps"));
		}
	}
}
