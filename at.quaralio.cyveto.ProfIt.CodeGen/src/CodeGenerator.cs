/*
 * Instruments one source file for profiling by splicing counter code into its text. First it
 * inserts the recorded brace texts, then walks the recorded blocks in order. At each class body
 * start it emits a static counter array field, and before each statement block it emits an
 * increment of the next global counter index. That index keeps growing across files until
 * ResetCurrentId is called, so a solution build resets it once and afterwards reads it as the
 * total number of counters.
 */
using System;
using System.IO;
using System.Text;
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.CodeGen
{
	public class CodeGenerator
	{
		private static int currentId = 0;
		public static void ResetCurrentId( )
		{
			currentId = 0;
		}
		public static int CurrentId
		{
			get
			{
				return currentId;
			}
		}

		public static String Generate( SourceFile file )
		{
			Solution sol = file.Project.Solution;
			StringBuilder sb = new StringBuilder( );
			
			// create one string with source text, counters are inserted as Text 
			String sr = FileUtility.LoadTextFile( file.FileName );
			// a file without a class or struct has nothing to count and is compiled as written
			if (file.Profile && file.Counters.ClassCounters.Count > 0)
			{
				foreach (BracePosition si in file.Counters.Braces)
				{
					// Each insertion shifts all text after it by the length of the inserted value.
					sr = sr.Insert( si.Position + 1, si.Value );
				}

				int cur_pos = 0;
				int i = 0;
				ClassCounter cc = (ClassCounter)file.Counters.ClassCounters[i++];
				foreach (IBlock block in file.Counters.blocks)
				{
					// A block whose End lies before its Start gets an End one past its Start.
					if (block.End < block.Start)
						block.End = block.Start + 1;

					// Before text is copied up to a block, every class starting earlier gets its
					// array field at its body start; cc becomes null after the last class, which
					// ends this loop.
					while ((cc != null) && (cc.Start < block.Start))
					{
						sb.Append( sr.Substring( cur_pos, cc.BodyStart.Abs - cur_pos ) );
						sb.Append( "private static int[] ___profIt_Array = at.quaralio.cyveto.ProfIt.Runtime.Incrementor.Get("
							+ "System.Environment.CurrentDirectory + \"\\\\" + sol.Name + "_runtime.counters\""
							+ ").cnt;\r\n" );
						cur_pos = cc.BodyStart.Abs;
						cc = (file.Counters.ClassCounters.Count == i)
							? null : (ClassCounter)file.Counters.ClassCounters[i++];
					}
					if (block is StatementBlock)
					{
						sb.Append( sr.Substring( cur_pos, block.Start.Abs - cur_pos ) );
						// Indexes continue from earlier files: if earlier files used indexes 0 to
						// 4, this file's first statement block increments index 5.
						sb.Append( "___profIt_Array["
							+ (currentId++) + "]++;" );
						cur_pos = block.Start.Abs;
					}
				}
				// Collections are registered in the order their indexes were handed out, which
				// CounterConverter.LoadCounters relies on to map run-time counts back to blocks.
				sol.CounterArray.Counters.Add( file.Counters );
				sb.Append( sr.Substring( cur_pos ) );

				sr = sb.ToString( );

			}
			// The profiled text is also written next to the source, with "2" appended to the file
			// name; the Compiler compiles from those files in this mode.
			if (SystemInfo.CreateProfiledSourceFiles)
			{
				StreamWriter SW;
				SW = new StreamWriter( file.FileName + "2" );
				SW.Write( sr );
				SW.Close( );
			}
			return sr;
		}
	}
}
