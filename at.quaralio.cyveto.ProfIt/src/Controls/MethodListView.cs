/*
 * Turns ClassListView into the method list: each file's MethodCounters become rows built by
 * MethodListViewItem, the first header reads Method, and the list reports Tables.Methods as its
 * table.
 */
using System.Collections;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// Rows for methods, with the columns of the class list: Method, Counter, Statements,
	/// Executions, Coverage, File.
	/// </summary>
	public class MethodListView : ClassListView
	{
		protected override AbstractListView.AbstractListViewItem createListViewItem(IBlock block, string fileName)
		{
			return new MethodListViewItem(block, fileName);
		}

		protected class MethodListViewItem : AbstractListView.AbstractListViewItem
		{
			public MethodListViewItem(IBlock block, string fileName) : base(block, fileName)
			{
			}

			protected override void CreateSubItems()
			{
				// Block is cast to MethodCounter, which holds because the rows come only from
				// MethodCounters; the sub-items follow the header order, and Coverage is a double,
				// so it shows like "75.0 %".
				this.Text = ((MethodCounter) Block).Name;
				SubItems.Add(FormatString.GetString(Block.Counter));
				SubItems.Add(FormatString.GetString(Block.Statements));
				SubItems.Add(FormatString.GetString(Block.Executions));
				SubItems.Add(FormatString.GetString(((MethodCounter) Block).Coverage));
				SubItems.Add(FileUtility.ToShortFileName(FileName));
			}
		}

		protected override ArrayList getColumnHeaders()
		{
			ArrayList list = base.getColumnHeaders();
			list[0] = "Method";
			return list;
		}

		protected override Tables getTableType()
		{
			return Tables.Methods;
		}

		protected override ArrayList getCountersToDisplay(CounterCollection file)
		{
			return file.MethodCounters;
		}
	}
}
