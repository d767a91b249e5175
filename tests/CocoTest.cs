/*
 * Parses small C# sources from temporary files and checks what the parser reports. It checks the
 * statement blocks with their positions and statement counts, the braces it would add around
 * single statements, the classes with nested names, the methods, and the syntax error count.
 * Errors.count is static, so it is read right after each Parse call.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using at.quaralio.cyveto.ProfIt.Coco;
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	public class CocoTest
	{
		/// <summary>
		/// A GUID in the name keeps each call's input apart from every other test's; the files stay
		/// in the temp folder afterwards.
		/// </summary>
		internal static string WriteFile(string text)
		{
			string fileName = Path.Combine(Path.GetTempPath(), "profit-" + Guid.NewGuid().ToString("N") + ".cs");
			File.WriteAllText(fileName, text);
			return fileName;
		}

		[Fact]
		public void ParseGivesBlocksBracesAndClasses()
		{
			string text = String.Join("\r\n", new string[] {
				"namespace N {",
				"  interface I { void M(); }",
				"  class A {",
				"    public int Run(int n) {",
				"      int s = 0;",
				"      if (n > 0) s = 1; else s = 2;",
				"      for (int i = 0; i < n; i++) s += i;",
				"      switch (n) {",
				"        case 1: s++; break;",
				"        default: s--; break;",
				"      }",
				"      try { s = 10 / n; } catch (System.Exception) { s = 0; }",
				"      return s;",
				"    }",
				"    class B { void M() { } }",
				"  }",
				"}" });
			CounterCollection cc = Parser.Parse(WriteFile(text));
			Assert.Equal(0, Errors.count);
			cc.RemoveEmptyBlocks();

			// Each brace value goes in one character after its recorded position, taken in the
			// order cc.Braces yields them; the two checks below show where they land.
			string braced = text;
			foreach (BracePosition brace in cc.Braces)
				braced = braced.Insert(brace.Position + 1, brace.Value);
			Assert.Contains("if (n > 0) {s = 1;} else {s = 2;}", braced);
			Assert.Contains("i++) {s += i;}", braced);

			// Parallel arrays in cc.blocks order: the text each block starts with and its
			// statement count, e.g. "case 1: s++; break;" gives the "s++" block two statements.
			string[] starts = { "int s", "s = 1", "s = 2", "for", "s += i", "switch", "s++", "s--", "try", "s = 10", "s = 0;", "return" };
			int[] statements = { 2, 1, 1, 1, 1, 1, 2, 2, 1, 1, 1, 1 };
			string view = text.Replace("\r\n", "\n");
			Assert.Equal(starts.Length, cc.blocks.Count);
			for (int i = 0; i < starts.Length; i++)
			{
				IBlock block = (IBlock)cc.blocks[i];
				// Abs is an offset into the braced text and Abs2 an offset into the text with
				// "\r\n" turned into "\n"; both must reach the same statement.
				Assert.StartsWith(starts[i], braced.Substring(block.Start.Abs));
				Assert.StartsWith(starts[i], view.Substring(block.Start.Abs2));
				Assert.Equal(statements[i], block.Statements);
			}
			Assert.Equal(')', view[((IBlock)cc.blocks[3]).End.Abs2]);
			// The first "s = 0; }" is the catch body, so two characters into it lies inside block
			// 10.
			Assert.Same(cc.blocks[10], cc.GetBlock(new Position(view.IndexOf("s = 0; }") + 2, 0, 0)));

			Assert.Equal(2, cc.ClassCounters.Count);
			ClassCounter a = (ClassCounter)cc.ClassCounters[0];
			Assert.Equal("A", a.Name);
			Assert.Equal("A.B", ((ClassCounter)cc.ClassCounters[1]).Name);
			Assert.Equal("{", braced.Substring(a.BodyStart.Abs - 1, 1));
			Assert.Equal(new string[] { "Run(int n)", "M()" },
				new string[] { ((MethodCounter)cc.MethodCounters[0]).Name, ((MethodCounter)cc.MethodCounters[1]).Name });
			Assert.Equal(15, a.Statements);
		}

		[Fact]
		public void SyntaxErrorsAreCountedAndEachParseStartsFromZero()
		{
			// One error here and none on the next parse shows that each Parse starts its count
			// from zero.
			Parser.Parse(WriteFile("class A { void M() { int x = ; } }"));
			Assert.Equal(1, Errors.count);
			Parser.Parse(WriteFile("class A { void M() { } }"));
			Assert.Equal(0, Errors.count);
		}
	}
}
