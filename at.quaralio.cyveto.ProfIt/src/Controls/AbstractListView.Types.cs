/*
 * Defines the mode with which a list view chooses which counters to show, and the handler
 * signature for its block change events.
 */
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	public enum CounterDisplayMode
	{
		ALL,
		FILE
	}


	#region event stuff

	public delegate void BlockChangedHandler (AbstractListView sender, BlockChangedArgs args);
	
	#endregion
}
