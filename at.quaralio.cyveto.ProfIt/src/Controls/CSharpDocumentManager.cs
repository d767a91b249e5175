using System;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;
using Action = at.quaralio.cyveto.ProfIt.Components.Action;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// The document area of the source files: opens them, selects blocks in them and redraws
	/// them when their counters or colours change.
	/// </summary>
	public class CSharpDocumentManager : DocumentManager.DocumentManager
	{
		private bool selectBlocks;

		/// <summary>
		/// Raised with the file name of the document that got the focus, or null when none is
		/// left.
		/// </summary>
		public event DocumentChangedHandler SelectedDocumentChanged;

		public CSharpDocumentManager()
		{
			FocusedDocumentChanged += new EventHandler(focusedDocumentChanged);
		}

		/// <summary>
		/// Whether a click in a source view selects the block there.
		/// </summary>
		public bool SelectBlocks
		{
			get { return selectBlocks; }
			set { selectBlocks = value; }
		}

		public new CSharpDocument FocusedDocument
		{
			get { return (CSharpDocument)base.FocusedDocument; }
			set { base.FocusedDocument = value; }
		}

		/// <summary>
		/// Shows the file, in the document already open for it if there is one.
		/// </summary>
		public void ShowDocument(SourceFile file)
		{
			foreach (CSharpDocument document in Documents)
			{
				if (document.FileName == file.FileName)
				{
					FocusedDocument = document;
					return;
				}
			}
			CSharpDocument shown = new CSharpDocument(file, this);
			AddDocument(shown);
			// the colours take only once the source view is shown
			shown.TextBox.UpdateColorRanges();
		}

		public void SelectBlock(AbstractListView sender, BlockChangedArgs args)
		{
			SourceFile file = SolutionController.CurrentSolution.FindFile(args.FileName);
			if (file == null)
				return;
			ShowDocument(file);
			FocusedDocument.TextBox.Select(args.Pos);
		}

		public void SolutionChanged(Action action, object eventObj)
		{
			if (SolutionController.CurrentSolution == null)
			{
				CloseAllDocuments();
			}
			else if (action == Action.ParsingStopped || action == Action.RangedColorsChanged || action == Action.MarkingsUpdated)
			{
				foreach (CSharpDocument document in Documents)
					document.Update();
			}
		}

		public void CloseAllDocuments()
		{
			while (Documents.Count > 0)
				RemoveDocument((DocumentManager.Document)Documents[0]);
		}

		private void focusedDocumentChanged(object sender, EventArgs e)
		{
			if (SelectedDocumentChanged != null)
				SelectedDocumentChanged(FocusedDocument == null ? null : FocusedDocument.FileName);
		}
	}
}
