/*
 * Static entry points that show each modal dialog of the application and, only when the user
 * confirms with OK, pass its results on to SolutionManager, SolutionController or Configuration.
 * If the dialog is cancelled, the methods leave that state unchanged. The open and new solution
 * methods return a status message, or an empty string when nothing was opened or created. The
 * import method returns true only when a solution was imported and opened. The reference helpers
 * return null or an empty collection on cancel, so callers such as AddReferenceDialog can tell
 * that nothing was chosen.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Components = at.quaralio.cyveto.ProfIt.Components;
using ProfitImport = at.quaralio.cyveto.ProfIt.Import;


namespace at.quaralio.cyveto.ProfIt.Dialogs {

	public class DialogProvider {

		public static String ShowOpenSolutionDialog() {
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Filter = "C# Profiler Solution (*.csps)|*.csps";
			if (dlg.ShowDialog () == DialogResult.OK) {
				// When ReadSolution returns null, the caller gets the same empty string as on
				// cancel and cannot tell the two cases apart.
				Components.Solution solution = SolutionManager.ReadSolution(dlg.FileName);
				if (solution != null) {
					SolutionManager.OpenSolution(solution);
					return "solution '" + solution.Name + "' opened";
				}
				return "";
			}
			return "";
		}
		
		public static bool ShowImport2003SolutionDialog() {
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Filter = "Visual Studio 2003 Solutions (*.sln)|*.sln";
			if (dlg.ShowDialog () == DialogResult.OK) {
				
				// The static error counter is reset first, so the number printed afterwards counts
				// only the errors from this import.
				ProfitImport.VS2003.Errors.count = 0;
				Components.Solution solution = ProfitImport.VS2003.ImportManager.ImportSolution(dlg.FileName);
				Console.WriteLine(ProfitImport.VS2003.Errors.count + " errors found");
				// Even when errors were counted, a non-null solution is still opened.
				if (solution != null) {
					SolutionManager.OpenSolution(solution);
					Console.WriteLine("solution '" + solution.Name + "' opened");
					return true;
				}
				Console.WriteLine("solution could not be opened");
				return false;
			}
			return false;
		}

		public static String ShowNewSolutionDialog() {
			NewSolutionDialog dlg = new NewSolutionDialog();
			if (dlg.ShowDialog () == DialogResult.OK) {
				SolutionManager.CreateNewSolution(dlg.GetSolution(), dlg.AddFiles);				
				// The message names whatever CurrentSolution holds after CreateNewSolution
				// returns.
				return "the solution '" + Components.SolutionController.CurrentSolution.Name + "' has been created.";
			}
			return "";
		}

		public static void ShowAddAssemblyDialog(Components.Project project) {
			AddReferenceDialog dlg = new AddReferenceDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				// Receives the dialog's live list, holding external assemblies and project
				// references in the order they were added.
				project.AddReferences(dlg.References);
				Components.SolutionController.UpdateSolutionProperties(null);
			}
		}

		public static Components.IReference ShowOpenComponentDialog() {
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Filter = "Component Files|*.dll";
			if (dlg.ShowDialog () == DialogResult.OK) {
				// The chosen .dll path is wrapped as an assembly reference, and null is returned
				// on cancel.
				return (new Components.AssemblyReference(dlg.FileName));
			}
			return null;
		}

		public static void ShowAboutDialog() {
			AboutDialog dialog = new AboutDialog();
			dialog.ShowDialog();
		}

		public static void ShowProjectPropertiesDialog() {
			ProjectPropertiesDialog dlg = new ProjectPropertiesDialog();
			// Results are applied only when a solution is currently open; otherwise the dialog's
			// results are discarded.
			if (dlg.ShowDialog() == DialogResult.OK && Components.SolutionController.CurrentSolution != null) {
				Components.SolutionController.UpdateSolutionProperties(dlg.Solution);
				at.quaralio.cyveto.ProfIt.Configuration.ResetCountersStrategy = dlg.ResetCountersStrategy;
			}
		}

		public static void ShowProfilerSettingsDialog() {
			ProfilerSettingsDialog dlg = new ProfilerSettingsDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				at.quaralio.cyveto.ProfIt.Configuration.ImportCountersStrategy = dlg.ImportCountersStrategy;
			}
		}

		public static void ShowResetCountersDialog() {
			Dialogs.ResetCountersDialog dlg = new ResetCountersDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				at.quaralio.cyveto.ProfIt.Configuration.ResetCountersStrategy = dlg.ResetCountersStrategy;
			}
		}

		public static void ShowStartParametersDialog() {
			StartParametersDialog dlg = new StartParametersDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				Components.SolutionController.CurrentSolution.StartProject.StartParameters = dlg.StartParameters;
				// The checkbox is inverted: when "don't ask again" is ticked,
				// AskForStartParameters becomes false.
				Components.SolutionController.CurrentSolution.StartProject.AskForStartParameters = !dlg.DontAskAgain;
			}	
		}

		public static void ShowAddProjectDialog() {
			NewProjectDialog dlg = new NewProjectDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				SolutionManager.AddProject(dlg.GetProject(), dlg.GetPath(), dlg.AddFiles);
			}
		}

		public static ICollection ShowAddProjectReferenceDialog() {
			ProjectReferenceDialog dlg = new ProjectReferenceDialog();
			if (dlg.ShowDialog() == DialogResult.OK) {
				return dlg.SelectedProjects;
			}
			// An empty list is returned instead of null, so callers can test Count or iterate
			// without a null check.
			return new ArrayList();
		}

		public static void ShowRenameProjectDialog(Components.Project project) {
			// The rename dialog is pre-filled with the project's current name.
			RenameProjectDialog dlg = new RenameProjectDialog(project.Name);
			if (dlg.ShowDialog() == DialogResult.OK) {
				Components.SolutionController.RenameProject(project, dlg.NewName);
			}
		}

		public static void ShowFilesChangedDialog(ArrayList list) {
			FileChangedDialog dlg = new FileChangedDialog(list);
			dlg.ShowDialog();
		}
	}
}
