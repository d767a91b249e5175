/*
 * Holds a fixed test file directory and a test method that only prints its own name.
 */
using System;

namespace at.quaralio.cyveto.ProfIt.CodeGen.Test
{

	public class CodeGeneratorTest
	{
		public static String directory= @"C:\Dokumente und Einstellungen\Mustermann\Eigene Dateien\Visual Studio Projects\Profiler\at.quaralio.cyveto.ProfIt.Coco\Test\Files\";

		public void testGenerator( )
		{
			Console.WriteLine( "CodeGeneratorTest" );
		}

	}
}
