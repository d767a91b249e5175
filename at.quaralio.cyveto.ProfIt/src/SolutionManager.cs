/*
 * Creates, opens, closes, parses, builds, runs, stores and reads solutions as static operations
 * that share the static currentSolution field. Creating or opening a solution first closes any
 * open one, which can prompt the user to save it, and each change is announced through
 * PerformChanged. Opening can then import stored counters, depending on the ImportCounters flags.
 * Building parses every file and compiles only when no file failed, and running needs a successful
 * build. Storing writes the solution to a .csps file with a SoapFormatter, and reading restores it
 * with a ModelBinder.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Dialogs;
using at.quaralio.cyveto.ProfIt.Components;
using Action = at.quaralio.cyveto.ProfIt.Components.Action;
using at.quaralio.cyveto.ProfIt.Controls;
using at.quaralio.cyveto.ProfIt.Import;
using at.quaralio.cyveto.ProfIt.CodeGen;

using at.quaralio.cyveto.ProfIt.Coco;

namespace at.quaralio.cyveto.ProfIt
{
  /// <summary>
  /// This class etablishs an adapter between the plugin and the mechanisms for editing solutions, e.g. creating new solutions, running parsing, ...
  /// </summary>
  /// <remarks>
  /// See Solution Overview
  /// </remarks>
  public class SolutionManager : SolutionController
  {
    /// <summary>
    /// This creates a new solution
    /// </summary>
    public static void CreateNewSolution (Solution solution, bool addFiles)
    {
      // Closing goes through AskForStore, so the user can save the previous solution before it is
      // replaced.
      if (currentSolution != null)
      {
        CloseCurrentSolution();
      }
      // A new solution gets one project that carries the solution's name, sits in the solution
      // root with an empty relative directory, is built as a console application and is the start
      // project.
      Project project = new Project(solution.Name, solution);
      project.SetRelativeDirectory("");
      project.OutputType = OutputType.ConsoleApplication;
      solution.AddProject(project);
      solution.StartProject = project;

      if (addFiles)
      {
        addFilesToProject(project.RootPath, project);
      }

      // The field is set before the event is raised, so handlers of SolutionOpened already see the
      // new solution.
      currentSolution = solution;
      PerformChanged(Action.SolutionOpened, solution);
    }

    /// <summary>
    /// This method adds a new project.
    /// </summary>
    /// <param name="project">the project</param>
    /// <param name="path">the path of the root directory</param>
    public static void AddProject (Project project, string path, bool addFiles)
    {
      // Needs an open solution, because currentSolution is dereferenced without a null check.
      currentSolution.AddProject(project);
      if (addFiles)
      {
        addFilesToProject(path, project);
      }
      PerformChanged(Action.ProjectAdded, project);
    }

    /// <summary>
    /// Adds all files that can be found in the specified directory
    /// </summary>
    /// <param name="path">the path in which the method looks for files</param>
    /// <param name="project">the project to which the files are added</param>
    private static void addFilesToProject (string path, Project project)
    {
      // Works depth first: the .cs files of subdirectories are added before those of this
      // directory, so with sub/a.cs and b.cs, a.cs is added first.
      for (int i = 0; i < Directory.GetDirectories(path).Length; i++)
      {
        addFilesToProject(Directory.GetDirectories(path)[i], project);
      } // end for for subdirectories

      for (int i = 0; i < Directory.GetFiles(path, "*.cs").Length; i++)
      {
        project.AddFile(Directory.GetFiles(path, "*.cs")[i]);
      } // end for
    }

    /// <summary>
    /// Closes the current solution
    /// </summary>
    public static void CloseCurrentSolution ()
    {
      // The SolutionClosed event carries null, because no solution is current any more.
      AskForStore();
      currentSolution = null;
      PerformChanged(Action.SolutionClosed, null);
    }

    public static void OpenSolution (Solution solution)
    {
      if (currentSolution != null)
      {
        CloseCurrentSolution();
      }

      currentSolution = solution;

      // The solution goes on the list of recent solutions only if its .csps file already exists on
      // disk.
      if (File.Exists (GetStorePath(solution)))
      {
        // register solution as last opened solution
        Configuration.AddSolution (GetStorePath(solution));
      }

      // Opening is announced before any counter import, so listeners see the solution even when
      // the import stops early.
      PerformChanged(Action.SolutionOpened, solution);

      // The flags are bits. For example, AskMe (8) & None (4) is 0, so the import goes ahead,
      // while a setting that holds None (4) skips it.
      if ((Configuration.ImportCountersStrategy & ImportCounters.None) == 0)
      {
        ProfilingResult profilingResult = CounterConverter.LoadCounters (currentSolution);
        // If no counters load, or they do not match the solution, the method returns without
        // importing.
        if (profilingResult == null || !solution.CheckCounters(profilingResult))
        {
          return;
        }

        // Starts at None, so cancelling the dialog imports nothing.
        ImportCounters importCountersStrategy = ImportCounters.None;

        profilingResult.CalculateStatisticalValues();
      
        if ((Configuration.ImportCountersStrategy & ImportCounters.AskMe) != 0)
        {
          ImportCountersDialog dialog = new ImportCountersDialog(profilingResult);
          dialog.ShowDialog();
          if (dialog.DialogResult == DialogResult.OK)
          {
            // When the user turns off AskAgain, the chosen strategy is saved and the dialog is
            // skipped on later opens.
            if (!dialog.AskAgain)
            {
              Configuration.ImportCountersStrategy = dialog.Strategy;
            }
            importCountersStrategy = dialog.Strategy;
          }
        }
        else
        {
          importCountersStrategy = Configuration.ImportCountersStrategy;
        }

        // if import yes
        if ((importCountersStrategy & (ImportCounters.All | ImportCounters.Reset)) != 0)
        {
          if ((importCountersStrategy & ImportCounters.Reset)  != 0)
          {
            profilingResult.ResetCounters();
            Console.WriteLine("Counters have been reset to 0.");
          }
          ImportProfilingResults (profilingResult);
          Console.WriteLine("Counters from "+ profilingResult.LastModification.ToString() +" have been imported");
        }
      }
    }
    
    /// <summary>
    /// Does nothing when ReadSolution returns null, either because the file is missing or because
    /// it could not be deserialized.
    /// </summary>
    public static void OpenSolution (string path)
    {
      Solution solution = ReadSolution(path);
      if (solution != null)
      {
        OpenSolution(solution);
      }
    }
  
    #region parsing solutions

    /// <summary>
    /// Tries every file even after errors, then updates the profiling result once. It returns true
    /// only when no file failed.
    /// </summary>
    public static bool ParseSolution ()
    {
      int errorCounter = 0;

      DateTime startTime = DateTime.Now;
      // start or restart parsing
      foreach (Project project in SolutionController.CurrentSolution.Projects)
      {
        Console.WriteLine("[Prof-It] Parsing project '" + project.Name + "'");

        foreach (SourceFile sourceFile in project.Files)
        {
          // notify is false, so listeners are updated once after the loop instead of once per
          // file.
          if (!ParseFile (sourceFile, false))
          {
            errorCounter ++;
          }
        }
      }
      TimeSpan span = DateTime.Now - startTime;
      Console.WriteLine("[Prof-It] Parsing took " + span.TotalSeconds + " seconds");
      Console.WriteLine("[Prof-It] Found errors in " + errorCounter + " files.");
      SolutionController.UpdateProfilingResult();

      return errorCounter == 0;
    }

    /// <summary>
    /// Returns false for a missing file or for parse errors. Files that are not profiled, or need
    /// no parsing, count as success.
    /// </summary>
    public static bool ParseFile (SourceFile file, bool notify)
    {
      // check if file has been deleted or doesn't exist yet ...
      if (!File.Exists(file.FileName))
      {
        Console.WriteLine ("   Could not find + '" + file.FileName + "'");
        return false;
      }
      if (file.Profile && file.IsParsingNecessary)
      {
        CounterCollection counterCollection = Parser.Parse(file.FileName);
        // Errors.count is read right after Parser.Parse, and only 0 counts as success. On failure
        // the file keeps its old counters.
        if (Errors.count == 0)
        {
          // The parse time is stamped and empty blocks are removed before the collection is handed
          // to the file.
          counterCollection.LastParseTime = DateTime.Now;
          counterCollection.RemoveEmptyBlocks();
          file.SetCounters(counterCollection);
          Console.WriteLine("   parsing " + FileUtility.ToShortFileName(file.FileName) + ". found " + file.Counters.blocks.Count + " blocks"); 
        }
        else
        {
          Console.WriteLine ("   error(s) in " + FileUtility.ToShortFileName (file.FileName));
          return false;
        }
      }

      if (notify)
      {
        // notify listeners that there is a parse result available
        SolutionController.UpdateProfilingResult(file); 
      }

      return true;
    }

    #endregion

    #region building and running
    
    /// <summary>
    /// This method builds the solution.
    /// </summary>
    /// <returns>true if everything went well</returns>
    public static bool BuildSolution ()
    {
      // The && short-circuits, so compiling happens only when every file parsed without errors.
      return ParseSolution() && Compiler.Compile (SolutionController.CurrentSolution);
    }
    
    /// <summary>
    /// Runs the solution and reloads the counter info when they have been changed
    /// </summary>
    public static bool RunSolution (EventHandler reloadBlocks, EventHandler processExited)
    {
      // If the build fails, nothing runs and false is returned.
      if (BuildSolution ())
      {
        // ask to reset counters to zero
        if ((Configuration.ResetCountersStrategy & at.quaralio.cyveto.ProfIt.ResetCounters.AskMe) != 0 && 
          SolutionController.CurrentSolution.GetLastProfilingResult() != null 
          && SolutionController.CurrentSolution.GetLastProfilingResult().MaximumCounter > 0)
        {
          DialogProvider.ShowResetCountersDialog();
        }
        if ((Configuration.ResetCountersStrategy & at.quaralio.cyveto.ProfIt.ResetCounters.Always) != 0)
        {
          SolutionController.ResetCounters();
        }

        // The dialog appears only when the solution is set to ask and actually needs start
        // parameters.
        if (SolutionController.CurrentSolution.AskForStartParameters && SolutionController.CurrentSolution.RequiresStartParameters())
        {
          DialogProvider.ShowStartParametersDialog();
        }
        
        ProcessStarter starter = new ProcessStarter ();
        
        // Both handlers are attached before RunSolution, so they are in place when the starter
        // raises its events.
        starter.CounterFileChanged += reloadBlocks;
        starter.ProcessExited += processExited;

        starter.RunSolution (SolutionController.CurrentSolution);
        return true;
      }
      return false;
    }

    #endregion
    #region loading and storing
    /// <summary>
    /// This method asks the user to safe an open solution.
    /// </summary>
    public static void AskForStore ()
    {
      // With no open solution there is nothing to save.
      if (SolutionController.CurrentSolution == null)
      {
        return;
      }
      StoreSolutionDialog dialog = new StoreSolutionDialog (GetStorePath (SolutionController.CurrentSolution));
      // The dialog is created in any case but shown only when the solution has unsaved changes,
      // because of the short-circuiting &&.
      if (SolutionController.CurrentSolution.Changed && dialog.ShowDialog() == DialogResult.OK)
      {
        StoreSolution();
      }
    }

    /// <summary>
    /// This methods stores the solution.
    /// -> serialization
    /// </summary>
    public static void StoreSolution ()
    {
      // Overwrites the .csps file at GetStorePath. On any exception the user gets a message box,
      // and the finally block closes the stream.
      if (currentSolution != null)
      {
        FileStream stream = null;
        try
        {
          string filename = GetStorePath (SolutionController.CurrentSolution);

          // serialize solution
          stream = File.Create (filename);
          SoapFormatter formatter = new SoapFormatter();
          formatter.Serialize (stream, SolutionController.CurrentSolution);		
          stream.Close();
          // Changed is cleared, the path is registered and the event is raised only after the
          // write has succeeded.
          currentSolution.Changed = false;

          Configuration.AddSolution (filename);
          SolutionController.PerformChanged (Action.SolutionSaved, currentSolution);
        }
        catch (Exception e)
        {
          MessageBox.Show("Could not store solution " + currentSolution.Name + ": " + e.Message);
        }
        finally
        {
          if (stream != null)
          {
            stream.Close();
          }
        }
      }
    }

    #endregion
    #region event handlers

    /// <summary>
    /// Passes the change on as an event that carries no solution.
    /// </summary>
    public static void RangedColorsChanged ()
    {
      PerformChanged (Action.RangedColorsChanged, null);
    }

    #endregion

    #region static members
    /// <summary>
    /// Returns null when the file is missing or cannot be deserialized, and the exception's stack
    /// trace is written to the console.
    /// </summary>
    public static Solution ReadSolution (string fileName)
    {
      if (!File.Exists (fileName))
      {
        return null;
      }
				
      FileStream stream = File.OpenRead (fileName);
      SoapFormatter formatter = new SoapFormatter();
      // The formatter consults ModelBinder to resolve the type names it reads during Deserialize.
      formatter.Binder = new ModelBinder();
      Solution solution = null;
      try
      {
        solution = (Solution) formatter.Deserialize (stream);
      }
      catch (Exception e)
      {
        Console.WriteLine (e.StackTrace);
        Console.WriteLine("Could not read solution in file '" + fileName + "'.");
        Console.WriteLine("Maybe it has been created with an older version of Prof-It");
        stream.Close();
        return null;
      }
      finally
      {
        stream.Close();
      }

      if (solution != null)
      {
        // RootPath is taken from the directory of the file that was read, and replaces the stored
        // value.
        solution.RootPath = FileUtility.GetPath (fileName);
        return solution;
      }

      return null;
    }

    /// <summary>
    /// For example, RootPath "root" and Name "Demo" give "root\Demo.csps" before FormatPath.
    /// </summary>
    internal static string GetStorePath (Solution solution)
    {
      return FileUtility.FormatPath (solution.RootPath + "\\" + solution.Name + ".csps");
    }
    #endregion
  }
  /// <summary>
  /// The values are single bits so that they can be combined, and OpenSolution tests them with
  /// &amp;.
  /// </summary>
  public enum ImportCounters
  {
    All = 1,
    Reset = 2,
    None = 4,
    AskMe = 8
  }
  /// <summary>
  /// These are bits as well. In this file RunSolution tests only Always and AskMe.
  /// </summary>
  public enum ResetCounters
  {
    Always = 1,
    Never = 2,
    AskMe = 4
  }

  public enum Tables
  {
    Blocks,
    Methods,
    Classes
  }
}
