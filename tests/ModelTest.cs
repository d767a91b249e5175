/*
 * Checks the solution model without the window: a minimal solution, the way stored counters
 * combine with the counters a finished run writes, and how project and file paths resolve against
 * the solution folder. MakeSolution is shared with CodeGenTest.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using at.quaralio.cyveto.ProfIt.CodeGen;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Runtime;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	public class ModelTest
	{
		/// <summary>
		/// Each solution gets its own temp folder, with one executable project at that folder made
		/// the start project.
		/// </summary>
		internal static Solution MakeSolution(string name)
		{
			string root = Path.Combine(Path.GetTempPath(), "profit-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			Solution solution = new Solution(name);
			solution.RootPath = root;
			Project project = new Project(name, solution);
			project.SetRelativeDirectory("");
			project.OutputType = OutputType.Executable;
			solution.AddProject(project);
			solution.StartProject = project;
			return solution;
		}

		[Fact]
		public void LoadCountersAddsTheRunToTheStoredCounters()
		{
			Solution solution = MakeSolution("Counted");
			Directory.CreateDirectory(solution.StartProject.WorkingDirectory);
			CounterCollection cc = new CounterCollection("a.cs");
			StatementBlock first = new StatementBlock(new Position(0, 0, 0), new Position(5, 0, 0), 1);
			// Stored counts before the run: 3 for the first block.
			first.SetCounter(3);
			cc.blocks.Add(first);
			cc.blocks.Add(new StatementBlock(new Position(6, 0, 0), new Position(9, 0, 0), 2));
			solution.CounterArray = new CounterArray();
			solution.CounterArray.Counters = new ArrayList(new object[] { cc });
			// The array length matches the two blocks, one run entry per block in order.
			solution.CounterArray.SetArrayLength(2);
			CounterConverter.StoreCounters(solution);

			// what the profiled program leaves in the file when it exits
			CounterArray run = new CounterArray();
			// Entries are added block by block: 3 + 2 = 5 for the first block, and the second
			// block ends at 5 as well.
			run.cnt = new int[] { 2, 5 };
			FileStream s = File.Create(solution.CounterFileName);
			new BinaryFormatter().Serialize(s, run);
			s.Close();

			ProfilingResult result = CounterConverter.LoadCounters(solution);
			ArrayList blocks = ((CounterCollection)result.GetCounters()[0]).blocks;
			Assert.Equal(5, ((IBlock)blocks[0]).Counter);
			Assert.Equal(5, ((IBlock)blocks[1]).Counter);
			Assert.Equal(5, result.MaximumCounter);
		}

		[Fact]
		public void ProjectPathsResolveAgainstTheSolutionFolder()
		{
			Solution solution = MakeSolution("Paths");
			Project lib = new Project("Lib", solution);
			// RootPath comes out as the solution folder plus the relative directory, ending in a
			// backslash.
			lib.SetRelativeDirectory("Sub\\Lib");
			solution.AddProject(lib);
			Assert.Equal(solution.RootPath + "\\Sub\\Lib\\", lib.RootPath);
			Assert.Equal(solution.RootPath + "\\", solution.StartProject.RootPath);

			// Three ways in: a path relative to the project, an absolute path inside the project
			// folder (kept as "B.cs"), and one outside (kept whole).
			lib.AddFile(new SourceFile(lib, "Dir\\A.cs"));
			lib.AddFile(FileUtility.FormatPath(lib.RootPath + "B.cs"));
			lib.AddFile(FileUtility.FormatPath("/elsewhere/C.cs"));
			Assert.Equal("B.cs", ((SourceFile)lib.Files[1]).RelativePath);
			Assert.Equal(FileUtility.FormatPath(solution.RootPath + "/Sub/Lib/Dir/A.cs"), ((SourceFile)lib.Files[0]).FileName);
			Assert.Equal(FileUtility.FormatPath("/elsewhere/C.cs"), ((SourceFile)lib.Files[2]).FileName);

			Assert.Same(lib.Files[0], solution.FindFile(solution.RootPath + "\\Sub\\Lib\\Dir\\A.cs"));
			// The same file name directly under the solution folder is not found, so FindFile
			// matches the full path.
			Assert.Null(solution.FindFile(solution.RootPath + "\\A.cs"));
			Assert.Equal(FileUtility.FormatPath(lib.RootPath + "bin/Lib.dll"), lib.OutputFileName);
			Assert.Equal(FileUtility.FormatPath(solution.RootPath + "/bin/Paths.exe"), solution.ExecutableFileName);
		}
	}
}
