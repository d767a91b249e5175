/*
 * Rebuilds a tree of the current solution each time SolutionController reports a change: one
 * solution node, a node per project marked if it is the start project, and under each project a
 * References node followed by a FileNode per file. Project nodes carry their Project in Tag and
 * share one context menu whose items pass that Project to a dialog. Update refreshes only the
 * FileNode text, which shows the short file name and, once the file is parsed, its block count.
 */
using System;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;
using at.quaralio.cyveto.ProfIt.Dialogs;
using Action = at.quaralio.cyveto.ProfIt.Components.Action;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// Tree of the current solution, its projects with their references, and their files.
	/// A double click on a file raises FileOpen with its FileNode as sender.
	/// </summary>
	public class SolutionExplorer : UserControl
	{
		private TreeView treeView;
		private ContextMenu contextMenuProject;
		private MenuItem menuItemAddReference;
		private MenuItem menuItemRename;

		public event EventHandler FileOpen;

		public SolutionExplorer()
		{
			InitializeComponent();
			SolutionController.Changed += new SolutionController.ChangedHandler(SolutionManager_Changed);
		}

		private void SolutionManager_Changed(Action action, object eventObj)
		{
			// The tree is cleared and rebuilt whole for any action, without redrawing in between;
			// with no solution it stays empty.
			treeView.BeginUpdate();
			treeView.Nodes.Clear();
			Solution solution = SolutionController.CurrentSolution;
			if (solution != null)
			{
				TreeNode solutionNode = treeView.Nodes.Add("Solution '" + solution.Name + "'");
				foreach (Project project in solution.Projects)
				{
					TreeNode projectNode = solutionNode.Nodes.Add(project.Name + (project == solution.StartProject ? " (start project)" : ""));
					projectNode.Tag = project;
					projectNode.ContextMenu = contextMenuProject;
					TreeNode references = projectNode.Nodes.Add("References");
					foreach (IReference reference in project.References)
						references.Nodes.Add(reference.Name);
					foreach (SourceFile file in project.Files)
						projectNode.Nodes.Add(new FileNode(file));
				}
				solutionNode.ExpandAll();
			}
			treeView.EndUpdate();
		}

		/// <summary>
		/// Shows the file's new state in its node.
		/// </summary>
		public void Update(SourceFile file)
		{
			// File nodes sit exactly three levels down (solution, project, file); the References
			// node is passed over because it is not a FileNode.
			foreach (TreeNode solutionNode in treeView.Nodes)
				foreach (TreeNode projectNode in solutionNode.Nodes)
					foreach (TreeNode node in projectNode.Nodes)
						if (node is FileNode && ((FileNode)node).File == file)
							((FileNode)node).Update();
		}

		private void treeView_DoubleClick(object sender, EventArgs e)
		{
			if (treeView.SelectedNode is FileNode && FileOpen != null)
				FileOpen(treeView.SelectedNode, e);
		}

		private void treeView_MouseDown(object sender, MouseEventArgs e)
		{
			// Selects the node under the pointer for any mouse button, so a right click on a
			// project lets the menu handlers read that project from SelectedNode.Tag.
			TreeNode node = treeView.GetNodeAt(e.X, e.Y);
			if (node != null)
				treeView.SelectedNode = node;
		}

		private void menuItemAddReference_Click(object sender, EventArgs e)
		{
			DialogProvider.ShowAddAssemblyDialog((Project)treeView.SelectedNode.Tag);
		}

		private void menuItemRename_Click(object sender, EventArgs e)
		{
			DialogProvider.ShowRenameProjectDialog((Project)treeView.SelectedNode.Tag);
		}

		private void InitializeComponent()
		{
			this.treeView = new System.Windows.Forms.TreeView();
			this.contextMenuProject = new System.Windows.Forms.ContextMenu();
			this.menuItemAddReference = new System.Windows.Forms.MenuItem();
			this.menuItemRename = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.Name = "treeView";
			this.treeView.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
			this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
			// 
			// contextMenuProject
			// 
			this.contextMenuProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItemAddReference,
																							   this.menuItemRename});
			// 
			// menuItemAddReference
			// 
			this.menuItemAddReference.Text = "Add Reference";
			this.menuItemAddReference.Click += new System.EventHandler(this.menuItemAddReference_Click);
			// 
			// menuItemRename
			// 
			this.menuItemRename.Text = "Rename";
			this.menuItemRename.Click += new System.EventHandler(this.menuItemRename_Click);
			// 
			// SolutionExplorer
			// 
			this.Controls.Add(this.treeView);
			this.Name = "SolutionExplorer";
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// The node of a file in the SolutionExplorer.
	/// </summary>
	public class FileNode : TreeNode
	{
		private SourceFile file;

		public FileNode(SourceFile file)
		{
			this.file = file;
			Update();
		}

		public SourceFile File
		{
			get { return file; }
		}

		public void Update()
		{
			Text = FileUtility.ToShortFileName(file.FileName)
				+ (file.Counters == null ? "" : " (" + file.Counters.blocks.Count + " blocks)");
		}
	}
}
