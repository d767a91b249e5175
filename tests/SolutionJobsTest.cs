/*
 * Drives the main window through ProgramTest and scripts each modal dialog in advance: an Answerer
 * pairs a dialog type with a callback that fills controls by field name and sets DialogResult. The
 * first test adds a library project built from a folder, renames it, references it from the start
 * project and builds. The second writes a two-project Visual Studio solution into a new folder and
 * imports it three times, once for each reference-checker button. Each answerer is created before
 * the call that opens its dialog, and the reference-checker callback reads a static field that
 * import sets first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Dialogs;
using at.quaralio.cyveto.ProfIt.Import.VS2003;

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// Adding, renaming and referencing projects, and importing a Visual Studio .NET solution.
	/// </summary>
	public class SolutionJobsTest
	{
		/// <summary>
		/// Checking checkBoxAddFiles is why the test expects the Counter.cs it wrote into the Lib
		/// folder to turn up in the new project.
		/// </summary>
		private static void answerNewProject(Form dialog)
		{
			ProgramTest.Set(dialog, "textBoxName", "Lib");
			ProgramTest.Set(dialog, "checkBoxAddFiles", true);
			dialog.DialogResult = DialogResult.OK;
		}

		private static void answerRename(Form dialog)
		{
			ProgramTest.Set(dialog, "textBoxName", "Library");
			dialog.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The project-reference answer is registered before the click because buttonAddProject
		/// opens that dialog while this one is still showing.
		/// </summary>
		private static void answerAddReference(Form dialog)
		{
			new ProgramTest.Answerer(typeof(ProjectReferenceDialog), new ProgramTest.Answer(answerProjectReference));
			ProgramTest.Call(dialog, "buttonAddProject_Click");
			dialog.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The test relies on index 1 of the list being the added library, which the later
		/// Assert.Same on the start project's first reference confirms.
		/// </summary>
		private static void answerProjectReference(Form dialog)
		{
			((CheckedListBox)ProgramTest.Field(dialog, "listBoxProjects")).SetItemChecked(1, true);
			dialog.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The rename and add-reference handlers are invoked right after this, so they are expected
		/// to act on the selected node; here index 0 is the start project and 1 the added library.
		/// </summary>
		private static void selectProject(int index)
		{
			TreeView tree = (TreeView)ProgramTest.Field(ProgramTest.Field(ProgramTest.Window, "solutionExplorer"), "treeView");
			tree.SelectedNode = tree.Nodes[0].Nodes[index];
		}

		[Fact]
		public void AddRenameAndReferenceAProject()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(addRenameAndReferenceAProject));
		}

		private void addRenameAndReferenceAProject()
		{
			Solution solution = ProgramTest.OpenDemo();
			// The folder and source file must exist before the new-project dialog is answered, so
			// the project can pick up the file.
			Directory.CreateDirectory(solution.RootPath + "/Lib");
			File.WriteAllText(solution.RootPath + "/Lib/Counter.cs", "public class Counter { public static int Next(int i) { return i + 1; } }\n");
			new ProgramTest.Answerer(typeof(NewProjectDialog), new ProgramTest.Answer(answerNewProject));
			ProgramTest.Activate("menuItemAddProject");
			// The new project lands at index 1 after the demo's start project; no output type was
			// given, yet it comes out as Library.
			Project lib = (Project)solution.Projects[1];
			Assert.Equal(OutputType.Library, lib.OutputType);
			Assert.NotNull(solution.FindFile(solution.RootPath + "/Lib/Counter.cs"));
			Assert.True(solution.Changed);

			object explorer = ProgramTest.Field(ProgramTest.Window, "solutionExplorer");
			selectProject(1);
			new ProgramTest.Answerer(typeof(RenameProjectDialog), new ProgramTest.Answer(answerRename));
			ProgramTest.Call(explorer, "menuItemRename_Click");
			Assert.Equal("Library", lib.Name);

			selectProject(0);
			new ProgramTest.Answerer(typeof(AddReferenceDialog), new ProgramTest.Answer(answerAddReference));
			ProgramTest.Call(explorer, "menuItemAddReference_Click");
			Assert.Same(lib, ((ProjectReference)solution.StartProject.References[0]).Project);

			// Building is expected to produce the library and copy it into the start project's
			// output under its renamed name, Library.dll.
			ProgramTest.Activate("menuItemBuild");
			Assert.True(File.Exists(lib.OutputFileName));
			Assert.True(File.Exists(solution.StartProject.OutputDirectory + "/Library.dll"));
		}

		/// <summary>
		/// Creating the directory part of the full path lets names with subfolders such as
		/// "App/App.csproj" be written into a fresh folder.
		/// </summary>
		private static string write(string folder, string name, string text)
		{
			Directory.CreateDirectory(FileUtility.GetPath(folder + "/" + name));
			File.WriteAllText(folder + "/" + name, text);
			return folder + "/" + name;
		}

		/// <summary>
		/// Builds a minimal project file with one compiled file; the references markup is pasted in
		/// verbatim, so callers pass complete Reference elements.
		/// </summary>
		private static string project(string guid, string outputType, string references, string file)
		{
			return "<VisualStudioProject><CSHARP ProjectType=\"Local\" ProjectGuid=\"" + guid + "\"><Build>"
				+ "<Settings OutputType=\"" + outputType + "\" /><References>" + references + "</References></Build>"
				+ "<Files><Include><File RelPath=\"" + file + "\" BuildAction=\"Compile\" /></Include></Files></CSHARP></VisualStudioProject>";
		}

		/// <summary>
		/// Holds the field name of the button the reference-checker answer clicks.
		/// </summary>
		private static string referenceAnswer;

		private static void answerReferenceChecker(Form dialog)
		{
			((Button)ProgramTest.Field(dialog, referenceAnswer)).PerformClick();
		}

		private static Solution import(string sln, string answer)
		{
			referenceAnswer = answer;
			new ProgramTest.Answerer(typeof(ReferenceCheckerDialog), new ProgramTest.Answer(answerReferenceChecker));
			return ImportManager.ImportSolution(sln);
		}

		[Fact]
		public void ImportVisualStudioSolution()
		{
			ProgramTest.OnWindow(new ProgramTest.Step(importVisualStudioSolution));
		}

		private void importVisualStudioSolution()
		{
			string root = ProgramTest.NewFolder();
			write(root, "ext/Ext.dll", "");
			string folder = root + "/vs";
			string sln = write(folder, "Demo.sln", "Microsoft Visual Studio Solution File, Format Version 8.00\r\n"
				+ "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"App\", \"App\\App.csproj\", \"{A1}\"\r\nEndProject\r\n"
				+ "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Lib\", \"Lib\\Lib.csproj\", \"{B2}\"\r\nEndProject\r\n");
			write(folder, "App/App.csproj", project("{A1}", "Exe",
				"<Reference Name=\"Ext\" HintPath=\"..\\..\\ext\\Ext.dll\" /><Reference Name=\"Lib\" Project=\"{B2}\" /><Reference Name=\"Missing\" HintPath=\"..\\lib\\Missing.dll\" />", "App.cs"));
			write(folder, "Lib/Lib.csproj", project("{B2}", "Library", "", "Lib.cs"));
			write(folder, "App/App.cs", "class App { static void Main() { System.Console.WriteLine(Lib.Twice(2)); } }\n");
			write(folder, "Lib/Lib.cs", ProgramTest.LibSource.Replace("class Lib", "public class Lib"));

			// With buttonRemove the unresolved Missing.dll reference is dropped, leaving App with
			// 2 of its 3 references; buttonStop makes the import return null.
			Solution removed = import(sln, "buttonRemove");
			Assert.Equal(2, ((Project)removed.Projects[0]).References.Count);
			Assert.Null(import(sln, "buttonStop"));

			ProgramTest.Unchanged();
			Solution solution = import(sln, "buttonIgnore");
			SolutionManager.OpenSolution(solution);
			Assert.Same(solution, SolutionController.CurrentSolution);
			Project app = solution.StartProject;
			Assert.Equal("App", app.Name);
			Assert.Equal(OutputType.Library, ((Project)solution.Projects[1]).OutputType);
			// HintPaths are taken relative to the project folder: vs/App plus ..\..\ext\Ext.dll
			// gives root/ext/Ext.dll, and ..\lib\Missing.dll gives vs/lib/Missing.dll, which
			// buttonIgnore keeps.
			Assert.Equal(FileUtility.FormatPath(root + "/ext/Ext.dll"), FileUtility.FormatPath(((IReference)app.References[0]).FileName));
			Assert.Same(solution.Projects[1], ((ProjectReference)app.References[1]).Project);
			Assert.Equal(FileUtility.FormatPath(folder + "/lib/Missing.dll"), FileUtility.FormatPath(((IReference)app.References[2]).FileName));
			Assert.NotNull(solution.FindFile(folder + "/App/App.cs"));
			// An opened import counts as unsaved, so the save command is enabled.
			Assert.True(ProgramTest.Item("menuItemSaveSolution").Enabled);
		}
	}
}
