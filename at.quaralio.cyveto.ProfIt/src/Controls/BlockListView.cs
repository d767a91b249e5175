/*
 * Lists each file's visible blocks with their counter, statements, executions and file name. The
 * first column has an empty header and blank cells and is set to width 0, so Counter is the first
 * column seen.
 */
using System.Collections;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public class BlockListView : AbstractListView
	{
		public BlockListView()
		{
		}

		protected override AbstractListView.AbstractListViewItem createListViewItem(IBlock block, string fileName)
		{
			return new MyListViewItem(block, fileName); 
		}

		protected override ArrayList getColumnHeaders()
		{
			ArrayList list = new ArrayList();
			// Header order must match the sub-items added in CreateSubItems and the indices in
			// getColumnType.
			list.Add("");
			list.Add("Counter");
			list.Add("Statements");
			list.Add("Executions");
			list.Add("File");
			return list;
		}

		protected class MyListViewItem : AbstractListView.AbstractListViewItem
		{
			public MyListViewItem(IBlock block, string fileName)
				: base(block, fileName)
			{
			}
			
			protected override void CreateSubItems()
			{
				// Replaces the counter text set by the base item, so the hidden first column stays
				// blank.
				this.Text = "";
				SubItems.Add(FormatString.GetString(Block.Counter));
				SubItems.Add(FormatString.GetString(Block.Statements));
				SubItems.Add(FormatString.GetString(Block.Executions));
				SubItems.Add(FileUtility.ToShortFileName(FileName));
			}
		}

		protected override void alignColumns()
		{
			 // Runs after the columns are built, so column 0 starts hidden whatever its stored
			 // visibility.
			 listView.Columns[0].Width = 0;
			 listView.Columns[1].TextAlign = HorizontalAlignment.Center;
			 listView.Columns[2].TextAlign = HorizontalAlignment.Center;
			 listView.Columns[3].TextAlign = HorizontalAlignment.Center;
		}

		protected override Tables getTableType()
		{
			return Tables.Blocks;
		}
		
		protected override ArrayList getCountersToDisplay(CounterCollection cc)
		{
			return cc.VisibleBlocks;
		}

		/// <summary>
		/// Every column sorts as an integer except column 4, the file name.
		/// </summary>
		protected override ColumnType getColumnType(int column)
		{
			switch(column)
			{
				case 0:
					return ColumnType.Int;
				case 1:
					return ColumnType.Int;
				case 2:
					return ColumnType.Int;
				case 3:
					return ColumnType.Int;
				case 4:
					return ColumnType.String;
			}
			return ColumnType.Int;
		}
	}
}
