using System;
using System.IO;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// A file of a project, stored by its path relative to the project's folder.
	/// </summary>
	[Serializable]
	public class SourceFile
	{
		private Project project;
		private string relativePath;
		private BuildAction buildAction = BuildAction.Compile;
		private bool profile = true;
		[NonSerialized]
		private CounterCollection counters;

		public SourceFile(Project project, string relativePath)
		{
			this.project = project;
			this.relativePath = relativePath;
		}

		public Project Project
		{
			get { return project; }
		}

		public string RelativePath
		{
			get { return relativePath; }
		}

		public string FileName
		{
			get
			{
				return FileUtility.FormatPath(Path.IsPathRooted(relativePath) ? relativePath : project.RootPath + relativePath);
			}
		}

		public BuildAction BuildAction
		{
			get { return buildAction; }
			set { buildAction = value; }
		}

		/// <summary>
		/// Whether the file is parsed and instrumented; only C# sources to compile are.
		/// </summary>
		public bool Profile
		{
			get { return profile && buildAction == BuildAction.Compile; }
			set { profile = value; }
		}

		public CounterCollection Counters
		{
			get { return counters; }
		}

		public void SetCounters(CounterCollection counters)
		{
			this.counters = counters;
		}

		/// <summary>
		/// True while the file has no counters or was changed after it was parsed.
		/// </summary>
		public bool IsParsingNecessary
		{
			get { return counters == null || File.GetLastWriteTime(FileName) > counters.LastParseTime; }
		}

		public IBlock GetBlock(Position pos)
		{
			return counters == null ? null : counters.GetBlock(pos);
		}
	}
}
