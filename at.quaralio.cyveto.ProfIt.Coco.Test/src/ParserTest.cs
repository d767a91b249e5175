/*
 * Holds a test class whose single test method writes a dashed separator line and a header line
 * naming that test to the console.
 */
namespace at.quaralio.cyveto.ProfIt.Coco.Test {
    using System;
    public class ParserTest {
        /// <summary>
        /// Public, static and not readonly, so other code can change this folder path at run time.
        /// </summary>
        public static string directory = @"C:\Dokumente und Einstellungen\jdoe\Eigene Dateien\Visual Studio Projects\Profiler\at.quaralio.cyveto.ProfIt.Coco\Test\Files\";
        public void testIfStatement() {
            System.Console.WriteLine("------------------------------------------------------------");
            System.Console.WriteLine("-- at.quaralio.cyveto.ProfIt.ParScan.Test.ParserTest.testIfStatement --");
        }
    }
}
