using System;
using System.Collections;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// A project of a solution: its files, references and output. Its folder is stored
	/// relative to the solution's.
	/// </summary>
	[Serializable]
	public class Project
	{
		private string name;
		private Solution solution;
		private string relativeDirectory = "";
		private string externalFileName;
		private string externalId;
		private ArrayList files = new ArrayList();
		private ArrayList references = new ArrayList();
		private OutputType outputType = OutputType.Library;
		private string startParameters = "";
		private bool askForStartParameters = true;
		[NonSerialized]
		private bool buildExists;

		public Project(string name, Solution solution)
		{
			this.name = name;
			this.solution = solution;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public Solution Solution
		{
			get { return solution; }
		}

		/// <summary>
		/// The folder relative to the solution's; "" is the solution's folder.
		/// </summary>
		public void SetRelativeDirectory(string relativeDirectory)
		{
			this.relativeDirectory = relativeDirectory;
		}

		/// <summary>
		/// The project's folder, ending with a separator.
		/// </summary>
		public string RootPath
		{
			get
			{
				return relativeDirectory.Length == 0 ? solution.RootPath + "\\" : solution.RootPath + "\\" + relativeDirectory + "\\";
			}
		}

		/// <summary>
		/// The Visual Studio project file the project was imported from.
		/// </summary>
		public string ExternalFileName
		{
			get { return externalFileName; }
			set { externalFileName = value; }
		}

		public string ExternalId
		{
			get { return externalId; }
			set { externalId = value; }
		}

		public ArrayList Files
		{
			get { return files; }
		}

		public void AddFile(SourceFile file)
		{
			files.Add(file);
		}

		/// <summary>
		/// Adds a file by its path, kept relative to the project's folder when it lies below it.
		/// </summary>
		public void AddFile(string path)
		{
			string root = FileUtility.FormatPath(RootPath);
			path = FileUtility.FormatPath(path);
			files.Add(new SourceFile(this, path.StartsWith(root) ? path.Substring(root.Length) : path));
		}

		public ArrayList References
		{
			get { return references; }
		}

		public void AddReference(IReference reference)
		{
			references.Add(reference);
		}

		public void AddReferences(ICollection references)
		{
			this.references.AddRange(references);
		}

		public OutputType OutputType
		{
			get { return outputType; }
			set { outputType = value; }
		}

		public string OutputDirectory
		{
			get { return FileUtility.FormatPath(RootPath + "bin"); }
		}

		public string OutputFileName
		{
			get { return FileUtility.FormatPath(OutputDirectory + "\\" + name + (outputType == OutputType.Executable ? ".exe" : ".dll")); }
		}

		/// <summary>
		/// Where the program runs, and where its counter files lie.
		/// </summary>
		public string WorkingDirectory
		{
			get { return OutputDirectory; }
		}

		public bool BuildExists
		{
			get { return buildExists; }
			set { buildExists = value; }
		}

		public string StartParameters
		{
			get { return startParameters; }
			set { startParameters = value; }
		}

		public bool AskForStartParameters
		{
			get { return askForStartParameters; }
			set { askForStartParameters = value; }
		}
	}
}
