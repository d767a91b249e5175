/*
 * Runs a solution's built executable on a background thread. RunSolution saves the counter files
 * and then start() launches the process. The process either runs in its own window through the
 * shell or runs hidden, with its standard output echoed line by line to the console. When it
 * exits, the handler raises CounterFileChanged and then ProcessExited. The process is kept in a
 * static field, so KillCurrentProcess acts on the one started last.
 */
using System;
using System.IO;

using System.Diagnostics;
using at.quaralio.cyveto.ProfIt.Components;
using System.Threading;

namespace at.quaralio.cyveto.ProfIt.CodeGen
{
	public class ProcessStarter
	{
		private Solution solution;
		private static Process currentProcess;
		
		public ProcessStarter( )
		{
		}

		private void start( )
		{
			Console.WriteLine( "[Profiler] Starting solution '" + solution.ExecutableFileName + "'" );

			currentProcess = new Process( );

			currentProcess.StartInfo.FileName = solution.ExecutableFileName;
			// Output can only be redirected without the shell, so these settings are the opposite
			// of each other.
			currentProcess.StartInfo.UseShellExecute = solution.ExecuteInOwnWindow;
			currentProcess.StartInfo.RedirectStandardOutput = !solution.ExecuteInOwnWindow;
			currentProcess.StartInfo.RedirectStandardInput = false;
			currentProcess.StartInfo.Arguments = solution.StartParameters;
			currentProcess.StartInfo.CreateNoWindow = !solution.ExecuteInOwnWindow;
			currentProcess.Exited += new EventHandler( this.p_Exited );
			currentProcess.EnableRaisingEvents = true;

			Console.WriteLine( "[Prof-It] Working Directory is " + solution.StartProject.WorkingDirectory );
			currentProcess.StartInfo.WorkingDirectory = solution.StartProject.WorkingDirectory;
			// RunSolution has already saved the counters, so here they are written again only if
			// either file is missing.
			if (!File.Exists(solution.CounterFileName)||!File.Exists(solution.BlocksFileName))
			{
				CounterConverter.StoreCounters(solution);
			}
			currentProcess.Start( );

			String s = null;
			if (currentProcess.StartInfo.RedirectStandardOutput)
			{
				// ReadLine blocks until a line arrives and returns null at end of stream, so this
				// thread lives as long as the process's output stays open.
				while ((s = currentProcess.StandardOutput.ReadLine( )) != null)
				{
					Console.WriteLine( s );
				}
			}

		}

		public void RunSolution( Solution solution )
		{
			this.solution = solution;

			// save Counters before execution
			CounterConverter.StoreCounters( solution );

			Thread t = new Thread( new ThreadStart( this.start ) );

			// A background thread does not keep the host process alive at shutdown.
			t.IsBackground = true;
			t.Start( );
		}

		public static void KillCurrentProcess( )
		{
			if (currentProcess != null)
				currentProcess.Kill( );
		}


		public event System.EventHandler CounterFileChanged;

		/// <summary>
		/// Process.Exited is raised on a thread pool thread, so both events reach their handlers
		/// off the caller's thread; CounterFileChanged gets null sender and arguments.
		/// </summary>
		private void p_Exited( object sender, System.EventArgs e )
		{
			CounterFileChanged( null, null );
			ProcessExited( sender, e );
		}
		public event EventHandler ProcessExited;
	}
}
