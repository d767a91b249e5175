/*
 * Saves and loads a solution's profiling data with BinaryFormatter as two files: the counter array
 * holding the run-time counts, and the list of per-file counter collections that describe the
 * blocks. Loading rejoins the two and adds each run-time count to its statement block. Files and
 * blocks are walked in the same order in which CodeGenerator handed out indexes.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using at.quaralio.cyveto.ProfIt.Runtime;
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.CodeGen
{
	public class CounterConverter
	{
		public static ProfilingResult LoadCounters( Solution solution )
		{
			FileStream s = null;
			try
			{
				if (solution == null)
					return null;


				// A missing counter file gives null, while a missing blocks file throws below and
				// also ends in null.
				if (!File.Exists( solution.CounterFileName ))
					return null;
				s = File.OpenRead( solution.CounterFileName );
				BinaryFormatter bformatter = new BinaryFormatter( );
				bformatter.Binder = new ModelBinder( );
				CounterArray results = (CounterArray)bformatter.Deserialize( s );
				s.Close( );
				
				s = File.OpenRead( solution.BlocksFileName );
				bformatter = new BinaryFormatter( );
				bformatter.Binder = new ModelBinder( );
				// The separately stored block list overwrites whatever Counters the deserialized
				// array holds.
				results.Counters = (ArrayList)bformatter.Deserialize( s );
				s.Close( );

				int i = 0;
				if (results != null)
				{
					foreach (CounterCollection cc in results.Counters)
					{
						foreach (IBlock block in cc.blocks)
						{
							if (block is StatementBlock)
							{
								((StatementBlock)block).SetCounter(
									block.Counter + results.cnt[ i++ ] );
							}
						}
					}
				}
				ProfilingResult pr = new ProfilingResult( results.Counters );
				pr.LastModification = File.GetLastWriteTime( solution.CounterFileName );
				return pr;
			}
			catch (Exception e)
			{
				Console.WriteLine( e.StackTrace );
			}
			finally
			{
				if (s != null)
					s.Close( );
			}
			return null;
		}

		/// <summary>
		/// Both files are recreated, the counter array first and then the block list.
		/// </summary>
		public static void StoreCounters( Solution solution )
		{
			if (solution == null)
				return;
			FileStream
			s = File.Create( solution.CounterFileName );
			BinaryFormatter
				formatter = new BinaryFormatter( );

			formatter.Serialize( s, solution.CounterArray );

			s.Close( );

			s = File.Create( solution.BlocksFileName );
			formatter = new BinaryFormatter( );

			formatter.Serialize( s, solution.CounterArray.Counters );

			s.Close( );
		}
	}
}
