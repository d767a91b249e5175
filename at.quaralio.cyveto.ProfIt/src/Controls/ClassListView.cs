/*
 * Lists each file's class counters with class name, counter, statements, executions, coverage and
 * short file name, on top of the shared list view. The rows come from the file's ClassCounters.
 * Each row casts its block to ClassCounter to read the name and coverage.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public class ClassListView : AbstractListView
	{
		public ClassListView() : base()
		{
		}
        
		protected override AbstractListView.AbstractListViewItem createListViewItem(IBlock block, string fileName)
		{
			return new MyListViewItem(block, fileName);
		}

		protected class MyListViewItem : AbstractListView.AbstractListViewItem
		{
			public MyListViewItem(IBlock block, string fileName) : base(block, fileName)
			{
			}
			
			protected override void CreateSubItems()
			{
				// The class name replaces the counter text the base item put in the first column.
				this.Text = ((ClassCounter) Block).Name;
				SubItems.Add(FormatString.GetString(Block.Counter));
				SubItems.Add(FormatString.GetString(Block.Statements));
				SubItems.Add(FormatString.GetString(Block.Executions));
				// Coverage is formatted like the other numbers; its column sorts as Percentage, so
				// the sorter compares the parsed doubles.
				SubItems.Add(FormatString.GetString(((ClassCounter) Block).Coverage));
				SubItems.Add(FileUtility.ToShortFileName(FileName));
			}
		}

		protected override void alignColumns()
		{
			// Column 0 (class name) and column 5 (file) keep the default alignment.
			listView.Columns[1].TextAlign = HorizontalAlignment.Center;
		    listView.Columns[2].TextAlign = HorizontalAlignment.Center;
		    listView.Columns[3].TextAlign = HorizontalAlignment.Center;
		    listView.Columns[4].TextAlign = HorizontalAlignment.Center;
		}

		protected override ArrayList getColumnHeaders()
		{
			// Header order must match the sub-items in CreateSubItems and the indices in
			// getColumnType.
			ArrayList list = new ArrayList();
			list.Add("Class");
			list.Add("Counter");
			list.Add("Statements");
			list.Add("Executions");      
			list.Add("Coverage");
			list.Add("File");
			return list;
		}

		protected override Tables getTableType()
		{
			return Tables.Classes;
		}
		
		protected override ArrayList getCountersToDisplay(CounterCollection file)
		{
			return file.ClassCounters;
		}

		protected override ColumnType getColumnType(int column)
		{
			// The name and file sort as strings, the three counts as integers and coverage as a
			// percentage.
			switch (column)
			{
				case 0:
					return ColumnType.String;
				case 1:
					return ColumnType.Int;
				case 2:
					return ColumnType.Int;
				case 3:
					return ColumnType.Int;
				case 4:
					return ColumnType.Percentage;
				case 5:
					return ColumnType.String;
			}
			// Any index outside the six columns sorts as a string.
			return ColumnType.String;
		}
	}
}
