using System;
using System.Collections;

namespace at.quaralio.cyveto.ProfIt.Runtime
{
	/// <summary>
	/// The counters of one profiled run, one per instrumented block. Only the array is stored
	/// with it, so a profiled program loads it without the solution model.
	/// </summary>
	[Serializable]
	public class CounterArray
	{
		public int[] cnt = new int[ 0 ];

		[NonSerialized]
		private ArrayList counters;

		/// <summary>
		/// The CounterCollections of the instrumented files, in the order of their blocks.
		/// </summary>
		public ArrayList Counters
		{
			get
			{
				return counters;
			}
			set
			{
				counters = value;
			}
		}

		public void SetArrayLength( int length )
		{
			cnt = new int[ length ];
		}
	}
}
