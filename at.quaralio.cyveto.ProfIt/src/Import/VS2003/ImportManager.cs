using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Import.VS2003 {
	/// <summary>
	/// Import functionality of the Prof-It system.
	/// </summary>
	public class ImportManager
	{
		/// <summary>
		/// Contains the guesses about file location. Key is old file name, value is new file name. 
		/// </summary>
		private static Hashtable foundReferences = new Hashtable();

		/// <summary>
		/// Reads in a solution file.
		/// </summary>
		/// <param name="fileName">Name of the solution file.</param>
		/// <returns>An instance of <see cref="Solution"/> describing the given file.</returns>
		private static Solution ReadSolution(string fileName){
			Solution solution = new Solution(FileUtility.ToShortFileName(fileName));
			solution.RootPath = FileUtility.GetPath(fileName);
			StreamReader reader = File.OpenText(fileName);
			string line; 
			// Matches solution lines such as Project("{...}") = "Name", "Dir\Name.csproj",
			// capturing the title and the path relative to the solution.
			Regex pattern = new Regex("Project\\(.*\\)\\s+=\\s+\"(?<Title>.*)\",\\s*\"(?<Location>.*)\",",RegexOptions.Compiled);
			
			while ((line = reader.ReadLine()) != null){
				Match m = pattern.Match(line);
				if (m.Success){
					Project project = new Project(m.Result("${Title}"),solution);

					string externalFileName = m.Result("${Location}");
					project.ExternalFileName = solution.RootPath + "\\" + externalFileName;

					// A separator at index 0 or none at all leaves the project in the solution
					// directory itself.
					if (externalFileName.LastIndexOf("\\") > 0){
						project.SetRelativeDirectory(externalFileName.Substring(0,externalFileName.LastIndexOf("\\")));
					}
					else
					{
						project.SetRelativeDirectory("");
					}

					// VC projects are not supported. 
					if (project.ExternalFileName.EndsWith("csproj")){
						solution.AddProject(project);
					}
				}
			}	
			reader.Close();

			return solution;
		}
	
		/// <summary>
		/// Imports all relevant data (sources, configurations, etc.) from the given 
		/// solution file into a new instance of <see cref="Solution"/>. 
		/// </summary>
		/// <param name="fileName">Name of the solution file.</param>
		/// <returns>An instance of <see cref="Solution"/>.</returns>
		public static Solution ImportSolution(string fileName){
			Solution solution = ReadSolution(fileName);

			// Reset after ReadSolution, so only errors from project and reference import decide
			// the result.
			Errors.count = 0;

			// Import each project
			if (Errors.count == 0){
				// All projects are imported before any references are resolved, because project
				// references are matched by ExternalId, which ImportProject sets.
				foreach (Project project in solution.Projects){
					ImportProject(project);
					if (project.OutputType == OutputType.Executable){
						// With several executables, the last one in solution order becomes the
						// start project.
						solution.StartProject = project;
					}
				}
			}

			// Import references
			if (Errors.count == 0){
				foreach (Project project in solution.Projects)
				{
					// after a cancelled import no further missing file is asked for
					if (Errors.count == 0)
						IncludeReferences(solution, project);
				}
			}

			if (Errors.count == 0){
				return solution;
			}

			// Any error logged during import discards the whole solution.
			return null;
		}

		/// <summary>
		/// Imports the given project.
		/// </summary>
		private static void ImportProject(Project project){

			#region Parse VS Project (XML) File

			try
			{
				//	VISUAL STUDIO 2002/2003:
				XmlDocument xmldoc = new XmlDocument();
				// No resolver, so external DTDs or entities named in the project file are not
				// fetched.
				xmldoc.XmlResolver = null;
				xmldoc.Load(project.ExternalFileName);
			
				//Include Sources
				XPathNavigator nav = xmldoc.CreateNavigator();
				XPathNodeIterator iterator = nav.Select("/VisualStudioProject/CSHARP/Files/Include/File");
				while (iterator.MoveNext()){
					SourceFile s = new SourceFile(project,iterator.Current.GetAttribute("RelPath",""));
					switch (iterator.Current.GetAttribute("BuildAction","")){
						case "Compile":
							s.BuildAction = BuildAction.Compile;
							break;
						case "Content":
							s.BuildAction = BuildAction.Content;
							break;
						case "EmbeddedResource":
							s.BuildAction = BuildAction.EmbeddedResource;
							break;
						// Unknown build actions fall back to Content.
						default:
							s.BuildAction = BuildAction.Content;
							break;							
					}
					project.AddFile(s);
				}
			
				// Obtain external Id:
				nav = xmldoc.CreateNavigator();
				XPathNodeIterator it = nav.Select("/VisualStudioProject/CSHARP");
				while (it.MoveNext()){
					// If several CSHARP nodes match, the last ProjectGuid wins.
					project.ExternalId = it.Current.GetAttribute("ProjectGuid","");
				}

				iterator = nav.Select("/VisualStudioProject/CSHARP/Build/Settings");
				while (iterator.MoveNext()){
					switch (iterator.Current.GetAttribute("OutputType","")){
						case "Library":
							project.OutputType = OutputType.Library;
							break;
						case "WinExe":
							project.OutputType = OutputType.Executable;
							break;
						// Any output type other than Library, including console "Exe", counts as
						// executable.
						default:
							project.OutputType = OutputType.Executable;
							break;
					}
				}
			}
			catch (Exception e)
			{
				Errors.Error(-1,-1,"Error in parsing " + project.ExternalFileName + " due to: " + e.ToString()); 
			}

			#endregion
		}

		/// <summary>
		/// Adds the assembly and project references of the given project.
		/// </summary>
		private static void IncludeReferences(Solution solution, Project project){
			
			#region Parse VS Project (XML) File

			try
			{
				//	VISUAL STUDIO 2002/2003:
				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				xmldoc.Load(project.ExternalFileName);

				XPathNavigator nav = xmldoc.CreateNavigator();
				XPathNodeIterator iterator = nav.Select("/VisualStudioProject/CSHARP/Build/References/Reference");
				while (iterator.MoveNext()){
					IReference reference = null;
 
					// "Assembly-Referenz" can either be a project,
					// or an external assembly:
					string assemblyLocation = iterator.Current.GetAttribute("HintPath","");
					if (assemblyLocation != null && assemblyLocation != ""){
						// External Assembly found.
						if (assemblyLocation.StartsWith("..")){
							// relative file name:
							// calc. absolute path
							
							string rootPath = project.RootPath.Remove(project.RootPath.Length-1,1);
							assemblyLocation = assemblyLocation.Replace("/","\\");
							// Each leading "..\" strips one directory: "..\..\lib\a.dll" from
							// "C:\Sol\Proj" gives "C:\lib\a.dll".
							while (assemblyLocation.StartsWith("..\\"))
							{
								assemblyLocation = assemblyLocation.Substring(3);
								rootPath = rootPath.Substring(0,rootPath.LastIndexOfAny(new char[] {'\\', '/'}));
							}

							reference = new AssemblyReference(rootPath + "\\" + assemblyLocation);
						}
						else{
							// absolute file name        
							reference = new AssemblyReference(assemblyLocation);
						}
					}
					else{
						// Project-Reference
						string id = iterator.Current.GetAttribute("Project","");
						foreach (Project proj in solution.Projects){
							if (proj.ExternalId == id){
								reference = new ProjectReference(proj);
								break;
							}
						}
						if (reference == null){
							Errors.Error(-1,-1,"Could not find project with guid " + id + "");
							// An unresolved project reference is logged, which makes
							// ImportSolution return null, and then skipped.
							continue;
						}
					}
                                        
					// Validate file location:
					if ((!reference.Exists) && (reference is AssemblyReference)){
						// Guess stored already?
						if (foundReferences[reference.FileName] != null){
							project.AddReference(new AssemblyReference((string)foundReferences[reference.FileName]));
						}
						else{
							// Show Reference-Correction Dialog
							ReferenceCheckerDialog dialog = new ReferenceCheckerDialog();
							dialog.OldFileName = reference.FileName;
							switch (dialog.ShowDialog()){
								case System.Windows.Forms.DialogResult.OK:
									project.AddReference(new AssemblyReference(dialog.NewFileName));
									// Hashtable.Add throws on a duplicate key; that cannot happen
									// here because an existing key takes the branch above.
									foundReferences.Add(dialog.OldFileName,dialog.NewFileName);
									break;
								case System.Windows.Forms.DialogResult.Ignore:
									// Ignore keeps the reference with its original, missing path.
									project.AddReference(reference);
									break;
								// Cancel stops the import, which then opens nothing.
								case System.Windows.Forms.DialogResult.Cancel:
									Errors.Error(-1,-1,"Import cancelled at the missing file " + reference.FileName);
									return;
								// Remove leaves the reference out.
								default:
									break;					
							}
						}
					}
					else{
						project.AddReference(reference);
					}
				}
			}
			catch (Exception e)
			{
				Errors.Error(-1,-1,"Error in reading the references of " + project.ExternalFileName + " due to: " + e.ToString());
			}


			#endregion


		}
	}
}
