/*
 * Sums the blocks of every file's counters into figures for the whole result. The figures are
 * stored in fields, not worked out on each read, so they are only as fresh as the last call to
 * CalculateStatisticalValues, which the constructor and ResetCounters make.
 */
using System;
using System.Collections;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// The counters of a solution's files, as parsed or as loaded after a run, with their
	/// figures.
	/// </summary>
	public class ProfilingResult
	{
		private ArrayList counters;
		private DateTime lastModification = DateTime.Now;
		private int maximumCounter;
		private int blocks;
		private int executedBlocks;
		private int statements;
		private int executedStatements;
		private int executions;

		public ProfilingResult() : this(new ArrayList())
		{
		}

		public ProfilingResult(ArrayList counters)
		{
			this.counters = counters;
			CalculateStatisticalValues();
		}

		/// <summary>
		/// The CounterCollections, one per file.
		/// </summary>
		public ArrayList GetCounters()
		{
			return counters;
		}

		public DateTime LastModification
		{
			get { return lastModification; }
			set { lastModification = value; }
		}

		public int MaximumCounter
		{
			get { return maximumCounter; }
		}

		public int Files
		{
			get { return counters.Count; }
		}

		public int Blocks
		{
			get { return blocks; }
		}

		public int ExecutedBlocks
		{
			get { return executedBlocks; }
		}

		public int Statements
		{
			get { return statements; }
		}

		public int ExecutedStatements
		{
			get { return executedStatements; }
		}

		public int Executions
		{
			get { return executions; }
		}

		public void CalculateStatisticalValues()
		{
			// Starting every total from zero lets the method be called again without adding to the
			// figures of an earlier call.
			maximumCounter = blocks = executedBlocks = statements = executedStatements = executions = 0;
			foreach (CounterCollection cc in counters)
			{
				foreach (IBlock block in cc.blocks)
				{
					maximumCounter = Math.Max(maximumCounter, block.Counter);
					blocks++;
					statements += block.Statements;
					executions += block.Executions;
					// A block counts as run once its counter is above zero; a StatementBlock of 3
					// statements with counter 2 adds 3 to executedStatements and 6 to executions.
					if (block.Counter > 0)
					{
						executedBlocks++;
						executedStatements += block.Statements;
					}
				}
			}
		}

		public void ResetCounters()
		{
			foreach (CounterCollection cc in counters)
				cc.ResetCounters();
			// Zeroed counters leave the stored figures stale until they are summed again.
			CalculateStatisticalValues();
		}
	}
}
