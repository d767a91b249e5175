/*
 * Builds a solution of an app project that references a library project, then parses, compiles and
 * runs it and checks how often each block ran. Counters are read back from the finished process
 * and imported into the current solution. The class derives from SolutionController so it can set
 * currentSolution and call ImportProfilingResults. A second run adds an embedded resource and asks
 * for profiled source copies, and its counts are added to those of the first run.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using Xunit;
using at.quaralio.cyveto.ProfIt.CodeGen;
using at.quaralio.cyveto.ProfIt.Coco;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Runtime;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	public class CodeGenTest : SolutionController
	{
		/// <summary>
		/// Set by ProcessExited; buildAndRun resets it before each start and waits on it.
		/// </summary>
		private ManualResetEvent exited = new ManualResetEvent(false);

		private void processExited(object sender, EventArgs e)
		{
			exited.Set();
		}

		/// <summary>
		/// The test reads the counters only once the process has exited, so changes to the counter
		/// file need no handling.
		/// </summary>
		private void counterFileChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only files that report parsing as necessary get new counters; empty blocks are removed
		/// before the counters are attached to the file.
		/// </summary>
		private ProfilingResult buildAndRun(Solution solution)
		{
			foreach (Project project in solution.Projects)
			{
				foreach (SourceFile file in project.Files)
				{
					if (file.IsParsingNecessary)
					{
						CounterCollection cc = Parser.Parse(file.FileName);
						cc.LastParseTime = DateTime.Now;
						cc.RemoveEmptyBlocks();
						file.SetCounters(cc);
					}
				}
			}
			Assert.True(Compiler.Compile(solution));
			exited.Reset();
			ProcessStarter starter = new ProcessStarter();
			starter.CounterFileChanged += new EventHandler(counterFileChanged);
			starter.ProcessExited += new EventHandler(processExited);
			starter.RunSolution(solution);
			// The wait is bounded at 60 seconds so that a program that never exits fails the test.
			Assert.True(exited.WaitOne(60000));
			ProfilingResult result = CounterConverter.LoadCounters(solution);
			// The import goes into currentSolution, which is why the test sets it before calling
			// this.
			ImportProfilingResults(result);
			return result;
		}

		/// <summary>
		/// The offset is that of the first match of the statement in the text with "\r\n" turned
		/// into "\n"; the block at that offset supplies the count.
		/// </summary>
		private static int counter(Solution solution, string fileName, string statement)
		{
			SourceFile file = solution.FindFile(solution.RootPath + "\\" + fileName);
			string text = File.ReadAllText(file.FileName).Replace("\r\n", "\n");
			return file.GetBlock(new Position(text.IndexOf(statement), 0, 0)).Counter;
		}

		[Fact]
		public void CompiledSolutionRunsAndCountsEachBlock()
		{
			// Points the program at the folder of the assembly that holds CounterArray.
			SystemInfo.ExeDirectory = FileUtility.GetPath(typeof(CounterArray).Assembly.Location);
			Solution solution = ModelTest.MakeSolution("Twice");
			Project app = solution.StartProject;
			app.SetRelativeDirectory("App");
			Project lib = new Project("Lib", solution);
			lib.SetRelativeDirectory("Lib");
			solution.AddProject(lib);
			app.AddReference(new ProjectReference(lib));
			Directory.CreateDirectory(solution.RootPath + "/App");
			Directory.CreateDirectory(solution.RootPath + "/Lib");
			File.WriteAllText(solution.RootPath + "/Lib/Lib.cs",
				"namespace Lib {\n public class Counter {\n  public static int Twice(int x) {\n   if (x > 100) return 0;\n   return 2 * x;\n  }\n }\n}\n");
			File.WriteAllText(solution.RootPath + "/App/App.cs",
				"class App {\n static void Main() {\n  int s = 0;\n  for (int i = 0; i < 5; i++) s += Lib.Counter.Twice(i);\n  System.Console.WriteLine(\"sum \" + s + Kind.Circle);\n }\n}\n");
			// a file without a class is compiled as written
			File.WriteAllText(solution.RootPath + "/App/Kind.cs", "enum Kind { Square, Circle }\n");
			app.AddFile(solution.RootPath + "/App/App.cs");
			app.AddFile(solution.RootPath + "/App/Kind.cs");
			lib.AddFile(solution.RootPath + "/Lib/Lib.cs");
			currentSolution = solution;

			ProfilingResult result = buildAndRun(solution);
			// The loop runs i = 0..4, so the loop body, Twice's if and its "return 2 * x" each
			// count 5. "return 0" stays 0 because x never exceeds 100, and the statements of Main
			// outside the loop count 1.
			Assert.Equal(5, result.MaximumCounter);
			Assert.Equal(1, counter(solution, "App\\App.cs", "int s"));
			Assert.Equal(5, counter(solution, "App\\App.cs", "s += "));
			Assert.Equal(1, counter(solution, "App\\App.cs", "System.Console"));
			Assert.Equal(5, counter(solution, "Lib\\Lib.cs", "if (x"));
			Assert.Equal(0, counter(solution, "Lib\\Lib.cs", "return 0"));
			Assert.Equal(5, counter(solution, "Lib\\Lib.cs", "return 2"));

			// A minimal resx with one string; embedding it yields the namespace-prefixed name
			// checked below.
			File.WriteAllText(solution.RootPath + "/Lib/Texts.resx", "<root><resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>"
				+ "<resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms</value></resheader>"
				+ "<resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms</value></resheader>"
				+ "<data name=\"Greeting\"><value>hello</value></data></root>");
			lib.AddFile(solution.RootPath + "/Lib/Texts.resx");
			((SourceFile)lib.Files[1]).BuildAction = BuildAction.EmbeddedResource;
			// Switched back off in finally so that a failed run leaves the setting as other tests
			// expect; the ".cs2" copy checked below comes from it.
			SystemInfo.CreateProfiledSourceFiles = true;
			try
			{
				buildAndRun(solution);
			}
			finally
			{
				SystemInfo.CreateProfiledSourceFiles = false;
			}
			Assert.Contains("Lib.Texts.resources", System.Reflection.Assembly.LoadFile(lib.OutputFileName).GetManifestResourceNames());
			Assert.Contains("___profIt_Array[", File.ReadAllText(solution.RootPath + "/Lib/Lib.cs2"));
			// The second run adds to the first: 5 + 5 = 10 and 1 + 1 = 2.
			Assert.Equal(10, counter(solution, "App\\App.cs", "s += "));
			Assert.Equal(2, counter(solution, "App\\App.cs", "System.Console"));
		}
	}
}
