/*
 * Converts a .resx file into a binary .resources file for the compiler to embed. Every "resx" in
 * the path becomes "resources", slashes become backslashes, and the assembly name plus a dot is
 * put before the file name. Example: Forms/Main.resx for App becomes Forms\App.Main.resources.
 */
using System;
using System.Resources;
using System.ComponentModel.Design.Serialization;
using System.Collections;

namespace at.quaralio.cyveto.ProfIt.CodeGen
{
	public class ResourceGenerator
	{
		public static string GenerateResourceFile( String resXfile, String assemblyName )
		{
			string rfile = resXfile.Replace( "resx", "resources" );
			rfile = rfile.Replace( "/", "\\" );
			rfile = rfile.Insert( rfile.LastIndexOf( "\\" ) + 1, assemblyName + "." );
			ResourceWriter resourceWriter = new ResourceWriter( rfile );
			ResXResourceReader resxResourceReader = new ResXResourceReader( resXfile );
			try
			{
				resxResourceReader.GetEnumerator( );
				foreach( DictionaryEntry de in resxResourceReader )
				{
					resourceWriter.AddResource( de.Key.ToString( ), de.Value );
				}
			}
			finally
			{
				// Both are closed even when copying fails; closing the writer is what writes the
				// file.
				resxResourceReader.Close( );
				resourceWriter.Close( );
			}

			return rfile;
		}
	}
}
