using System;

namespace at.quaralio.cyveto.ProfIt.Coco
{
	/// <summary>
	/// Error output of the parser; Parser.Parse sets count to zero when it starts.
	/// </summary>
	public class Errors
	{
		public static int count = 0;  // number of errors detected
		public static string errMsgFormat = "-- line {0} col {1}: {2}"; // 0=line, 1=column, 2=text

		public static void Error(int line, int col, string s)
		{
			Console.WriteLine(errMsgFormat, line, col, s);
			count++;
		}
	}
}
