/*
 * Builds every project of a solution with the CodeDom C# compiler from instrumented sources.
 * Compile(Solution) clears all build flags, creates an empty counter array and resets the global
 * counter index, then builds projects in order and stops at the first failure. Referenced projects
 * are built first on demand, and BuildExists keeps any project from being built twice in one run.
 * Each output directory gets the runtime library, copied references and the outputs of referenced
 * projects, and every dll found there is referenced. Finally the counter array length is set to
 * the number of counters handed out.
 */
using System;
using System.IO;
using System.Collections;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Runtime;

namespace at.quaralio.cyveto.ProfIt.CodeGen
{
	public class Compiler
	{
		public static bool Compile( Solution solution )
		{
			Console.WriteLine( "[Prof-It] Starting compiling Solution '" + solution.Name + "'" );

			foreach (Project p in solution.Projects)
			{
				// Clearing the flags forces a full rebuild; the per-project Compile sets a flag
				// again only on success.
				p.BuildExists =
					false;
			}

			solution.CounterArray = new CounterArray( );
			solution.CounterArray.Counters = new ArrayList( );

			CodeGenerator.ResetCurrentId( );

			DateTime startTime = DateTime.Now;
			int failed = 0;
			int succeded = 0;
			CompilerResults cr = null;

			foreach (Project p in solution.Projects)
			{
				// Projects already built as a dependency of an earlier project are skipped here.
				if (!p.BuildExists)
				{
					cr =
						Compile( p );
					if (cr.Errors.HasErrors)
					{
						failed++;
						// Later projects are not compiled, so failed is at most 1.
						break;
					}
					else
						succeded++;
				}
			}

			TimeSpan buildTime = DateTime.Now - startTime;

			Console.WriteLine( "[Prof-It] Build Done in " + buildTime.TotalSeconds + " seconds ---------------\n" );

			Console.WriteLine( "[Prof-It] Build: " + succeded + " succeeded, " + failed + " failed\n" );

			// CurrentId now equals the number of statement blocks instrumented in this build,
			// which is the length the runtime counter array needs.
			solution.CounterArray.SetArrayLength( CodeGenerator.CurrentId );

			return failed == 0;
		}

		private static CompilerResults Compile( Project project )
		{
			Console.WriteLine( "[Prof-It] Trying to build project " + project.Name );

			// create output directory
			if (!Directory.Exists( project.OutputDirectory ))
				Directory.CreateDirectory( project.OutputDirectory );

			// Create a Csharpcodeprovider
			CSharpCodeProvider csc = new CSharpCodeProvider( );
			// lets create the compiler object
			ICodeCompiler comp = csc.CreateCompiler( );
			// Input Params(Codestring)
			CompilerParameters cp = new CompilerParameters( new string[ 0 ] );
			cp.GenerateExecutable = project.OutputType == OutputType.EXE;
			cp.IncludeDebugInformation = false;
			String compilerOptions = "";
			int count;
			foreach (SourceFile sf in project.Files)
			{
				if (sf.BuildAction == BuildAction.Embedded)
				{
					try
					{
						// Each embedded .resx is converted to a binary .resources file and passed
						// with /res:; if conversion throws, the message is logged and the build
						// goes on without that resource.
						compilerOptions +=
							"/res:\""
							+ ResourceGenerator.GenerateResourceFile( sf.FileName, project.Name ) + "\" ";
					}
					catch (Exception e)
					{
						Console.WriteLine( "[Prof-It] Could not convert " + sf.FileName + ": " + e.Message );
					}
				}
			}
			cp.CompilerOptions = compilerOptions;
			cp.ReferencedAssemblies.Add( SystemInfo.ExeDirectory + "/at.quaralio.cyveto.ProfIt.Runtime.dll" );
			// The runtime library is copied beside the output, overwriting any older copy, so the
			// built assembly can load the Incrementor at run time.
			File.Copy( SystemInfo.ExeDirectory + "/at.quaralio.cyveto.ProfIt.Runtime.dll", project.OutputDirectory + "/at.quaralio.cyveto.ProfIt.Runtime.dll", true );
			cp.ReferencedAssemblies.Add( "System.dll" );
			foreach (IReference r in project.References)
			{
				if (r is ProjectReference)
				{
					// A referenced project not yet built is compiled first; its whole output
					// directory is then copied into this project's directory.
					if (!((ProjectReference)r).Project.BuildExists)
					{
						Compile( ((ProjectReference)r).Project );
					}
					copyAllFiles( ((ProjectReference)r).Project, project );
				}
				else
				{
					// Only existing assemblies outside the global assembly cache whose path does
					// not contain "Microsoft" are copied locally, but every file reference is
					// added to the compiler.
					if (File.Exists( r.FileName ) && !Assembly.LoadFile( r.FileName ).GlobalAssemblyCache
							&& r.FileName.IndexOf( "Microsoft" ) < 0
						)
					{
						File.Copy(
							r.FileName,
							project.OutputDirectory + "/"
							+ FileUtility.ToShortFileName( r.FileName ), true );
					}
					cp.ReferencedAssemblies.Add( r.FileName );
				}
			}

			string[] files =
				Directory.GetFiles( project.OutputDirectory );
			foreach (string s in files)
			{
				if (s.EndsWith( "dll" ))
					cp.ReferencedAssemblies.Add( s );
			}

			// Generate output assembly
			cp.OutputAssembly = project.OutputFileName;

			count = 0;

			// Counts the files to compile so the array of sources or file names can be sized.
			foreach (SourceFile sf in project.Files)
			{
				if (sf.BuildAction == BuildAction.Compile)
				{
					count++;
				}
			}

			CompilerResults cr;
			string[] counterFiles =
				new String[ count ];
			count = 0;
			// Both branches call Generate on the files in project order, which fixes the order of
			// counter indexes.
			if (SystemInfo.CreateProfiledSourceFiles)
			{
				foreach (SourceFile sf in project.Files)
				{
					if (sf.BuildAction == BuildAction.Compile)
					{
						CodeGenerator.Generate( sf );
						counterFiles[ count++ ] = sf.FileName + "2";
					}
				}
				// In this mode Generate's return value is ignored and the compiler reads the
				// written "2" files.
				cr = comp.CompileAssemblyFromFileBatch( cp, counterFiles );
			}
			else
			{
				foreach (SourceFile sf in project.Files)
				{
					if (sf.BuildAction == BuildAction.Compile)
					{
						counterFiles[ count++ ] =
							CodeGenerator.Generate( sf );
					}
				}
				cr = comp.CompileAssemblyFromSourceBatch( cp, counterFiles );
			}


			if (cr.Errors.HasErrors)
			{
				// Only errors are printed; warnings are skipped.
				foreach (CompilerError ce in cr.Errors)
				{
					if (!ce.IsWarning)
						Console.WriteLine( ce.ToString( ) );
				}
			}
			else
			{
				Console.WriteLine( "[Prof-It] " + project.Name + " compiled successfully" );
				project.BuildExists =
					true;
			}
			return cr;
		}

		private static void copyAllFiles( Project source, Project dest )
		{
			// Copies every file of the source output directory flat into the destination,
			// overwriting existing files; a failure on one file is printed and the rest are still
			// copied.
			String[] files = Directory.GetFiles( source.OutputDirectory );
			String target ;
			foreach ( String file in files )
			{
				target = dest.OutputDirectory + "/" + FileUtility.ToShortFileName( file );
				try 
				{
					File.Copy( file, target, true ); }
				catch( Exception e )
				{
					Console.WriteLine( e ); 
				}
			}
		}
	}
}
