/*
 * Checks the views that show profiling counts, using the demo solution after a run. Non-public
 * event handlers are reached by reflection, through raise for the text box's On methods and
 * ProgramTest.Call for handlers taking a sender. The Blocks list is counted, filtered, sorted both
 * ways, has a column hidden and shown, and jumps to source. The source view is checked for colours
 * between ranges, block selection by click, hover tooltips and per-file counter resets, and the
 * document area for vertical, horizontal and tabbed layouts.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Controls;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// The Blocks list and the source view after a run, and the document area's windows.
	/// </summary>
	public class ViewTest
	{
		/// <summary>
		/// Looks up a non-public instance method by name and calls it with one argument; the name
		/// must match exactly one such method.
		/// </summary>
		private static void raise(object control, string method, object args)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
		}

		private static CSharpDocumentManager documents()
		{
			return (CSharpDocumentManager)ProgramTest.Field(ProgramTest.Window, "docManager");
		}

		[Fact]
		public void BlocksListSortsFiltersHidesAndSelects()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(blocksListSortsFiltersHidesAndSelects));
		}

		private void blocksListSortsFiltersHidesAndSelects()
		{
			Solution solution = ProgramTest.OpenDemo();
			ProgramTest.Run();
			ProgramTest.OpenFile("App.cs");
			ProgramTest.Activate("menuItemBlocks");
			object blocks = ProgramTest.Field(ProgramTest.Window, "blockListBox");
			ListView list = (ListView)ProgramTest.Field(blocks, "listView");
			// Six blocks are listed at first, and display mode 0 leaves 5 of them.
			Assert.Equal(6, list.Items.Count);
			((ComboBox)ProgramTest.Field(blocks, "cbDisplayMode")).SelectedIndex = 0;
			Assert.Equal(5, list.Items.Count);

			// One click on column 1 sorts the counts ascending to "0,1,1,1,5,", and a second click
			// reverses the order, putting 5 first and 0 last.
			ProgramTest.Call(blocks, "listView_ColumnClick", list, new ColumnClickEventArgs(1));
			string texts = "";
			foreach (ListViewItem item in list.Items)
				texts += item.SubItems[1].Text + ",";
			Assert.Equal("0,1,1,1,5,", texts);
			Assert.Equal("5", list.Items[4].SubItems[1].Text);
			ProgramTest.Call(blocks, "listView_ColumnClick", list, new ColumnClickEventArgs(1));
			Assert.Equal("5", list.Items[0].SubItems[1].Text);
			Assert.Equal("0", list.Items[4].SubItems[1].Text);

			// Context menu item 2 toggles column 2: the first click sets its width to 0 and
			// records it as hidden in Configuration, the second shows it again.
			list.ContextMenu.MenuItems[2].PerformClick();
			Assert.Equal(0, list.Columns[2].Width);
			Assert.False(Configuration.IsColumnVisible(Tables.Blocks, 2));
			list.ContextMenu.MenuItems[2].PerformClick();
			Assert.True(Configuration.IsColumnVisible(Tables.Blocks, 2));

			// After the descending sort the top row is the count-5 block; activating it selects "s
			// += " in App.cs and sets the status bar to "Ln 5, Col 4".
			list.Items[0].Selected = true;
			ProgramTest.Call(blocks, "listView_ItemActivate", list, EventArgs.Empty);
			AdvancedTextBox text = documents().FocusedDocument.TextBox;
			Assert.Equal(text.Text.IndexOf("s += "), text.SelectionStart);
			Assert.Equal("Ln 5, Col 4", ((StatusBarPanel)ProgramTest.Field(ProgramTest.Window, "statusBarPositionInfo")).Text);
		}

		[Fact]
		public void SourceViewSelectsBlocksAndTellsTheirCounts()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(sourceViewSelectsBlocksAndTellsTheirCounts));
		}

		private void sourceViewSelectsBlocksAndTellsTheirCounts()
		{
			Solution solution = ProgramTest.OpenDemo();
			ProgramTest.Run();
			ProgramTest.OpenFile("App.cs");
			AdvancedTextBox text = documents().FocusedDocument.TextBox;
			Assert.True(documents().SelectBlocks);

			// blocks whose counters lie between two ranges keep the neutral colour
			RangeCollection old = Configuration.ColorRanges;
			// Colours are compared by ARGB because Color equality also compares names, and the old
			// ranges are put back afterwards for later tests.
			RangeCollection gap = new RangeCollection();
			gap.AddRange(new Range(0, 0, new ColoredFont(text.Font, System.Drawing.Color.Red, System.Drawing.Color.White)));
			gap.AddRange(new Range(10, int.MaxValue, new ColoredFont(text.Font, System.Drawing.Color.Green, System.Drawing.Color.White)));
			Configuration.ColorRanges = gap;
			text.UpdateColorRanges();
			foreach (string statement in new string[] { "int s", "s += ", "System.Console" })
			{
				text.Select(text.Text.IndexOf(statement), 1);
				Assert.Equal(System.Drawing.Color.Black.ToArgb(), text.SelectionColor.ToArgb());
			}
			Configuration.ColorRanges = old;

			// A left click with the caret inside Lib.Twice is expected to select the enclosing
			// block, which starts at "s += ".
			text.Select(text.Text.IndexOf("Lib.Twice"), 0);
			raise(text, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			Assert.Equal(text.Text.IndexOf("s += "), text.SelectionStart);

			// Moving 2 pixels inside the first character of Lib.Twice gives a tooltip naming that
			// block's count and statement count.
			System.Drawing.Point point = text.GetPositionFromCharIndex(text.Text.IndexOf("Lib.Twice"));
			raise(text, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, point.X + 2, point.Y + 2, 0));
			ToolTip tooltip = (ToolTip)ProgramTest.Field(text, "tooltip");
			Assert.Equal("executed 5 times\n1 statement included", tooltip.GetToolTip(text));
			// shown as in an active window, which without a window manager it never is
			tooltip.ShowAlways = true;
			raise(text, "OnMouseEnter", EventArgs.Empty);
			// Pumps messages for about 300 ms so the tooltip's timers can fire before the mouse
			// leaves.
			for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; System.Threading.Thread.Sleep(10))
				Application.DoEvents();
			raise(text, "OnMouseLeave", EventArgs.Empty);

			// Toggled twice so block selection is back on when the test ends.
			ProgramTest.Activate("menuItemBlockSelection");
			Assert.False(documents().SelectBlocks);
			ProgramTest.Activate("menuItemBlockSelection");

			// Resetting the file's counters zeroes App.cs, while the stored last profiling result
			// still reports a maximum of 5.
			ProgramTest.Activate("menuItemResetCountersOfFile");
			CounterCollection app = solution.FindFile(solution.RootPath + "/App.cs").Counters;
			Assert.Equal(0, new ProfilingResult(new System.Collections.ArrayList(new object[] { app })).MaximumCounter);
			Assert.Equal(5, solution.GetLastProfilingResult().MaximumCounter);
		}

		[Fact]
		public void WindowsArrangeAndClose()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(windowsArrangeAndClose));
		}

		private void windowsArrangeAndClose()
		{
			ProgramTest.OpenDemo();
			ProgramTest.OpenFile("App.cs");
			// The vertical layout is chosen before Lib.cs opens, and the second window still lands
			// beside the first. After all windows close, parsing is disabled and a reopened file
			// sits in a TabPage.
			ProgramTest.Activate("menuItemArrangeVertical");
			ProgramTest.OpenFile("Lib.cs");
			Assert.Equal(2, documents().Documents.Count);
			Control app = ((DocumentManager.Document)documents().Documents[0]).Control;
			Control lib = ((DocumentManager.Document)documents().Documents[1]).Control;
			Assert.Equal(app.Top, lib.Top);
			Assert.True(lib.Left >= app.Right);
			ProgramTest.Activate("menuItemArrangeHorizontal");
			Assert.True(lib.Top >= app.Bottom);
			ProgramTest.Activate("menuItemCloseAllDocs");
			Assert.Equal(0, documents().Documents.Count);
			Assert.False(ProgramTest.Item("menuItemParseFile").Enabled);
			ProgramTest.OpenFile("App.cs");
			Assert.True(documents().FocusedDocument.Control.Parent is TabPage);
		}
	}
}
