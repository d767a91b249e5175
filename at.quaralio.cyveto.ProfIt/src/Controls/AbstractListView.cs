/*
 * Base user control that lists profiling counters in a sortable details list, with a combo box
 * above it choosing between the current file and all files. Subclasses supply the headers, the
 * rows, which counters of a file to show, each column's sort type and the table key for column
 * visibility. The constructor builds the columns, attaches the sorter and a context menu with one
 * checked entry per column, then listens to SolutionController.Changed. Any non-selection change
 * reloads the latest profiling result and rebuilds the rows. Activating a row raises BlockChanged
 * with that block's start position and file name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using at.quaralio.cyveto.ProfIt.Components;
using Action = at.quaralio.cyveto.ProfIt.Components.Action;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public abstract class AbstractListView : UserControl
	{
		protected ListView listView;
		private System.ComponentModel.Container components = null;
		private ComboBox cbDisplayMode;
		protected string currentFileName;
		/// <summary>
		/// Keeps column, type and direction between header clicks, so clicking the same column
		/// again can reverse the order.
		/// </summary>
		private ColumnSorter sorter = new ColumnSorter();
		/// <summary>
		/// Starts as an empty result so updateCounters has something to read before the first
		/// Changed event arrives.
		/// </summary>
		protected ProfilingResult profilingResult = new ProfilingResult();
		protected CounterDisplayMode displayMode = CounterDisplayMode.ALL;

		public AbstractListView()
		{
			InitializeComponent();
			listView.Columns.AddRange(createColumnHeaders());
			listView.ListViewItemSorter = sorter;
			listView.ContextMenu = getContextMenu();
			alignColumns();
			
			// Index 1 is "for all files"; setting it raises SelectedIndexChanged, which sets ALL
			// mode and fills the list, so this must follow the column setup.
			cbDisplayMode.SelectedIndex = 1;

			// The handler is a static event, so Dispose removes it again; otherwise the event
			// would keep this control reachable.
			SolutionController.Changed += new SolutionController.ChangedHandler(SolutionManager_Changed);
		}

		private void SolutionManager_Changed(Action action, object eventObj)
		{
			// Selection-only actions are skipped, so the list isn't rebuilt for them; every other
			// action reloads the last result.
			if (
				action == Action.SelectionFile ||
				action == Action.SelectionStart ||
				action == Action.SelectionStop
				)
				return;

			if (SolutionController.CurrentSolution != null)
				profilingResult = SolutionController.CurrentSolution.GetLastProfilingResult();
			else
				profilingResult = new ProfilingResult();

			updateCounters();
		}

		/// <summary>
		/// sets the file to display
		/// </summary>
		/// <param name="fileName">file name of file</param>
		public void SetFileToDisplay(string fileName)
		{
			// Only FILE mode depends on the current file; in ALL mode every file is already
			// listed, so a new file name needs no rebuild.
			if (currentFileName != fileName)
			{
				currentFileName = fileName;
				if (displayMode != CounterDisplayMode.ALL)
				{
					updateCounters();
				}
			}
		}

		public void BeginUpdate()
		{
			this.listView.BeginUpdate();
		}

		public void EndUpdate()
		{
			// Gives the list focus before the deferred repaint is released.
			this.listView.Select();
			this.listView.EndUpdate();
		}

		private void updateCounters()
		{
			listView.BeginUpdate();

			listView.Items.Clear();
			// The sorter is detached while rows are added, so the list isn't re-sorted as each
			// item goes in, and is restored afterwards.
			IComparer ic = listView.ListViewItemSorter;
			listView.ListViewItemSorter = null;

			if (profilingResult != null)
			{
				foreach (CounterCollection counters in profilingResult.GetCounters())
				{
					// In FILE mode only the collection whose FileName equals currentFileName is
					// shown.
					if ((displayMode == CounterDisplayMode.ALL) || (currentFileName == counters.FileName))
					{
						foreach (IBlock block in getCountersToDisplay(counters))
						{
							listView.Items.Add(createListViewItem(block, counters.FileName));
						}
					}
				}
			}

			listView.ListViewItemSorter = ic;

			listView.EndUpdate();
		}

		/// <summary>
		/// Index i is both the column index and the key for Configuration. Hidden columns get width
		/// 0 instead of being left out, so the indices still match the sub-items, menu entries and
		/// sorter.
		/// </summary>
		protected ColumnHeader[] createColumnHeaders()
		{
			ArrayList list = getColumnHeaders();
			ColumnHeader[] displayHeader = new ColumnHeader[list.Count];
			ColumnHeader ch;
			int i = 0;
			foreach (string str in list)
			{
				ch = new ColumnHeader();
				ch.Text = str;
				if (Configuration.IsColumnVisible(getTableType(), i))
					ch.Width = 70;
				else
					ch.Width = 0;
				displayHeader[i++] = ch;
			}
			return displayHeader;
		}

		abstract protected ArrayList getColumnHeaders();

		/// <summary>
		/// Menu entries are added in header order, so an entry's Index equals its column index,
		/// which item_Click relies on.
		/// </summary>
		protected ContextMenu getContextMenu()
		{
			ContextMenu contextMenu = new ContextMenu();
			int i = 0;
			foreach (string str in getColumnHeaders())
			{
				MenuItem mi = new MenuItem();
				mi.Checked = Configuration.IsColumnVisible(getTableType(), i);
				mi.Text = str;
				mi.Click += new System.EventHandler(this.item_Click);
				contextMenu.MenuItems.Add(mi);
				i++;
			}
			return contextMenu;
		}

		abstract protected void alignColumns();

		private void listView_ItemActivate(object sender, System.EventArgs e)
		{
			ListView lw = (ListView)sender;
			// With MultiSelect off and OneClick activation, SelectedItems[0] is the clicked row.
			// The cast holds because rows come only from createListViewItem.
			AbstractListViewItem item = (AbstractListViewItem) lw.SelectedItems[0];
			// Repainting is deferred while handlers react to the block, and EndUpdate then returns
			// focus to the list.
			this.BeginUpdate();
			blockChanged(this, new BlockChangedArgs(item.Block.Start, item.FileName));
			this.EndUpdate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A fresh delegate removes the earlier one because delegates compare equal by
				// target and method.
				SolutionController.Changed -= new SolutionController.ChangedHandler(SolutionManager_Changed);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.cbDisplayMode = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.AllowColumnReorder = true;
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.Location = new System.Drawing.Point(0, 21);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(150, 129);
			this.listView.TabIndex = 1;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
			// 
			// cbDisplayMode
			// 
			this.cbDisplayMode.Dock = System.Windows.Forms.DockStyle.Top;
			this.cbDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDisplayMode.Items.AddRange(new object[] {
																												 "for current file",
																												 "for all files"});
			this.cbDisplayMode.Location = new System.Drawing.Point(0, 0);
			this.cbDisplayMode.Name = "cbDisplayMode";
			this.cbDisplayMode.Size = new System.Drawing.Size(150, 21);
			this.cbDisplayMode.TabIndex = 2;
			this.cbDisplayMode.SelectedIndexChanged += new System.EventHandler(this.cbDisplayMode_SelectedIndexChanged);
			// 
			// AbstractListBox
			// 
			this.Controls.Add(this.listView);
			this.Controls.Add(this.cbDisplayMode);
			this.Name = "AbstractListBox";
			this.ResumeLayout(false);

		}
		#endregion
	
		abstract protected AbstractListViewItem createListViewItem(IBlock block, string fileName);

		abstract protected ArrayList getCountersToDisplay(CounterCollection fileCounters);

		abstract protected ColumnType getColumnType(int column);
		abstract protected Tables getTableType();

#region delegate and event ============================
		private BlockChangedHandler blockChanged;

		public event BlockChangedHandler BlockChanged
		{
			// Both accessors lock on this instance, so concurrent adds and removes don't lose
			// handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				blockChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				blockChanged -= value;
			}
		}
#endregion

		private void cbDisplayMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 1 ("for all files") gives ALL; index 0 ("for current file") gives FILE.
			if (cbDisplayMode.SelectedIndex == 1)
				displayMode = CounterDisplayMode.ALL;
			else
				displayMode = CounterDisplayMode.FILE;

			updateCounters();
		}

		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListView lw = (ListView)sender;
			sorter.SetCurrentColumn(e.Column, getColumnType(e.Column));
			lw.Sort();
		}

		private class ListViewIntItemComparer : IComparer
		{
			static int sortOrder = 1;
			public ListViewIntItemComparer()
			{
				sortOrder = -sortOrder;
			}
			public int Compare(object x, object y)
			{
				return sortOrder * (Convert.ToInt32(((ListViewItem)x).Text) -
					Convert.ToInt32(((ListViewItem)y).Text));
			}
		}

		/// <summary>
		/// Compares two rows by the sub-item text of the current column: parsed ints by difference,
		/// percentages by parsed double (1 if x is greater, otherwise -1), anything else by
		/// string.Compare. sortOrder (1 or -1) flips the result.
		/// </summary>
		public class ColumnSorter : IComparer
		{
			private int currentColumn = 0;
			private ColumnType currentType = ColumnType.String;
			private int sortOrder = 1;

			public int Compare(object x, object y)
			{
				ListViewItem itemX = (ListViewItem)x;
				ListViewItem itemY = (ListViewItem)y;

				if (currentType == ColumnType.Int)
					return sortOrder * (FormatString.GetInt(itemX.SubItems[currentColumn].Text) - FormatString.GetInt(itemY.SubItems[currentColumn].Text));
				else if (currentType == ColumnType.Percentage)
					return
						sortOrder * (FormatString.GetDouble(itemX.SubItems[currentColumn].Text) > FormatString.GetDouble(itemY.SubItems[currentColumn].Text) ? 
						1 : 
						-1);
				else
					return sortOrder * (string.Compare(itemX.SubItems[currentColumn].Text, itemY.SubItems[currentColumn].Text));
			}

			public void SetCurrentColumn(int val, ColumnType type)
			{
				// Clicking the same column reverses the direction, while a new column keeps the
				// current one. For example, column 2 sorts ascending, column 2 again descending,
				// then column 3 still descending.
				if (currentColumn == val)
				{
					sortOrder = -sortOrder;
				}
				else
				{
					currentColumn = val;
				}
				currentType = type;
			}
		}

		protected abstract class AbstractListViewItem : ListViewItem
		{
			private IBlock block;
			private string fileName;
			
			public AbstractListViewItem(IBlock block, string fileName)
			{
				this.block = block;
				this.fileName = fileName;
				// The counter is set as the text first, and CreateSubItems may overwrite it before
				// appending the remaining columns.
				this.Text = block.Counter.ToString();
				this.CreateSubItems();
			}
	
			public IBlock Block
			{
				get { return block; }
			}

			public string FileName
			{
				get { return fileName; }
			}

			protected abstract void CreateSubItems();
		}

		private void item_Click(object sender, System.EventArgs e)
		{
			MenuItem mi = (MenuItem) sender;
			mi.Checked = !mi.Checked;
			// Stores the toggled state, then shows the column at width 70 or hides it at 0, the
			// same widths createColumnHeaders uses.
			Configuration.SetColumnVisible(getTableType(), mi.Index, mi.Checked);
			if (mi.Checked)
				listView.Columns[mi.Index].Width = 70;
			else
				listView.Columns[mi.Index].Width = 0;
		}
	}
}
