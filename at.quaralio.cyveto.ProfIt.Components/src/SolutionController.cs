using System;
using System.Collections;
using System.IO;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// Holds the current solution and tells the listeners of Changed what happens to it.
	/// </summary>
	public class SolutionController
	{
		protected static Solution currentSolution;

		public delegate void ChangedHandler(Action action, object eventObj);

		public static event ChangedHandler Changed;

		public static Solution CurrentSolution
		{
			get { return currentSolution; }
		}

		public static void PerformChanged(Action action, object eventObj)
		{
			if (Changed != null)
				Changed(action, eventObj);
		}

		/// <summary>
		/// Tells the listeners that new counters are there for the whole solution.
		/// </summary>
		public static void UpdateProfilingResult()
		{
			PerformChanged(Action.ParsingStopped, currentSolution);
		}

		public static void UpdateProfilingResult(SourceFile file)
		{
			PerformChanged(Action.ParsingStopped, file);
		}

		public static void ResetCounters()
		{
			currentSolution.GetLastProfilingResult().ResetCounters();
			UpdateProfilingResult();
		}

		public static void ResetCounters(SourceFile file)
		{
			if (file.Counters != null)
				file.Counters.ResetCounters();
			UpdateProfilingResult(file);
		}

		/// <summary>
		/// Gives each file of the solution its counters from the result, and returns the names
		/// of the files changed since those counters were parsed: their counters are left out.
		/// </summary>
		public static ArrayList ImportProfilingResults(ProfilingResult result)
		{
			ArrayList changedFiles = new ArrayList();
			foreach (CounterCollection cc in result.GetCounters())
			{
				SourceFile file = currentSolution.FindFile(cc.FileName);
				if (file == null)
					continue;
				if (File.GetLastWriteTime(file.FileName) > cc.LastParseTime)
					changedFiles.Add(file.FileName);
				else
					file.SetCounters(cc);
			}
			UpdateProfilingResult();
			return changedFiles;
		}

		public static void SetProfile(SourceFile file, bool profile)
		{
			file.Profile = profile;
			PerformChanged(Action.SolutionChanged, file);
		}

		/// <summary>
		/// Takes the start project and its start settings from the given solution, whose start
		/// project is found by name; null only tells that the solution's settings changed.
		/// </summary>
		public static void UpdateSolutionProperties(Solution solution)
		{
			if (solution != null && solution.StartProject != null)
			{
				foreach (Project project in currentSolution.Projects)
				{
					if (project.Name == solution.StartProject.Name)
					{
						currentSolution.StartProject = project;
						project.StartParameters = solution.StartProject.StartParameters;
						project.AskForStartParameters = solution.StartProject.AskForStartParameters;
					}
				}
			}
			PerformChanged(Action.SolutionChanged, currentSolution);
		}

		public static void RenameProject(Project project, string name)
		{
			project.Name = name;
			PerformChanged(Action.SolutionChanged, project);
		}
	}
}
