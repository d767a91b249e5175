/*
 * Hosts the program's real window on its own STA thread and gives tests helpers to reach its
 * private fields and handlers, activate menu items, read the output box, answer modal dialogs by
 * timer and open a stored demo solution. All tests share the one window, the static Configuration
 * and the current solution, so parallel runs are switched off for the assembly. Steps run on the
 * window thread through OnWindow, which turns an exception caught there into a failure of the
 * calling test. The class also tests console output, help and about, and creating, saving, closing
 * and reopening a solution.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using TD.SandBar;
using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Controls;
using at.quaralio.cyveto.ProfIt.Dialogs;
using at.quaralio.cyveto.ProfIt.Runtime;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace at.quaralio.cyveto.ProfIt.Tests
{
	/// <summary>
	/// The program's jobs, run in its one window under Xvfb. A dialog a job opens is answered
	/// by a timer, as a user would answer it.
	/// </summary>
	public class ProgramTest
	{
		/// <summary>
		/// Created once on first use of Window and shared by every test.
		/// </summary>
		private static Profiler profiler;

		/// <summary>
		/// Lets Window wait until the window's handle exists, so Invoke can be used.
		/// </summary>
		private static ManualResetEvent ready = new ManualResetEvent(false);

		/// <summary>
		/// The window, created and run on a thread of its own, as Main runs it.
		/// </summary>
		internal static Profiler Window
		{
			get
			{
				if (profiler == null)
				{
					Thread thread = new Thread(new ThreadStart(runWindow));
					thread.IsBackground = true;
					// WinForms needs an STA thread; a background thread does not keep the test
					// process alive.
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
					ready.WaitOne();
				}
				return profiler;
			}
		}

		private static void runWindow()
		{
			SystemInfo.ExeDirectory = FileUtility.GetPath(typeof(CounterArray).Assembly.Location);
			typeof(Profiler).GetField("splashScreen", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new SplashScreen());
			typeof(Profiler).GetField("startTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
			// The true argument allows a nonpublic constructor.
			profiler = (Profiler)Activator.CreateInstance(typeof(Profiler), true);
			// Console output goes to the window's nested writer, so Console.WriteLine ends up in
			// the output box.
			Console.SetOut((TextWriter)Activator.CreateInstance(typeof(Profiler).GetNestedType("OutputWriter", BindingFlags.NonPublic), new object[] { profiler }));
			// Reading Handle creates the window handle before Application.Run, so Invoke works as
			// soon as ready is set.
			profiler.Handle.ToString();
			Application.ThreadException += new ThreadExceptionEventHandler(threadException);
			ready.Set();
			Application.Run(profiler);
		}

		private static Exception windowException;

		/// <summary>
		/// An exception in an event of the window fails the test that runs, instead of a dialog
		/// that waits for a user.
		/// </summary>
		private static void threadException(object sender, ThreadExceptionEventArgs e)
		{
			windowException = e.Exception;
		}

		internal delegate void Step();

		/// <summary>
		/// Runs a test's steps on the window's thread.
		/// </summary>
		internal static void OnWindow(Step step)
		{
			// Invoke blocks until the step ends; the saved exception is cleared before rethrowing
			// so the next test starts without it.
			Window.Invoke(step);
			Exception e = windowException;
			windowException = null;
			if (e != null)
				throw new InvalidOperationException("failed on the window's thread", e);
		}

		/// <summary>
		/// Walks up the base types until the nonpublic instance field is found; an unknown name
		/// leads to an exception once no base type remains.
		/// </summary>
		internal static object Field(object o, string name)
		{
			Type type = o.GetType();
			while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				type = type.BaseType;
			return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		internal static void Call(object o, string method)
		{
			Call(o, method, null, EventArgs.Empty);
		}

		/// <summary>
		/// Event handlers take (sender, args), so the method is invoked with exactly those two
		/// arguments.
		/// </summary>
		internal static void Call(object o, string method, object sender, object args)
		{
			Type type = o.GetType();
			while (type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				type = type.BaseType;
			type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { sender, args });
		}

		internal static MenuButtonItem Item(string name)
		{
			return (MenuButtonItem)Field(Window, name);
		}

		internal static void Activate(string menuItem)
		{
			Item(menuItem).PerformActivate();
			// Lets messages posted by the handler be processed before the test checks the result.
			Application.DoEvents();
		}

		internal static string Output
		{
			get { return ((RichTextBox)Field(Window, "richTextBoxOutput")).Text; }
		}

		internal delegate void Answer(Form dialog);

		/// <summary>
		/// Answers the next dialog of a type once it is shown.
		/// </summary>
		internal class Answerer
		{
			private Type type;
			private Answer answer;
			/// <summary>
			/// A WinForms timer ticks on the window thread, also while a modal dialog runs its own
			/// loop.
			/// </summary>
			private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

			public Answerer(Type type, Answer answer)
			{
				this.type = type;
				this.answer = answer;
				timer.Interval = 50;
				timer.Tick += new EventHandler(tick);
				timer.Start();
			}

			private void tick(object sender, EventArgs e)
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType() == type && form.Visible)
					{
						// Stopped before answering, so each Answerer answers one dialog only;
						// answering again needs a new Answerer.
						timer.Stop();
						answer(form);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Check and radio buttons take a bool; any other control takes a string for its Text.
		/// </summary>
		internal static void Set(Form dialog, string control, object value)
		{
			object c = Field(dialog, control);
			if (c is CheckBox)
				((CheckBox)c).Checked = (bool)value;
			else if (c is RadioButton)
				((RadioButton)c).Checked = (bool)value;
			else
				((Control)c).Text = (string)value;
		}

		internal static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "profit-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		internal const string AppSource = "class App {\n static void Main() {\n  int s = 0;\n  for (int i = 0; i < 5; i++)\n   s += Lib.Twice(i);\n  if (s > 100) s = 0;\n  System.Console.WriteLine(\"sum \" + s);\n }\n}\n";
		internal const string LibSource = "class Lib {\n public static int Twice(int x) { return 2 * x; }\n}\n";

		/// <summary>
		/// A stored solution of one console project with two files, opened as from File > Open.
		/// </summary>
		internal static Solution OpenDemo()
		{
			return OpenDemo(AppSource);
		}

		/// <summary>
		/// The solution is stored and then opened from disk with imports set to None, so no import
		/// dialog appears. The result is the reopened current solution, not the local one.
		/// </summary>
		internal static Solution OpenDemo(string appSource)
		{
			Unchanged();
			string folder = NewFolder();
			File.WriteAllText(folder + "/App.cs", appSource);
			File.WriteAllText(folder + "/Lib.cs", LibSource);
			Solution solution = new Solution("Demo");
			solution.RootPath = folder;
			SolutionManager.CreateNewSolution(solution, true);
			solution.StartProject.AskForStartParameters = false;
			SolutionManager.StoreSolution();
			Configuration.ImportCountersStrategy = ImportCounters.None;
			SolutionManager.OpenSolution(folder + "/Demo.csps");
			Application.DoEvents();
			return SolutionController.CurrentSolution;
		}

		/// <summary>
		/// Leaves the current solution as stored, so that closing it asks nothing.
		/// </summary>
		internal static void Unchanged()
		{
			if (SolutionController.CurrentSolution != null)
				SolutionController.CurrentSolution.Changed = false;
		}

		internal static FileNode NodeOf(string name)
		{
			TreeView tree = (TreeView)Field(Field(Window, "solutionExplorer"), "treeView");
			// Looks only at the children of the first node below the first root node.
			foreach (TreeNode node in tree.Nodes[0].Nodes[0].Nodes)
			{
				if (node is FileNode && node.Text.StartsWith(name))
					return (FileNode)node;
			}
			return null;
		}

		internal static void OpenFile(string name)
		{
			object explorer = Field(Window, "solutionExplorer");
			((TreeView)Field(explorer, "treeView")).SelectedNode = NodeOf(name);
			// Selecting the node and calling the double-click handler opens the file.
			Call(explorer, "treeView_DoubleClick");
		}

		internal static void Run()
		{
			// Never keeps the reset dialog from appearing; RunAsIs leaves the current strategy as
			// it is.
			Configuration.ResetCountersStrategy = ResetCounters.Never;
			RunAsIs();
		}

		internal static void RunAsIs()
		{
			Activate("menuItemRun");
			DateTime end = DateTime.Now.AddSeconds(60);
			// Waits up to 60 seconds for Stop to be disabled and the exit message to be in the
			// output.
			while ((Item("menuItemStop").Enabled || Output.IndexOf("has exited") < 0) && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		[Fact]
		public void StartWritesConsoleToOutputAndKeepsSolutionJobsOff()
		{
			OnWindow(new Step(startWritesConsoleToOutputAndKeepsSolutionJobsOff));
		}

		private void startWritesConsoleToOutputAndKeepsSolutionJobsOff()
		{
			Unchanged();
			SolutionManager.CloseCurrentSolution();
			Assert.False(Item("menuItemRun").Enabled);
			Assert.False(Item("menuItemSaveSolution").Enabled);
			Console.WriteLine("hello from the console");
			// The window's writer puts "\n" after each line.
			Assert.Contains("hello from the console\n", Output);

			Activate("menuButtonHelp");
			Assert.Contains("ProfIt_UserManual.lnk", Output);
			new Answerer(typeof(AboutDialog), new Answer(CloseWithOK));
			Activate("menuItemAbout");
		}

		internal static void CloseWithOK(Form dialog)
		{
			dialog.DialogResult = DialogResult.OK;
		}

		private static string newSolutionFolder;

		private static void answerNewSolution(Form dialog)
		{
			// OK with no name and folder keeps the dialog open with its message
			((Button)Field(dialog, "buttonOK")).PerformClick();
			new Answerer(typeof(NewSolutionDialog), new Answer(answerNewSolutionFilled));
		}

		private static void answerNewSolutionFilled(Form dialog)
		{
			Assert.Equal("Please enter the name of the solution.", ((Label)Field(dialog, "labelError")).Text);
			Set(dialog, "textBoxName", "Created");
			Set(dialog, "textBoxFolder", newSolutionFolder);
			Set(dialog, "checkBoxAddFiles", true);
			((Button)Field(dialog, "buttonOK")).PerformClick();
		}

		private static string message;

		private static void answerMessage(Form dialog)
		{
			message = (string)Field(dialog, "msgbox_text");
			dialog.DialogResult = DialogResult.OK;
		}

		[Fact]
		public void NewSolutionSaveCloseAndOpenFromRecentList()
		{
			OnWindow(new Step(newSolutionSaveCloseAndOpenFromRecentList));
		}

		private void newSolutionSaveCloseAndOpenFromRecentList()
		{
			newSolutionFolder = NewFolder();
			Directory.CreateDirectory(newSolutionFolder + "/Sub");
			File.WriteAllText(newSolutionFolder + "/Sub/App.cs", AppSource);
			Unchanged();
			new Answerer(typeof(NewSolutionDialog), new Answer(answerNewSolution));
			Activate("menuItemNewSolution");
			Solution solution = SolutionController.CurrentSolution;
			Assert.Equal("Created", solution.Name);
			Assert.NotNull(solution.FindFile(newSolutionFolder + "/Sub/App.cs"));
			Assert.True(Item("menuItemSaveSolution").Enabled);

			// a solution that can't be written says so and stays to be saved
			Directory.CreateDirectory(newSolutionFolder + "/Created.csps");
			// MessageBox's own form type is found by name in the Forms assembly.
			new Answerer(typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm"), new Answer(answerMessage));
			Activate("menuItemSaveSolution");
			Assert.StartsWith("Could not store solution Created", message);
			Assert.True(Item("menuItemSaveSolution").Enabled);
			Directory.Delete(newSolutionFolder + "/Created.csps");

			Activate("menuItemSaveSolution");
			Assert.True(File.Exists(newSolutionFolder + "/Created.csps"));
			Assert.False(Item("menuItemSaveSolution").Enabled);
			Activate("menuItemCloseSolution");
			Assert.Null(SolutionController.CurrentSolution);

			MenuButtonItemCollection file = ((MenuBarItem)Field(Window, "menuItemFile")).MenuItems;
			// The recent entries sit just before the last item of the File menu, the most recent
			// first as "&1: ".
			MenuButtonItem recent = file[file.Count - 1 - Configuration.LastSolutions.Count];
			Assert.StartsWith("&1: ", recent.Text);
			Assert.EndsWith("/Created.csps", recent.Text);
			recent.PerformActivate();
			Assert.Equal("Created", SolutionController.CurrentSolution.Name);
			Assert.NotNull(SolutionController.CurrentSolution.FindFile(newSolutionFolder + "/Sub/App.cs"));
		}
	}
}
