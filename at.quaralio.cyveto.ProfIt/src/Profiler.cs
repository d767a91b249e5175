/*
 * Runs the main window of a source-code profiling tool. It builds the menus, a toolbar, an editor
 * area and docked side and bottom panels, and ties user commands to solution-manager, controller
 * and dialog calls that open, profile, build and run solutions. Main loads configuration, shows a
 * splash screen and creates the form, and only then redirects Console output through the nested
 * writer into the output box, marshalling calls from other threads onto the window thread. State
 * comes back through the solution controller's Changed event, whose handler resets menu items,
 * rebuilds the recent-solutions list and shows profiling results when parsing stops. During a run,
 * counter-file notifications reload and import counters on the window thread, and process exit
 * unlocks the commands.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using DockingSuite;
using TD.SandBar;

namespace at.quaralio.cyveto.ProfIt
{
	/// <summary>
	/// Summary description for Profiler.
	/// </summary>
	public class Profiler : System.Windows.Forms.Form
	{
		#region Variables

		private System.Windows.Forms.OpenFileDialog openFileDialog;

		private System.Windows.Forms.ImageList imageList;

		private DockingSuite.DockHost dockHostRight;
		private DockingSuite.DockHost dockHostBottom;
		private DockingSuite.DockControl dockControlOutput;
		private System.Windows.Forms.RichTextBox richTextBoxOutput;
		private at.quaralio.cyveto.ProfIt.Controls.PositionInfo statusBarPositionInfo;

		private DockingSuite.DockControl dockControlExplorer;
		private at.quaralio.cyveto.ProfIt.Controls.CSharpDocumentManager docManager;
		
		private System.Windows.Forms.StatusBar statusBar;
	
		private at.quaralio.cyveto.ProfIt.Controls.SolutionExplorer solutionExplorer;
		private System.Windows.Forms.StatusBarPanel statusBarPanelInfo;
		private TD.SandBar.ButtonItem buttonOpenSolution;
		private TD.SandBar.SandBarManager sandBarManager;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.MenuBar menuBar;
		private TD.SandBar.MenuBarItem menuItemFile;
		private TD.SandBar.MenuButtonItem menuItemOpenSolution;
		private TD.SandBar.MenuButtonItem menuItemCloseSolution;
		private TD.SandBar.MenuButtonItem menuItemExit;
		private TD.SandBar.MenuButtonItem menuItemParse;
		private TD.SandBar.MenuButtonItem menuItemBuild;
		private TD.SandBar.MenuButtonItem menuItemRun;
		private TD.SandBar.MenuButtonItem menuItemProjectProperties;
		private TD.SandBar.MenuBarItem menuItemWindow;
		private TD.SandBar.MenuBarItem menuItemHelp;
		private TD.SandBar.MenuButtonItem menuItemAbout;
		private TD.SandBar.ToolBar toolBar;
		private TD.SandBar.MenuBarItem menuItemProject;
		private TD.SandBar.ButtonItem buttonBlockSelection;
		private TD.SandBar.ButtonItem buttonRun;
		private TD.SandBar.MenuBarItem menuBarView;
		private at.quaralio.cyveto.ProfIt.Controls.BlockListView blockListBox;
		private DockingSuite.DockControl dockControlMethod;
		private at.quaralio.cyveto.ProfIt.Controls.MethodListView methodListBox;
		private TD.SandBar.ButtonItem buttonSaveSolution;
		private TD.SandBar.ButtonItem buttonNewSolution;
		private DockingSuite.DockControl dockControlBlocks;
		private TD.SandBar.MenuButtonItem menuItemSolutionExplorer;
		private TD.SandBar.MenuButtonItem menuItemBlocks;
		private TD.SandBar.MenuButtonItem menuItemOutput;
		private TD.SandBar.ButtonItem buttonActivateRangedColors;
		private TD.SandBar.MenuButtonItem menuItemMethods;
		private DockingSuite.DockControl dockControlClasses;
		private TD.SandBar.MenuButtonItem menuItemClasses;
		private TD.SandBar.MenuButtonItem menuItemCloseAllDocs;
		private TD.SandBar.ButtonItem buttonCtrMethods;
		private TD.SandBar.ButtonItem buttonCtrClasses;
		private TD.SandBar.ButtonItem buttonCtrBlocks;
		private TD.SandBar.MenuButtonItem menuButtonImportVS2003;
		private at.quaralio.cyveto.ProfIt.Controls.ClassListView classListBox;
		private DockingSuite.DockPanel dockPanelRight;
		private DockingSuite.DockPanel dockPanelBottom;
		private TD.SandBar.ButtonItem buttonExplorer;
		private TD.SandBar.ButtonItem buttonResetCounters;
		private TD.SandBar.ButtonItem buttonResetCountersOfCurrentFile;
		private TD.SandBar.MenuButtonItem menuItemResetCounters;
		private TD.SandBar.MenuButtonItem menuItemResetCountersOfFile;
		private TD.SandBar.MenuButtonItem menuItemBlockSelection;
		private TD.SandBar.MenuButtonItem menuButtonProfilerSettings;
		private DockingSuite.DockControl dockControlResults;
		private at.quaralio.cyveto.ProfIt.Controls.ProfilingResults profilingResults;
		private TD.SandBar.MenuButtonItem menuItemNewSolution;
		private TD.SandBar.MenuButtonItem menuItemAddProject;
		private TD.SandBar.MenuButtonItem menuItemParseFile;
		private TD.SandBar.MenuButtonItem menuItemResults;
		private TD.SandBar.MenuButtonItem menuButtonEditMarking;
		/// <summary>
		/// Shown in Main before the configuration is loaded and the form is built, and closed from
		/// Profiler_Layout.
		/// </summary>
		private static at.quaralio.cyveto.ProfIt.Controls.SplashScreen splashScreen;
		/// <summary>
		/// Set in Main just before the splash screen appears; Profiler_Layout measures the splash
		/// screen's minimum display time from it.
		/// </summary>
		private static DateTime startTime;
		private TD.SandBar.MenuButtonItem menuButtonActivateRangedColors;
		private TD.SandBar.ButtonItem buttonStop;
		private TD.SandBar.MenuButtonItem menuItemSaveSolution;
		private TD.SandBar.ButtonItem buttonParseFile;
		private TD.SandBar.ButtonItem buttonParse;
		private TD.SandBar.MenuButtonItem menuItemArrangeHorizontal;
		private TD.SandBar.MenuButtonItem menuItemArrangeVertical;
		private TD.SandBar.MenuButtonItem menuItemStop;
		private TD.SandBar.MenuButtonItem menuButtonHelp;

		/// <summary>
		/// Feeds Console output into the form's output box, appending a newline only for WriteLine.
		/// </summary>
		private class OutputWriter : TextWriter {
			/// <summary>
			/// The form that receives every piece of text; its writeOutput handles the hop to the
			/// window thread, so the writer itself does no marshalling.
			/// </summary>
			private Profiler profiler;

			public OutputWriter(Profiler profiler) {
				this.profiler = profiler;
			}

			/// <summary>
			/// TextWriter requires an encoding; the text never leaves the process as bytes here, so
			/// the system default is returned.
			/// </summary>
			public override System.Text.Encoding Encoding {
				get { return System.Text.Encoding.Default; }
			}

			public override void Write(string text) {
				profiler.writeOutput(text, false);
			}

			/// <summary>
			/// TextWriter's base overloads that write character arrays end up here, one call per
			/// character, so such output also reaches the box without a line break.
			/// </summary>
			public override void Write(char value) {
				profiler.writeOutput(value.ToString(), false);
			}

			/// <summary>
			/// Only this overload asks for a trailing newline. Output that arrives through the
			/// other overrides is appended as it stands.
			/// </summary>
			public override void WriteLine(string text) {
				profiler.writeOutput(text, true);
			}
		}

		// Components
		private System.ComponentModel.IContainer components;		

		#endregion

		/// <summary>
		/// Private, so Main is the only place that creates the window. All event wiring happens
		/// here, after InitializeComponent has created the controls it refers to.
		/// </summary>
		private Profiler()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			
			// Scrollable panel has difficulties with layout
			sandBarManager.ActiveRenderer = ToolBarRenderer.StandardRenderer.Standard;

			// Fill Event handler
			solutionExplorer.FileOpen += new EventHandler(fileOpenFromExplorer);
			// The form listens for every solution action so that it can update menu states, the
			// recent list and the results panel.
			at.quaralio.cyveto.ProfIt.Components.SolutionController.Changed += new at.quaralio.cyveto.ProfIt.Components.SolutionController.ChangedHandler(SolutionManager_Changed);
			// SolutionManager_Changed is registered before docManager, so the form updates its
			// menus before the document manager reacts.
			at.quaralio.cyveto.ProfIt.Components.SolutionController.Changed += new at.quaralio.cyveto.ProfIt.Components.SolutionController.ChangedHandler(docManager.SolutionChanged);
			// Each of the three list views selects a block in the editor when the user picks an
			// entry, and each is told the new file name whenever the focused document changes. The
			// form's own handler is added last and so runs after the lists have been updated.
			blockListBox.BlockChanged += new at.quaralio.cyveto.ProfIt.Controls.BlockChangedHandler(docManager.SelectBlock);
			docManager.SelectedDocumentChanged += new at.quaralio.cyveto.ProfIt.Controls.DocumentChangedHandler(blockListBox.SetFileToDisplay);
			methodListBox.BlockChanged += new at.quaralio.cyveto.ProfIt.Controls.BlockChangedHandler(docManager.SelectBlock);
			docManager.SelectedDocumentChanged += new at.quaralio.cyveto.ProfIt.Controls.DocumentChangedHandler(methodListBox.SetFileToDisplay);
			classListBox.BlockChanged += new at.quaralio.cyveto.ProfIt.Controls.BlockChangedHandler(docManager.SelectBlock);
			docManager.SelectedDocumentChanged += new at.quaralio.cyveto.ProfIt.Controls.DocumentChangedHandler(classListBox.SetFileToDisplay);
			docManager.SelectedDocumentChanged += new at.quaralio.cyveto.ProfIt.Controls.DocumentChangedHandler(docManager_SelectedDocumentChanged);

			// The menu check is the source of truth for block selection, and the designer sets it
			// to true while docManager starts as false.
			docManager.SelectBlocks = menuItemBlockSelection.Checked;
			// The menu check mirrors the stored setting, and
			// menuButtonActivateRangedColors_Activate later writes it back.
			menuButtonActivateRangedColors.Checked = Configuration.ColorRangesActive;

			// The handlers are not called for the state at startup, so this call brings menus and
			// document views into line with whatever solution is current before any event fires.
			SolutionManager_Changed(at.quaralio.cyveto.ProfIt.Components.Action.SolutionOpened, at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution);

			// Attached after setup, so the splash screen is closed from the form's own layout
			// passes rather than from Main.
			Layout += new LayoutEventHandler(Profiler_Layout);

			// Open project if specified on command line
			string [] args = Environment.GetCommandLineArgs();
			// args[0] holds the program path, so a real argument exists only when the length is
			// above 1.
			if ((args.Length > 1)) {
				if(File.Exists(args[1])) {
					// A missing file in args[1] is passed over silently.
					SolutionManager.OpenSolution(args[1]);
				}
				// The flag is read only from the last argument, and only when at least one
				// argument exists. When it is the only argument, args[1] is first checked as a
				// solution path.
				if (args[args.Length-1] == "cpsf=true"){
					// Set after any solution from the command line has been opened, so that
					// opening runs with the flag still at its previous value.
					at.quaralio.cyveto.ProfIt.Components.SystemInfo.CreateProfiledSourceFiles = true;
				}
			}

			// The startup call to SolutionManager_Changed above already rebuilt this list, and an
			// opened solution may rebuild it again. The removal loop makes repeated calls leave a
			// single set of entries.
			addLastSolutionMenuItems();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Profiler));
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelInfo = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPositionInfo = new at.quaralio.cyveto.ProfIt.Controls.PositionInfo();
			this.dockHostRight = new DockingSuite.DockHost();
			this.dockPanelRight = new DockingSuite.DockPanel();
			this.dockControlExplorer = new DockingSuite.DockControl();
			this.solutionExplorer = new at.quaralio.cyveto.ProfIt.Controls.SolutionExplorer();
			this.dockControlBlocks = new DockingSuite.DockControl();
			this.blockListBox = new at.quaralio.cyveto.ProfIt.Controls.BlockListView();
			this.dockControlMethod = new DockingSuite.DockControl();
			this.methodListBox = new at.quaralio.cyveto.ProfIt.Controls.MethodListView();
			this.dockControlClasses = new DockingSuite.DockControl();
			this.classListBox = new at.quaralio.cyveto.ProfIt.Controls.ClassListView();
			this.dockHostBottom = new DockingSuite.DockHost();
			this.dockPanelBottom = new DockingSuite.DockPanel();
			this.dockControlOutput = new DockingSuite.DockControl();
			this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
			this.dockControlResults = new DockingSuite.DockControl();
			this.profilingResults = new at.quaralio.cyveto.ProfIt.Controls.ProfilingResults();
			this.docManager = new at.quaralio.cyveto.ProfIt.Controls.CSharpDocumentManager();
			this.menuItemParse = new TD.SandBar.MenuButtonItem();
			this.buttonOpenSolution = new TD.SandBar.ButtonItem();
			this.menuItemOpenSolution = new TD.SandBar.MenuButtonItem();
			this.sandBarManager = new TD.SandBar.SandBarManager();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.menuBar = new TD.SandBar.MenuBar();
			this.menuItemFile = new TD.SandBar.MenuBarItem();
			this.menuItemNewSolution = new TD.SandBar.MenuButtonItem();
			this.menuItemSaveSolution = new TD.SandBar.MenuButtonItem();
			this.menuItemCloseSolution = new TD.SandBar.MenuButtonItem();
			this.menuItemAddProject = new TD.SandBar.MenuButtonItem();
			this.menuButtonImportVS2003 = new TD.SandBar.MenuButtonItem();
			this.menuItemExit = new TD.SandBar.MenuButtonItem();
			this.menuBarView = new TD.SandBar.MenuBarItem();
			this.menuItemBlockSelection = new TD.SandBar.MenuButtonItem();
			this.menuButtonActivateRangedColors = new TD.SandBar.MenuButtonItem();
			this.menuItemSolutionExplorer = new TD.SandBar.MenuButtonItem();
			this.menuItemBlocks = new TD.SandBar.MenuButtonItem();
			this.menuItemMethods = new TD.SandBar.MenuButtonItem();
			this.menuItemClasses = new TD.SandBar.MenuButtonItem();
			this.menuItemOutput = new TD.SandBar.MenuButtonItem();
			this.menuItemResults = new TD.SandBar.MenuButtonItem();
			this.menuButtonProfilerSettings = new TD.SandBar.MenuButtonItem();
			this.menuItemProject = new TD.SandBar.MenuBarItem();
			this.menuItemParseFile = new TD.SandBar.MenuButtonItem();
			this.menuItemBuild = new TD.SandBar.MenuButtonItem();
			this.menuItemRun = new TD.SandBar.MenuButtonItem();
			this.menuItemStop = new TD.SandBar.MenuButtonItem();
			this.menuItemResetCounters = new TD.SandBar.MenuButtonItem();
			this.menuItemResetCountersOfFile = new TD.SandBar.MenuButtonItem();
			this.menuItemProjectProperties = new TD.SandBar.MenuButtonItem();
			this.menuItemWindow = new TD.SandBar.MenuBarItem();
			this.menuItemArrangeHorizontal = new TD.SandBar.MenuButtonItem();
			this.menuItemArrangeVertical = new TD.SandBar.MenuButtonItem();
			this.menuItemCloseAllDocs = new TD.SandBar.MenuButtonItem();
			this.menuItemHelp = new TD.SandBar.MenuBarItem();
			this.menuButtonHelp = new TD.SandBar.MenuButtonItem();
			this.menuItemAbout = new TD.SandBar.MenuButtonItem();
			this.toolBar = new TD.SandBar.ToolBar();
			this.buttonNewSolution = new TD.SandBar.ButtonItem();
			this.buttonSaveSolution = new TD.SandBar.ButtonItem();
			this.buttonBlockSelection = new TD.SandBar.ButtonItem();
			this.buttonActivateRangedColors = new TD.SandBar.ButtonItem();
			this.buttonParseFile = new TD.SandBar.ButtonItem();
			this.buttonParse = new TD.SandBar.ButtonItem();
			this.buttonRun = new TD.SandBar.ButtonItem();
			this.buttonStop = new TD.SandBar.ButtonItem();
			this.buttonResetCountersOfCurrentFile = new TD.SandBar.ButtonItem();
			this.buttonResetCounters = new TD.SandBar.ButtonItem();
			this.buttonExplorer = new TD.SandBar.ButtonItem();
			this.buttonCtrBlocks = new TD.SandBar.ButtonItem();
			this.buttonCtrMethods = new TD.SandBar.ButtonItem();
			this.buttonCtrClasses = new TD.SandBar.ButtonItem();
			this.menuButtonEditMarking = new TD.SandBar.MenuButtonItem();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPositionInfo)).BeginInit();
			this.dockHostRight.SuspendLayout();
			this.dockPanelRight.SuspendLayout();
			this.dockControlExplorer.SuspendLayout();
			this.dockControlBlocks.SuspendLayout();
			this.dockControlMethod.SuspendLayout();
			this.dockControlClasses.SuspendLayout();
			this.dockHostBottom.SuspendLayout();
			this.dockPanelBottom.SuspendLayout();
			this.dockControlOutput.SuspendLayout();
			this.dockControlResults.SuspendLayout();
			this.topSandBarDock.SuspendLayout();
			this.SuspendLayout();
			// 
			// openFileDialog
			// 
			this.openFileDialog.DefaultExt = "*.cs, *.txt";
			this.openFileDialog.Title = "Open File";
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusBar
			// 
			this.statusBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusBar.Location = new System.Drawing.Point(0, 496);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanelInfo,
																						  this.statusBarPositionInfo});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(768, 22);
			this.statusBar.TabIndex = 5;
			// 
			// statusBarPanelInfo
			// 
			this.statusBarPanelInfo.Width = 500;
			// 
			// statusBarPositionInfo
			// 
			this.statusBarPositionInfo.MinWidth = 100;
			this.statusBarPositionInfo.Width = 150;
			// 
			// dockHostRight
			// 
			this.dockHostRight.Controls.Add(this.dockPanelRight);
			this.dockHostRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.dockHostRight.Location = new System.Drawing.Point(512, 50);
			this.dockHostRight.MaximumSize = 600;
			this.dockHostRight.Name = "dockHostRight";
			this.dockHostRight.Size = new System.Drawing.Size(256, 446);
			this.dockHostRight.TabIndex = 6;
			// 
			// dockPanelRight
			// 
			this.dockPanelRight.AutoHide = false;
			this.dockPanelRight.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.dockControlExplorer,
																						 this.dockControlBlocks,
																						 this.dockControlMethod,
																						 this.dockControlClasses});
			this.dockPanelRight.DockedHeight = 446;
			this.dockPanelRight.DockedWidth = 0;
			this.dockPanelRight.Location = new System.Drawing.Point(4, 0);
			this.dockPanelRight.Name = "dockPanelRight";
			this.dockPanelRight.SelectedTab = this.dockControlExplorer;
			this.dockPanelRight.Size = new System.Drawing.Size(252, 446);
			this.dockPanelRight.TabIndex = 0;
			this.dockPanelRight.Text = "Docked Panel";
			// 
			// dockControlExplorer
			// 
			this.dockControlExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dockControlExplorer.Controls.Add(this.solutionExplorer);
			this.dockControlExplorer.Guid = new System.Guid("69886cfa-e452-4c6c-9cde-a833741167c9");
			this.dockControlExplorer.Location = new System.Drawing.Point(0, 20);
			this.dockControlExplorer.Name = "dockControlExplorer";
			this.dockControlExplorer.PrimaryControl = null;
			this.dockControlExplorer.Size = new System.Drawing.Size(252, 403);
			this.dockControlExplorer.TabImage = ((System.Drawing.Image)(resources.GetObject("dockControlExplorer.TabImage")));
			this.dockControlExplorer.TabIndex = 0;
			this.dockControlExplorer.Text = "Explorer";
			// 
			// solutionExplorer
			// 
			this.solutionExplorer.Cursor = System.Windows.Forms.Cursors.Default;
			this.solutionExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.solutionExplorer.Location = new System.Drawing.Point(0, 0);
			this.solutionExplorer.Name = "solutionExplorer";
			this.solutionExplorer.Size = new System.Drawing.Size(252, 403);
			this.solutionExplorer.TabIndex = 0;
			// 
			// dockControlBlocks
			// 
			this.dockControlBlocks.Controls.Add(this.blockListBox);
			this.dockControlBlocks.Guid = new System.Guid("22191c34-730a-4913-8b7c-7457c215505d");
			this.dockControlBlocks.Location = new System.Drawing.Point(0, 20);
			this.dockControlBlocks.Name = "dockControlBlocks";
			this.dockControlBlocks.PrimaryControl = null;
			this.dockControlBlocks.Size = new System.Drawing.Size(252, 403);
			this.dockControlBlocks.TabImage = ((System.Drawing.Image)(resources.GetObject("dockControlBlocks.TabImage")));
			this.dockControlBlocks.TabIndex = 2;
			this.dockControlBlocks.Text = "Blocks";
			// 
			// blockListBox
			// 
			this.blockListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.blockListBox.Location = new System.Drawing.Point(0, 0);
			this.blockListBox.Name = "blockListBox";
			this.blockListBox.Size = new System.Drawing.Size(252, 403);
			this.blockListBox.TabIndex = 0;
			// 
			// dockControlMethod
			// 
			this.dockControlMethod.Controls.Add(this.methodListBox);
			this.dockControlMethod.Guid = new System.Guid("b3aa256c-622f-4d5c-ac73-7922cec75a40");
			this.dockControlMethod.Location = new System.Drawing.Point(0, 20);
			this.dockControlMethod.Name = "dockControlMethod";
			this.dockControlMethod.PrimaryControl = null;
			this.dockControlMethod.Size = new System.Drawing.Size(252, 403);
			this.dockControlMethod.TabImage = ((System.Drawing.Image)(resources.GetObject("dockControlMethod.TabImage")));
			this.dockControlMethod.TabIndex = 3;
			this.dockControlMethod.Text = "Methods";
			// 
			// methodListBox
			// 
			this.methodListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.methodListBox.Location = new System.Drawing.Point(0, 0);
			this.methodListBox.Name = "methodListBox";
			this.methodListBox.Size = new System.Drawing.Size(252, 403);
			this.methodListBox.TabIndex = 0;
			// 
			// dockControlClasses
			// 
			this.dockControlClasses.Controls.Add(this.classListBox);
			this.dockControlClasses.Guid = new System.Guid("05aa1e69-a933-483d-bd10-e2f279d961cd");
			this.dockControlClasses.Location = new System.Drawing.Point(0, 20);
			this.dockControlClasses.Name = "dockControlClasses";
			this.dockControlClasses.PrimaryControl = null;
			this.dockControlClasses.Size = new System.Drawing.Size(252, 403);
			this.dockControlClasses.TabImage = ((System.Drawing.Image)(resources.GetObject("dockControlClasses.TabImage")));
			this.dockControlClasses.TabIndex = 4;
			this.dockControlClasses.Text = "Classes";
			// 
			// classListBox
			// 
			this.classListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.classListBox.Location = new System.Drawing.Point(0, 0);
			this.classListBox.Name = "classListBox";
			this.classListBox.Size = new System.Drawing.Size(252, 403);
			this.classListBox.TabIndex = 0;
			// 
			// dockHostBottom
			// 
			this.dockHostBottom.Controls.Add(this.dockPanelBottom);
			this.dockHostBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dockHostBottom.Location = new System.Drawing.Point(0, 344);
			this.dockHostBottom.Name = "dockHostBottom";
			this.dockHostBottom.Size = new System.Drawing.Size(512, 152);
			this.dockHostBottom.TabIndex = 7;
			// 
			// dockPanelBottom
			// 
			this.dockPanelBottom.AutoHide = false;
			this.dockPanelBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.dockControlOutput,
																						  this.dockControlResults});
			this.dockPanelBottom.DockedHeight = 300;
			this.dockPanelBottom.DockedWidth = 512;
			this.dockPanelBottom.Location = new System.Drawing.Point(0, 4);
			this.dockPanelBottom.Name = "dockPanelBottom";
			this.dockPanelBottom.SelectedTab = this.dockControlOutput;
			this.dockPanelBottom.Size = new System.Drawing.Size(512, 148);
			this.dockPanelBottom.TabIndex = 0;
			this.dockPanelBottom.Text = "Docked Panel";
			// 
			// dockControlOutput
			// 
			this.dockControlOutput.Controls.Add(this.richTextBoxOutput);
			this.dockControlOutput.Guid = new System.Guid("6704e9d5-6efe-4d7b-8857-d3a9f7d756b6");
			this.dockControlOutput.Location = new System.Drawing.Point(0, 20);
			this.dockControlOutput.Name = "dockControlOutput";
			this.dockControlOutput.PrimaryControl = null;
			this.dockControlOutput.Size = new System.Drawing.Size(512, 105);
			this.dockControlOutput.TabImage = ((System.Drawing.Image)(resources.GetObject("dockControlOutput.TabImage")));
			this.dockControlOutput.TabIndex = 0;
			this.dockControlOutput.Text = "Output";
			// 
			// richTextBoxOutput
			// 
			this.richTextBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxOutput.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTextBoxOutput.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxOutput.Name = "richTextBoxOutput";
			this.richTextBoxOutput.Size = new System.Drawing.Size(512, 105);
			this.richTextBoxOutput.TabIndex = 0;
			this.richTextBoxOutput.Text = "";
			// 
			// dockControlResults
			// 
			this.dockControlResults.Controls.Add(this.profilingResults);
			this.dockControlResults.Guid = new System.Guid("f5503405-de4a-401b-9073-0eec8953c6e8");
			this.dockControlResults.Location = new System.Drawing.Point(0, 20);
			this.dockControlResults.Name = "dockControlResults";
			this.dockControlResults.PrimaryControl = null;
			this.dockControlResults.Size = new System.Drawing.Size(512, 105);
			this.dockControlResults.TabImage = null;
			this.dockControlResults.TabIndex = 1;
			this.dockControlResults.Text = "Profiling results";
			// 
			// profilingResults
			// 
			this.profilingResults.Location = new System.Drawing.Point(0, 0);
			this.profilingResults.Name = "profilingResults";
			this.profilingResults.Size = new System.Drawing.Size(216, 112);
			this.profilingResults.TabIndex = 0;
			this.profilingResults.Visible = false;
			// 
			// docManager
			// 
			this.docManager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.docManager.FocusedDocument = null;
			this.docManager.Location = new System.Drawing.Point(0, 50);
			this.docManager.Name = "docManager";
			this.docManager.SelectBlocks = false;
			this.docManager.Size = new System.Drawing.Size(512, 294);
			this.docManager.TabIndex = 8;
			// 
			// menuItemParse
			// 
			this.menuItemParse.BeginGroup = true;
			this.menuItemParse.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlShiftP));
			this.menuItemParse.Text = "Profile Solution";
			this.menuItemParse.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemParse_Click);
			// 
			// buttonOpenSolution
			// 
			this.buttonOpenSolution.BuddyMenu = this.menuItemOpenSolution;
			this.buttonOpenSolution.ImageIndex = 8;
			this.buttonOpenSolution.ToolTipText = "Open Solution";
			// 
			// menuItemOpenSolution
			// 
			this.menuItemOpenSolution.BeginGroup = true;
			this.menuItemOpenSolution.ImageIndex = 8;
			this.menuItemOpenSolution.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlO));
			this.menuItemOpenSolution.Text = "Open Solution";
			this.menuItemOpenSolution.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemOpenSolution_Click);
			// 
			// sandBarManager
			// 
			this.sandBarManager.BottomContainer = this.bottomSandBarDock;
			this.sandBarManager.LeftContainer = this.leftSandBarDock;
			this.sandBarManager.OwnerForm = this;
			this.sandBarManager.RightContainer = this.rightSandBarDock;
			this.sandBarManager.TopContainer = this.topSandBarDock;
			// 
			// bottomSandBarDock
			// 
			this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSandBarDock.Location = new System.Drawing.Point(0, 518);
			this.bottomSandBarDock.Manager = this.sandBarManager;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			this.bottomSandBarDock.Size = new System.Drawing.Size(768, 0);
			this.bottomSandBarDock.TabIndex = 12;
			// 
			// leftSandBarDock
			// 
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Location = new System.Drawing.Point(0, 50);
			this.leftSandBarDock.Manager = this.sandBarManager;
			this.leftSandBarDock.Name = "leftSandBarDock";
			this.leftSandBarDock.Size = new System.Drawing.Size(0, 468);
			this.leftSandBarDock.TabIndex = 10;
			// 
			// rightSandBarDock
			// 
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Location = new System.Drawing.Point(768, 50);
			this.rightSandBarDock.Manager = this.sandBarManager;
			this.rightSandBarDock.Name = "rightSandBarDock";
			this.rightSandBarDock.Size = new System.Drawing.Size(0, 468);
			this.rightSandBarDock.TabIndex = 11;
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.menuBar);
			this.topSandBarDock.Controls.Add(this.toolBar);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
			this.topSandBarDock.Manager = this.sandBarManager;
			this.topSandBarDock.Name = "topSandBarDock";
			this.topSandBarDock.Size = new System.Drawing.Size(768, 50);
			this.topSandBarDock.TabIndex = 13;
			// 
			// menuBar
			// 
			this.menuBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.menuItemFile,
																				this.menuBarView,
																				this.menuItemProject,
																				this.menuItemWindow,
																				this.menuItemHelp});
			this.menuBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuBar.Guid = new System.Guid("8209e89b-170b-489a-8a66-790c489317ed");
			this.menuBar.ImageList = this.imageList;
			this.menuBar.Location = new System.Drawing.Point(2, 0);
			this.menuBar.Name = "menuBar";
			this.menuBar.Size = new System.Drawing.Size(766, 24);
			this.menuBar.TabIndex = 0;
			// 
			// menuItemFile
			// 
			this.menuItemFile.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.menuItemNewSolution,
																					 this.menuItemOpenSolution,
																					 this.menuItemSaveSolution,
																					 this.menuItemCloseSolution,
																					 this.menuItemAddProject,
																					 this.menuButtonImportVS2003,
																					 this.menuItemExit});
			this.menuItemFile.Text = "&File";
			// 
			// menuItemNewSolution
			// 
			this.menuItemNewSolution.ImageIndex = 7;
			this.menuItemNewSolution.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlN));
			this.menuItemNewSolution.Text = "Create new Solution";
			this.menuItemNewSolution.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemNewSolution_Click);
			// 
			// menuItemSaveSolution
			// 
			this.menuItemSaveSolution.ImageIndex = 9;
			this.menuItemSaveSolution.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlS));
			this.menuItemSaveSolution.Text = "Save Solution";
			this.menuItemSaveSolution.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemSaveSolution_Activate);
			// 
			// menuItemCloseSolution
			// 
			this.menuItemCloseSolution.Text = "Close Solution";
			this.menuItemCloseSolution.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemCloseSolution_Click);
			// 
			// menuItemAddProject
			// 
			this.menuItemAddProject.BeginGroup = true;
			this.menuItemAddProject.Text = "Add Project";
			this.menuItemAddProject.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemAddProject_Activate);
			// 
			// menuButtonImportVS2003
			// 
			this.menuButtonImportVS2003.BeginGroup = true;
			this.menuButtonImportVS2003.ImageIndex = 5;
			this.menuButtonImportVS2003.Text = "Import Solution from Visual Studio .NET";
			this.menuButtonImportVS2003.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonImportVS2003_Activate);
			// 
			// menuItemExit
			// 
			this.menuItemExit.BeginGroup = true;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemExit_Click);
			// 
			// menuBarView
			// 
			this.menuBarView.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					this.menuItemBlockSelection,
																					this.menuButtonActivateRangedColors,
																					this.menuItemSolutionExplorer,
																					this.menuItemBlocks,
																					this.menuItemMethods,
																					this.menuItemClasses,
																					this.menuItemOutput,
																					this.menuItemResults,
																					this.menuButtonProfilerSettings});
			this.menuBarView.Text = "&View";
			// 
			// menuItemBlockSelection
			// 
			this.menuItemBlockSelection.Checked = true;
			this.menuItemBlockSelection.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlB));
			this.menuItemBlockSelection.Text = "Block selection";
			this.menuItemBlockSelection.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonBlockSelection_Activate);
			// 
			// menuButtonActivateRangedColors
			// 
			this.menuButtonActivateRangedColors.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlR));
			this.menuButtonActivateRangedColors.Text = "Frequency Ranges";
			this.menuButtonActivateRangedColors.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonActivateRangedColors_Activate);
			// 
			// menuItemSolutionExplorer
			// 
			this.menuItemSolutionExplorer.BeginGroup = true;
			this.menuItemSolutionExplorer.Text = "Solution Explorer";
			this.menuItemSolutionExplorer.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemSolutionExplorer_Activate);
			// 
			// menuItemBlocks
			// 
			this.menuItemBlocks.BeginGroup = true;
			this.menuItemBlocks.ImageIndex = 2;
			this.menuItemBlocks.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.Ctrl1));
			this.menuItemBlocks.Text = "Blocks";
			this.menuItemBlocks.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemBlocks_Activate);
			// 
			// menuItemMethods
			// 
			this.menuItemMethods.ImageIndex = 3;
			this.menuItemMethods.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.Ctrl2));
			this.menuItemMethods.Text = "Methods";
			this.menuItemMethods.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemMethods_Activate);
			// 
			// menuItemClasses
			// 
			this.menuItemClasses.ImageIndex = 4;
			this.menuItemClasses.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.Ctrl3));
			this.menuItemClasses.Text = "Classes";
			this.menuItemClasses.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemClasses_Activate);
			// 
			// menuItemOutput
			// 
			this.menuItemOutput.BeginGroup = true;
			this.menuItemOutput.Text = "Output";
			this.menuItemOutput.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemOutput_Activate);
			// 
			// menuItemResults
			// 
			this.menuItemResults.Text = "Profiling Results";
			this.menuItemResults.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemResults_Activate);
			// 
			// menuButtonProfilerSettings
			// 
			this.menuButtonProfilerSettings.BeginGroup = true;
			this.menuButtonProfilerSettings.Text = "Global settings";
			this.menuButtonProfilerSettings.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonProfilerSettings_Activate);
			// 
			// menuItemProject
			// 
			this.menuItemProject.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																						this.menuItemParseFile,
																						this.menuItemParse,
																						this.menuItemBuild,
																						this.menuItemRun,
																						this.menuItemStop,
																						this.menuItemResetCounters,
																						this.menuItemResetCountersOfFile,
																						this.menuItemProjectProperties});
			this.menuItemProject.Text = "&Project";
			// 
			// menuItemParseFile
			// 
			this.menuItemParseFile.Text = "Profile current File";
			this.menuItemParseFile.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonParseFile_Activate);
			// 
			// menuItemBuild
			// 
			this.menuItemBuild.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.CtrlShiftB));
			this.menuItemBuild.Text = "Build";
			this.menuItemBuild.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemBuild_Activate);
			// 
			// menuItemRun
			// 
			this.menuItemRun.ImageIndex = 0;
			this.menuItemRun.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.F5));
			this.menuItemRun.Text = "Run";
			this.menuItemRun.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemRun_Activate);
			// 
			// menuItemStop
			// 
			this.menuItemStop.ImageIndex = 1;
			this.menuItemStop.Text = "Stop";
			this.menuItemStop.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonStop_Activate);
			// 
			// menuItemResetCounters
			// 
			this.menuItemResetCounters.BeginGroup = true;
			this.menuItemResetCounters.ImageIndex = 10;
			this.menuItemResetCounters.Text = "Reset all Counters";
			this.menuItemResetCounters.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonResetCounters_Activate);
			// 
			// menuItemResetCountersOfFile
			// 
			this.menuItemResetCountersOfFile.ImageIndex = 11;
			this.menuItemResetCountersOfFile.Text = "Reset counters of current file";
			this.menuItemResetCountersOfFile.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonResetCountersOfFile_Activate);
			// 
			// menuItemProjectProperties
			// 
			this.menuItemProjectProperties.BeginGroup = true;
			this.menuItemProjectProperties.Text = "Properties";
			this.menuItemProjectProperties.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemProjectProperties_Activate);
			// 
			// menuItemWindow
			// 
			this.menuItemWindow.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																				   this.menuItemArrangeHorizontal,
																				   this.menuItemArrangeVertical,
																				   this.menuItemCloseAllDocs});
			this.menuItemWindow.Text = "&Window";
			// 
			// menuItemArrangeHorizontal
			// 
			this.menuItemArrangeHorizontal.Text = "Arrange Horizontal";
			this.menuItemArrangeHorizontal.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemArrangeHorizontal_Activate);
			// 
			// menuItemArrangeVertical
			// 
			this.menuItemArrangeVertical.Text = "Arrange Vertical";
			this.menuItemArrangeVertical.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemArrangeVertical_Activate);
			// 
			// menuItemCloseAllDocs
			// 
			this.menuItemCloseAllDocs.BeginGroup = true;
			this.menuItemCloseAllDocs.Text = "Close all documents";
			this.menuItemCloseAllDocs.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemCloseAllDocs_Activate);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.menuButtonHelp,
																					 this.menuItemAbout});
			this.menuItemHelp.Text = "&Help";
			// 
			// menuButtonHelp
			// 
			this.menuButtonHelp.Shortcut = ((System.Windows.Forms.Shortcut)(System.Windows.Forms.Shortcut.F1));
			this.menuButtonHelp.Text = "Help (PDF user manual)";
			this.menuButtonHelp.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonHelp_Activate);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.BeginGroup = true;
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuItemAbout_Activate);
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.buttonNewSolution,
																				this.buttonOpenSolution,
																				this.buttonSaveSolution,
																				this.buttonBlockSelection,
																				this.buttonActivateRangedColors,
																				this.buttonParseFile,
																				this.buttonParse,
																				this.buttonRun,
																				this.buttonStop,
																				this.buttonResetCountersOfCurrentFile,
																				this.buttonResetCounters,
																				this.buttonExplorer,
																				this.buttonCtrBlocks,
																				this.buttonCtrMethods,
																				this.buttonCtrClasses});
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar.DockLine = 1;
			this.toolBar.Guid = new System.Guid("ef0f7fd9-dec9-4ae1-a327-2d61a9466edf");
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(2, 24);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(403, 26);
			this.toolBar.TabIndex = 1;
			// 
			// buttonNewSolution
			// 
			this.buttonNewSolution.BuddyMenu = this.menuItemNewSolution;
			this.buttonNewSolution.ImageIndex = 7;
			this.buttonNewSolution.ToolTipText = "Create new Solution";
			// 
			// buttonSaveSolution
			// 
			this.buttonSaveSolution.BuddyMenu = this.menuItemSaveSolution;
			this.buttonSaveSolution.ImageIndex = 9;
			this.buttonSaveSolution.ToolTipText = "Solutions are saved automatically in this version";
			// 
			// buttonBlockSelection
			// 
			this.buttonBlockSelection.BeginGroup = true;
			this.buttonBlockSelection.BuddyMenu = this.menuItemBlockSelection;
			this.buttonBlockSelection.Checked = true;
			this.buttonBlockSelection.ImageIndex = 12;
			this.buttonBlockSelection.ToolTipText = "Activate marking of blocks";
			// 
			// buttonActivateRangedColors
			// 
			this.buttonActivateRangedColors.BuddyMenu = this.menuButtonActivateRangedColors;
			this.buttonActivateRangedColors.ImageIndex = 13;
			this.buttonActivateRangedColors.ToolTipText = "Activate Frequency Ranges";
			// 
			// buttonParseFile
			// 
			this.buttonParseFile.BeginGroup = true;
			this.buttonParseFile.BuddyMenu = this.menuItemParseFile;
			this.buttonParseFile.ImageIndex = 14;
			this.buttonParseFile.ToolTipText = "Profile current file";
			// 
			// buttonParse
			// 
			this.buttonParse.BuddyMenu = this.menuItemParse;
			this.buttonParse.ImageIndex = 15;
			this.buttonParse.ToolTipText = "Profile Solution";
			// 
			// buttonRun
			// 
			this.buttonRun.BeginGroup = true;
			this.buttonRun.BuddyMenu = this.menuItemRun;
			this.buttonRun.ImageIndex = 0;
			this.buttonRun.ToolTipText = "Run project";
			// 
			// buttonStop
			// 
			this.buttonStop.BuddyMenu = this.menuItemStop;
			this.buttonStop.ImageIndex = 1;
			this.buttonStop.ToolTipText = "Stop";
			// 
			// buttonResetCountersOfCurrentFile
			// 
			this.buttonResetCountersOfCurrentFile.BeginGroup = true;
			this.buttonResetCountersOfCurrentFile.BuddyMenu = this.menuItemResetCountersOfFile;
			this.buttonResetCountersOfCurrentFile.ImageIndex = 11;
			this.buttonResetCountersOfCurrentFile.ToolTipText = "Reset counters of current file";
			// 
			// buttonResetCounters
			// 
			this.buttonResetCounters.BuddyMenu = this.menuItemResetCounters;
			this.buttonResetCounters.ImageIndex = 10;
			this.buttonResetCounters.ToolTipText = "Reset all counters";
			// 
			// buttonExplorer
			// 
			this.buttonExplorer.BeginGroup = true;
			this.buttonExplorer.BuddyMenu = this.menuItemSolutionExplorer;
			this.buttonExplorer.ImageIndex = 6;
			this.buttonExplorer.ToolTipText = "Solution Explorer";
			// 
			// buttonCtrBlocks
			// 
			this.buttonCtrBlocks.BuddyMenu = this.menuItemBlocks;
			this.buttonCtrBlocks.ImageIndex = 2;
			this.buttonCtrBlocks.ToolTipText = "Blocks";
			// 
			// buttonCtrMethods
			// 
			this.buttonCtrMethods.BuddyMenu = this.menuItemMethods;
			this.buttonCtrMethods.ImageIndex = 3;
			this.buttonCtrMethods.ToolTipText = "Methods";
			// 
			// buttonCtrClasses
			// 
			this.buttonCtrClasses.BuddyMenu = this.menuItemClasses;
			this.buttonCtrClasses.ImageIndex = 4;
			this.buttonCtrClasses.ToolTipText = "Classes";
			// 
			// menuButtonEditMarking
			// 
			this.menuButtonEditMarking.BeginGroup = true;
			this.menuButtonEditMarking.ImageIndex = 16;
			this.menuButtonEditMarking.Text = "Colors";
			// 
			// Profiler
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(768, 518);
			this.Controls.Add(this.docManager);
			this.Controls.Add(this.dockHostBottom);
			this.Controls.Add(this.dockHostRight);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Profiler";
			this.Text = " Prof-It for C#";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Profiler_Closing);
			this.SizeChanged += new System.EventHandler(this.Profiler_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPositionInfo)).EndInit();
			this.dockHostRight.ResumeLayout(false);
			this.dockPanelRight.ResumeLayout(false);
			this.dockControlExplorer.ResumeLayout(false);
			this.dockControlBlocks.ResumeLayout(false);
			this.dockControlMethod.ResumeLayout(false);
			this.dockControlClasses.ResumeLayout(false);
			this.dockHostBottom.ResumeLayout(false);
			this.dockPanelBottom.ResumeLayout(false);
			this.dockControlOutput.ResumeLayout(false);
			this.dockControlResults.ResumeLayout(false);
			this.topSandBarDock.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Stores the directory of the running executable before anything else runs.
			at.quaralio.cyveto.ProfIt.Components.SystemInfo.ExeDirectory = at.quaralio.cyveto.ProfIt.Components.FileUtility.GetPath(System.Reflection.Assembly.GetEntryAssembly().Location);
			

			// Show Splash Screen      
			startTime = DateTime.Now;      	
			splashScreen = new at.quaralio.cyveto.ProfIt.Controls.SplashScreen();
			splashScreen.Show();

			// Configuration must be loaded before the form is built, since the constructor reads
			// ColorRangesActive and LastSolutions.
			Configuration.Load();

			// Anything the constructor writes to Console, for example while opening a command-line
			// solution, still goes to the original console, because the redirect comes after this
			// line.
			Profiler profiler = new Profiler();
			// From here on, all Console output lands in the output box. The redirect has to follow
			// the form's creation because the writer needs it.
			Console.SetOut(new OutputWriter(profiler));
			// Blocks in the message loop until the form closes.
			Application.Run(profiler);
		}

		/// <summary>
		/// Handler for the explorer's FileOpen event. The file is looked up by name in the current
		/// solution, not taken directly from the node.
		/// </summary>
		void fileOpenFromExplorer(object sender, EventArgs e) {	
			// The sender is assumed to be a FileNode; the event is wired only from the solution
			// explorer.
			string fileName = ((at.quaralio.cyveto.ProfIt.Controls.FileNode)sender).File.FileName;
			at.quaralio.cyveto.ProfIt.Components.SourceFile file = at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution.FindFile(fileName);
			// Only files belonging to the current solution can be opened.
			if(file == null) {
				statusBarPanelInfo.Text = "Could not open " + fileName + ". File is not included in the current solution.";
				return;
			}
			// The lines below treat docManager.FocusedDocument as the editor of this file.
			docManager.ShowDocument(file);	
			
			// The focused editor gets the handler once, however often it is opened, so the status
			// bar follows caret moves in that editor.
			docManager.FocusedDocument.TextBox.SelectionChanged -= new EventHandler(statusBarPositionInfo.Update);
			docManager.FocusedDocument.TextBox.SelectionChanged += new EventHandler(statusBarPositionInfo.Update);
			// Clears the position display for the newly shown editor.
			statusBarPositionInfo.Reset();
		}

		/// <summary>
		/// Rebuilds the recent-solution entries of the File menu from Configuration.LastSolutions.
		/// It runs at startup and after a solution is opened or saved.
		/// </summary>
		void addLastSolutionMenuItems() {
			// Strips the recent-solution entries added by an earlier call. They sit just above the
			// last item ("Exit") and are recognised by a ':' at index 2 of their text. Each time,
			// the item at Count-2 is examined, so the loop stops at the first fixed item, whose
			// third character is not ':'.
			while(menuItemFile.MenuItems[menuItemFile.MenuItems.Count - 2].Text[2] == ':') {
				menuItemFile.MenuItems.RemoveAt(menuItemFile.MenuItems.Count - 2);
			}
			
			// Entries are numbered from 1, and menuItemLastSolution_Activate reads that number
			// back. For example, the third path gets number 3 and maps back to index 2.
			int count = 1;
			foreach(string path in Configuration.LastSolutions) {
				MenuButtonItem item = new MenuButtonItem();
				// The removal loop and menuItemLastSolution_Activate both rely on this text having
				// the entry number at index 1 and ':' at index 2.
				item.Text = at.quaralio.cyveto.ProfIt.Components.FileUtility.ConvertPathToMenuItem(path, count++, 55, 5);
				// count has already been incremented for this item, so 2 marks the first entry.
				// Only that entry starts a new menu group.
				item.BeginGroup = (count == 2);
				// All entries share one handler, which tells them apart by the number in their
				// text.
				item.Activate += new MenuButtonItem.ActivateEventHandler(this.menuItemLastSolution_Activate);
				// Inserting at Count-1 keeps "Exit" last and keeps the entries in LastSolutions
				// order. This layout is what the removal loop above depends on.
				menuItemFile.MenuItems.Insert(menuItemFile.MenuItems.Count - 1, item);
			}	
		}

		/// <summary>
		/// Handles every solution-controller action and is also called once from the constructor.
		/// setButtonsEnabled runs before the switch, so the SolutionSaved and SolutionClosed cases
		/// can turn Save off again after it has been enabled.
		/// </summary>
		void SolutionManager_Changed(at.quaralio.cyveto.ProfIt.Components.Action action, Object eventObj) {
			// Cleared on every action so that old messages do not linger. The SolutionSaved case
			// below sets a new message afterwards.
			statusBarPanelInfo.Text = "";
			if (action == at.quaralio.cyveto.ProfIt.Components.Action.ParsingStopped) {
				// When parsing stops, the last profiling result is shown in the results panel.
				profilingResults.SetProfilingResults(at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution.GetLastProfilingResult());
				profilingResults.Visible = true;
			}

			bool solutionActive = (at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution != null);
			setButtonsEnabled(solutionActive);

			// With no solution left, editors, output and results are cleared and the file-level
			// actions are switched off.
			if(!solutionActive) {
				docManager.CloseAllDocuments();
				menuItemResetCountersOfFile.Enabled = false;
				richTextBoxOutput.Text = "";
				profilingResults.Visible = false;
			}
			
			if(action == at.quaralio.cyveto.ProfIt.Components.Action.SolutionOpened ||
				action == at.quaralio.cyveto.ProfIt.Components.Action.SolutionSaved) {
				// The recent-solutions list can change on open or save, so the menu is rebuilt
				// then.
				addLastSolutionMenuItems();
			}

			switch (action) {
				case at.quaralio.cyveto.ProfIt.Components.Action.SolutionCreated:
				case at.quaralio.cyveto.ProfIt.Components.Action.SolutionChanged:
				case at.quaralio.cyveto.ProfIt.Components.Action.ProjectAdded:
				case at.quaralio.cyveto.ProfIt.Components.Action.SolutionOpened:
				case at.quaralio.cyveto.ProfIt.Components.Action.MarkingsUpdated:
					// The solution is marked changed on every listed action except SolutionOpened.
					// On SolutionOpened, it is marked changed only when no stored copy exists at
					// the store path, so a freshly imported solution can still be saved.
					if ((at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution != null) &&
						(action != at.quaralio.cyveto.ProfIt.Components.Action.SolutionOpened || !System.IO.File.Exists(SolutionManager.GetStorePath(at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution)))) {
						// For example, MarkingsUpdated with a solution loaded sets Changed and
						// enables Save. With no solution loaded, the else branch breaks and Save
						// stays as setButtonsEnabled(false) left it.
						at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution.Changed = true;
						menuItemSaveSolution.Enabled = true;
					} else
						break;

					break;
				case at.quaralio.cyveto.ProfIt.Components.Action.SolutionSaved:				
					menuItemSaveSolution.Enabled = false;
					// Written after the clearing at the top of the method, so this message stays
					// visible.
					statusBarPanelInfo.Text = "Solution has been saved to " + SolutionManager.GetStorePath(at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution);
					break;
				case at.quaralio.cyveto.ProfIt.Components.Action.SolutionClosed:
					menuItemSaveSolution.Enabled = false;
					break;
			}
		}
		
		/// <summary>
		/// Switches the solution-level menu items together. It is called with false while a
		/// profiled process runs and with true when it exits.
		/// </summary>
		void setButtonsEnabled(bool enabled) {
			menuItemParse.Enabled = enabled;
			menuItemRun.Enabled = enabled;
			// Stop is disabled for both values of the flag; only a successful run or the exit
			// handler sets it.
			menuItemStop.Enabled = false;
			menuItemBuild.Enabled = enabled;
			menuItemCloseSolution.Enabled = enabled;
			menuItemResetCounters.Enabled = enabled;
			menuItemBlockSelection.Enabled = enabled;
			menuItemSaveSolution.Enabled = enabled;
			menuItemAddProject.Enabled = enabled;
			menuItemProjectProperties.Enabled = enabled;
		}
		
		
		/// <summary>
		/// newFileName is null when no document is selected. In that case both file-level items are
		/// disabled and the position display is cleared.
		/// </summary>
		void docManager_SelectedDocumentChanged(string newFileName) {
			bool isSolutionLoaded = at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution != null;
			bool isDocumentOpen = newFileName != null;
			// && short-circuits, so FindFile is reached only when a solution is loaded and a file
			// name is given.
			bool isProfiledFile  = isSolutionLoaded && isDocumentOpen 
			&& at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution.FindFile(newFileName).Profile; 

			menuItemResetCountersOfFile.Enabled = isProfiledFile;
			menuItemParseFile.Enabled = isProfiledFile;

			if(!isDocumentOpen) {			
				statusBarPositionInfo.Clear();
			}
		}

		/// <summary>
		/// Static because it runs through the static LoadCountersFromFile delegate. It reads the
		/// shared storedBlocks field that LoadCounters has just filled.
		/// </summary>
		static void ImportStoredBlocks() {
			// storedBlocks is replaced by whatever LoadCounters returns. A null result is reported
			// on the console instead of being imported.
			if (storedBlocks != null) {
				// Imports the counters into the current solution and returns the files to report.
				// Only a non-empty list opens a dialog.
				ArrayList changedFiles = at.quaralio.cyveto.ProfIt.Components.SolutionController.ImportProfilingResults
					(storedBlocks);
				// Files whose counters changed since the last import are listed in a dialog.
				if (changedFiles.Count > 0) {
					at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowFilesChangedDialog(changedFiles);
				}
			}
			else {
				Console.WriteLine("Error in importing Profiling results");
			}
		}

		/// <summary>
		/// Starts as an empty result and is overwritten on each LoadCounters call.
		/// </summary>
		static at.quaralio.cyveto.ProfIt.Components.ProfilingResult storedBlocks = new at.quaralio.cyveto.ProfIt.Components.ProfilingResult();

		/// <summary>
		/// Loads the counters for the current solution and then imports them. The two steps share
		/// state only through storedBlocks.
		/// </summary>
		static void LoadCounters() {
			storedBlocks = at.quaralio.cyveto.ProfIt.CodeGen.CounterConverter.LoadCounters(at.quaralio.cyveto.ProfIt.Components.SolutionController.CurrentSolution);
			ImportStoredBlocks();
		}
		
		/// <summary>
		/// One delegate instance, created once, is queued through BeginInvoke for every
		/// counter-file notification.
		/// </summary>
		static MethodInvoker LoadCountersFromFile = new MethodInvoker(LoadCounters);

		void starter_CounterFileChanged(object sender, EventArgs e) {
			// The counter-file event is raised off the UI thread, so the reload is marshalled onto
			// it with BeginInvoke. LoadCounters updates controls through ImportProfilingResults
			// and the dialog.
			this.BeginInvoke(LoadCountersFromFile);
		}

		void starter_ProcessExited(object sender, EventArgs e) {
			setButtonsEnabled(true);
			menuItemStop.Enabled = false;
			
			// The pause comes before the exit message, which keeps that message after any output
			// the process is still writing.
			Thread.Sleep(1000);
			// Console output goes through OutputWriter into the output box, so this line appears
			// in the Output tab.
			Console.WriteLine("\n----\n[Prof-It] Process has exited with code " + ((Process)sender).ExitCode);
		}

		/// <summary>
		/// The dialog returns the status text to show, so its result goes straight into the info
		/// panel.
		/// </summary>
		private void menuItemOpenSolution_Click(object sender, System.EventArgs e) {
			statusBarPanelInfo.Text = at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowOpenSolutionDialog();			
		}
		
		private void menuItemNewSolution_Click(object sender, System.EventArgs e) {
		    statusBarPanelInfo.Text = at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowNewSolutionDialog();
		}

		/// <summary>
		/// The output box is cleared first, so it shows only messages from this profiling pass.
		/// </summary>
		private void menuItemParse_Click(object sender, System.EventArgs e) {
			DeleteOutput();
			SolutionManager.ParseSolution();			
		}

		private void menuItemCloseSolution_Click(object sender, System.EventArgs e)
		{
			SolutionManager.CloseCurrentSolution();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e) {
			// Asking to store before exit matches the same prompt in Profiler_Closing, which
			// Application.Exit can also trigger.
			SolutionManager.AskForStore();
			Application.Exit();
		}

		/// <summary>
		/// Flips the menu check and passes the new state to the editors, keeping both in step.
		/// </summary>
		private void menuButtonBlockSelection_Activate(object sender, System.EventArgs e) {
			menuItemBlockSelection.Checked = !menuItemBlockSelection.Checked;
			docManager.SelectBlocks = menuItemBlockSelection.Checked;
		}

		private void menuItemBuild_Activate(object sender, System.EventArgs e) {
			DeleteOutput();
			showTab(dockHostBottom, dockPanelBottom, dockControlOutput);
			SolutionManager.BuildSolution();
		}

		/// <summary>
		/// Clears old output and brings the Output tab forward before starting, so the program's
		/// console text appears in view.
		/// </summary>
		private void menuItemRun_Activate(object sender, System.EventArgs e) {
			DeleteOutput();
			showTab(dockHostBottom, dockPanelBottom, dockControlOutput);
			// Buttons are locked only when RunSolution reports that it started the process.
			// starter_ProcessExited turns them back on.
			if(SolutionManager.RunSolution(new EventHandler(starter_CounterFileChanged), new EventHandler(starter_ProcessExited))) {
				setButtonsEnabled(false);
				menuItemStop.Enabled = true;
			}
		}

		/// <summary>
		/// The explorer tab is brought forward only when the dialog reports a successful import.
		/// </summary>
		private void menuButtonImportVS2003_Activate(object sender, System.EventArgs e) {
			if(at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowImport2003SolutionDialog()) {
				showTab(dockHostRight, dockPanelRight, dockControlExplorer);
			}
		}

		/// <summary>
		/// The new state is stored in Configuration before RangedColorsChanged is called, so the
		/// redraw sees the updated setting.
		/// </summary>
		private void menuButtonActivateRangedColors_Activate(object sender, System.EventArgs e) {
			menuButtonActivateRangedColors.Checked = !menuButtonActivateRangedColors.Checked;
			Configuration.ColorRangesActive = menuButtonActivateRangedColors.Checked;
			SolutionManager.RangedColorsChanged();
		}

		private void menuItemAbout_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowAboutDialog();
		}

		/// <summary>
		/// Profiles only the file in the focused editor, after clearing the output box and showing
		/// it.
		/// </summary>
		private void menuButtonParseFile_Activate(object sender, System.EventArgs e) {
			DeleteOutput();
			showTab(dockHostBottom, dockPanelBottom, dockControlOutput);
			// FocusedDocument is used without a check, so this relies on the menu item being
			// enabled only while a profiled document is open.
			at.quaralio.cyveto.ProfIt.Components.SourceFile file = docManager.FocusedDocument.TextBox.Source;
			// The file is marked for profiling before parsing, and the explorer is refreshed
			// afterwards to show the new state.
			at.quaralio.cyveto.ProfIt.Components.SolutionController.SetProfile(file, true);
			SolutionManager.ParseFile(file, true);
			// Refreshes the explorer node for this file after profiling.
			solutionExplorer.Update(file);			
		}

		/// <summary>
		/// The view commands below all go through showTab, which also brings back a tab or panel
		/// that was closed.
		/// </summary>
		private void menuItemSolutionExplorer_Activate(object sender, System.EventArgs e) {
			showTab(dockHostRight, dockPanelRight, dockControlExplorer);
		}

		private void menuItemBlocks_Activate(object sender, System.EventArgs e) {
			showTab(dockHostRight, dockPanelRight, dockControlBlocks);
		}

		private void menuItemMethods_Activate(object sender, System.EventArgs e) {
			showTab(dockHostRight, dockPanelRight, dockControlMethod);
		}

		private void menuItemClasses_Activate(object sender, System.EventArgs e) {
			showTab(dockHostRight, dockPanelRight, dockControlClasses);
		}

		private void menuItemOutput_Activate(object sender, System.EventArgs e) {
			showTab(dockHostBottom, dockPanelBottom, dockControlOutput);
		}

		private void menuItemResults_Activate(object sender, System.EventArgs e) {
			showTab(dockHostBottom, dockPanelBottom, dockControlResults);
		}

		private void menuButtonResetCounters_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Components.SolutionController.ResetCounters();
		}

		/// <summary>
		/// Nothing happens when no editor has focus.
		/// </summary>
		private void menuButtonResetCountersOfFile_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Controls.CSharpDocument currentlyFocusedDocument = docManager.FocusedDocument;
			if (currentlyFocusedDocument != null) {
				at.quaralio.cyveto.ProfIt.Components.SolutionController.ResetCounters(currentlyFocusedDocument.TextBox.Source);
			}
		}

		private void menuItemProjectProperties_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowProjectPropertiesDialog();
		}

		/// <summary>
		/// Shows the settings dialog. After it closes, the editors are redrawn so that any
		/// colour-range change takes effect.
		/// </summary>
		private void menuButtonProfilerSettings_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowProfilerSettingsDialog();
			// The settings dialog may have changed the colour-range option, so the menu check is
			// resynced from Configuration.
			menuButtonActivateRangedColors.Checked = Configuration.ColorRangesActive;
			SolutionManager.RangedColorsChanged();
		}

		private void menuItemCloseAllDocs_Activate(object sender, System.EventArgs e) {
			docManager.CloseAllDocuments();
		}

		private void menuItemArrangeHorizontal_Activate(object sender, System.EventArgs e) {
			docManager.WindowAlignment = DocumentManager.SplitAlignment.Horizontal;
		}

		private void menuItemArrangeVertical_Activate(object sender, System.EventArgs e) {
			docManager.WindowAlignment = DocumentManager.SplitAlignment.Vertical;
		}

		/// <summary>
		/// Ends the running process. The exit handler then re-enables the commands.
		/// </summary>
		private void menuButtonStop_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.CodeGen.ProcessStarter.KillCurrentProcess();
		}

		private void menuItemSaveSolution_Activate(object sender, System.EventArgs e) {
			SolutionManager.StoreSolution();			
		}
		
		private void menuItemLastSolution_Activate(object sender, System.EventArgs e)	{		
			MenuButtonItem item = (MenuButtonItem)sender;
			// Recent-solution items are numbered from 1 at text index 1. Subtracting '1' turns "1"
			// into index 0 of LastSolutions. This only holds for single-digit numbers.
			int index = item.Text[1] - '1';
			// Opens the path stored at that position in LastSolutions.
			SolutionManager.OpenSolution((string)Configuration.LastSolutions[index]);
		}

		private void menuButtonHelp_Activate(object sender, System.EventArgs e) {
			// The manual is opened through a shortcut under the user's application-data folder.
			string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ProfIt\ProfIt_UserManual.lnk";
			// Any failure to start the manual is caught, and the message replaces the whole
			// content of the output box rather than being appended.
			try {
				Process.Start(filePath);			
			} catch {
				richTextBoxOutput.Text = "Could not find " + filePath;
			}
		}

		private void menuItemAddProject_Activate(object sender, System.EventArgs e) {
			at.quaralio.cyveto.ProfIt.Dialogs.DialogProvider.ShowAddProjectDialog();
		}
		
		/// <summary>
		/// Matches writeOutput's signature so that BeginInvoke can call the method back on the
		/// window thread.
		/// </summary>
		private delegate void OutputHandler(string text, bool newLine);

		private void writeOutput(string text, bool newLine) {
			// Output of the profiled program arrives on the starter's thread; the box is written
			// on the window's own thread.
			if(InvokeRequired) {
				// The call is queued and this thread returns at once. Queued calls run in the
				// order they were posted, so pieces of output keep their order.
				BeginInvoke(new OutputHandler(writeOutput), new object[] { text, newLine });
				return;
			}
			// Each call reassigns the whole text of the box.
			richTextBoxOutput.Text += text;
			if(newLine) {
				richTextBoxOutput.Text += "\n";
			}
			// The text was replaced as a whole, so the caret is moved to the end to keep the
			// newest output in view.
			this.richTextBoxOutput.Select(richTextBoxOutput.Text.Length - 1, 0);
			this.richTextBoxOutput.Focus();
			this.richTextBoxOutput.ScrollToCaret();
		}

		private void DeleteOutput() {
			richTextBoxOutput.Text = "";
		}

		/// <summary>
		/// Appends one line and scrolls to it. It has no thread check, so it must be called on the
		/// window thread.
		/// </summary>
		private void ResultRenderer(string text) {
			this.richTextBoxOutput.Text = this.richTextBoxOutput.Text + text + "\n";
			this.richTextBoxOutput.Select(richTextBoxOutput.Text.Length-1, 0);
			this.richTextBoxOutput.Focus();
			this.richTextBoxOutput.ScrollToCaret();
		}

		/// <summary>
		/// Runs on every close, including the one that Application.Exit triggers from the Exit
		/// menu.
		/// </summary>
		private void Profiler_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			SolutionManager.AskForStore();
		}

		/// <summary>
		/// The sleep runs on the window thread, so the form does not respond until the splash
		/// screen's time is up.
		/// </summary>
		private void Profiler_Layout(object sender, LayoutEventArgs e) {
			TimeSpan timeSpan = DateTime.Now - startTime;
			// Keeps the splash screen up for at least 5 seconds from Main. For example, a first
			// layout at 1.8 s sleeps the UI thread for the remaining 3.2 s.
			if(timeSpan.TotalSeconds < 5) {
				Thread.Sleep(new TimeSpan(0, 0, 0, 5, 0) - timeSpan);
			}
			// Layout fires many times, so Close is called again on later layouts as well. Only the
			// first call comes early enough to sleep.
			splashScreen.Close();	

		}

		/// <summary>
		/// Takes the host, panel and tab that belong together, such as dockHostBottom,
		/// dockPanelBottom and dockControlOutput.
		/// </summary>
		void showTab(DockHost host, DockPanel panel, DockControl control) {			
			// A panel or tab the user closed is re-added before selection, which lets a menu
			// command bring back a closed view.
			if(!host.Controls.Contains(panel)) {
				host.Controls.Add(panel);
			}
			if(!panel.Controls.Contains(control)) {
				panel.Controls.Add(control);
			}
			panel.SelectedTab = control;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false on the finalizer path, where managed components must not be
			// touched.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );			
		}

		/// <summary>
		/// For example, a form 1024 wide with the 150-wide position panel gives the info panel 874.
		/// </summary>
		private void Profiler_SizeChanged(object sender, EventArgs e) {
			// Leaves the position panel its width.
			statusBarPanelInfo.Width = Width - statusBarPositionInfo.Width;
		}			
	}
}
