using System;

namespace at.quaralio.cyveto.ProfIt.Import.VS2003{
    /// <summary>
	/// Error output
	/// </summary>
    public class Errors {
    	/// <summary>
    	/// Shared by all callers; ImportSolution resets it to zero and treats any nonzero value as
    	/// a failed import.
    	/// </summary>
    	public static int count = 0;  // number of errors detected
    	public static string errMsgFormat = "-- line {0} col {1}: {2}"; // 0=line, 1=column, 2=text

		public static void  SemErr (int line, int col, int n) {
		    Console.WriteLine(errMsgFormat, line, col, "error " + n);
		    count++;
		}
	
		public static void  Error (int line, int col, string s) {
		    Console.WriteLine(errMsgFormat, line, col, s);
		    count++;
		}

        public static void Exception(string s) {
		    Console.WriteLine(s);
		    // Ends the whole process right after printing, with an exit code that tells of the failure.
		    System.Environment.Exit(1);
		} // Exception
	} // end Errors
}
