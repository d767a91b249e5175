using System;
using System.Collections;
using at.quaralio.cyveto.ProfIt.Runtime;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// A solution: its projects, the one that is started, and the counters of its last build.
	/// Stored with SoapFormatter; RootPath is set anew when it is read.
	/// </summary>
	[Serializable]
	public class Solution
	{
		private string name;
		private string rootPath = "";
		private ArrayList projects = new ArrayList();
		private Project startProject;
		private bool executeInOwnWindow = false;
		[NonSerialized]
		private CounterArray counterArray;
		[NonSerialized]
		private bool changed;

		public Solution(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The solution's folder, without a separator at its end.
		/// </summary>
		public string RootPath
		{
			get { return rootPath; }
			set { rootPath = value; }
		}

		public ArrayList Projects
		{
			get { return projects; }
		}

		public void AddProject(Project project)
		{
			projects.Add(project);
		}

		public Project StartProject
		{
			get { return startProject; }
			set { startProject = value; }
		}

		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}

		public CounterArray CounterArray
		{
			get { return counterArray; }
			set { counterArray = value; }
		}

		/// <summary>
		/// The file the instrumented program reads its counters from and writes them back to.
		/// </summary>
		public string CounterFileName
		{
			get { return FileUtility.FormatPath(startProject.WorkingDirectory + "\\" + name + "_runtime.counters"); }
		}

		/// <summary>
		/// The file that holds the blocks the counters of CounterFileName belong to.
		/// </summary>
		public string BlocksFileName
		{
			get { return FileUtility.FormatPath(startProject.WorkingDirectory + "\\" + name + "_blocks.counters"); }
		}

		public string ExecutableFileName
		{
			get { return startProject.OutputFileName; }
		}

		public bool ExecuteInOwnWindow
		{
			get { return executeInOwnWindow; }
		}

		public string StartParameters
		{
			get { return startProject.StartParameters; }
		}

		public bool AskForStartParameters
		{
			get { return startProject.AskForStartParameters; }
		}

		public bool RequiresStartParameters()
		{
			return startProject != null && startProject.OutputType == OutputType.Executable;
		}

		public SourceFile FindFile(string fileName)
		{
			fileName = FileUtility.FormatPath(fileName);
			foreach (Project project in projects)
			{
				foreach (SourceFile file in project.Files)
				{
					if (file.FileName == fileName)
						return file;
				}
			}
			return null;
		}

		/// <summary>
		/// The counters of all parsed files.
		/// </summary>
		public ProfilingResult GetLastProfilingResult()
		{
			ArrayList counters = new ArrayList();
			foreach (Project project in projects)
			{
				foreach (SourceFile file in project.Files)
				{
					if (file.Counters != null)
						counters.Add(file.Counters);
				}
			}
			return new ProfilingResult(counters);
		}

		/// <summary>
		/// True when every file of the result belongs to this solution.
		/// </summary>
		public bool CheckCounters(ProfilingResult result)
		{
			foreach (CounterCollection cc in result.GetCounters())
			{
				if (FindFile(cc.FileName) == null)
					return false;
			}
			return true;
		}
	}
}
