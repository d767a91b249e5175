using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace at.quaralio.cyveto.ProfIt.Runtime
{
	/// <summary>
	/// Hands every instrumented class the counters of its run and writes them back to their file
	/// when the profiled process exits.
	/// </summary>
	public class Incrementor
	{
		private static Hashtable arrays = new Hashtable( );

		public static CounterArray Get( String fileName )
		{
			lock (arrays)
			{
				CounterArray array = (CounterArray)arrays[ fileName ];
				if (array == null)
				{
					FileStream s = File.OpenRead( fileName );
					try
					{
						array = (CounterArray)new BinaryFormatter( ).Deserialize( s );
					}
					finally
					{
						s.Close( );
					}
					if (arrays.Count == 0)
						AppDomain.CurrentDomain.ProcessExit += new EventHandler( Store );
					arrays[ fileName ] = array;
				}
				return array;
			}
		}

		private static void Store( object sender, EventArgs e )
		{
			lock (arrays)
			{
				foreach (DictionaryEntry entry in arrays)
				{
					FileStream s = File.Create( (String)entry.Key );
					new BinaryFormatter( ).Serialize( s, entry.Value );
					s.Close( );
				}
			}
		}
	}
}
