using System;
using System.IO;

namespace at.quaralio.cyveto.ProfIt.Components
{
	public interface IReference
	{
		string Name { get; }
		string FileName { get; }
		bool Exists { get; }
	}

	/// <summary>
	/// An assembly file the project is compiled against.
	/// </summary>
	[Serializable]
	public class AssemblyReference : IReference
	{
		private string fileName;

		public AssemblyReference(string fileName)
		{
			this.fileName = fileName;
		}

		public string Name
		{
			get { return FileUtility.ToShortFileName(fileName); }
		}

		public string FileName
		{
			get { return fileName; }
		}

		public bool Exists
		{
			get { return File.Exists(fileName); }
		}
	}

	/// <summary>
	/// The output of another project of the solution, which is built first.
	/// </summary>
	[Serializable]
	public class ProjectReference : IReference
	{
		private Project project;

		public ProjectReference(Project project)
		{
			this.project = project;
		}

		public Project Project
		{
			get { return project; }
		}

		public string Name
		{
			get { return project.Name; }
		}

		public string FileName
		{
			get { return project.OutputFileName; }
		}

		public bool Exists
		{
			get { return true; }
		}
	}
}
