using System.IO;

using DocumentManager;
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
	/// <summary>
	/// Document of the document manager that displays a source file
	/// </summary>
	public class CSharpDocument : Document
	{
		/// <summary>
		/// The full path is kept, while the tab title uses only the short file name.
		/// </summary>
		string fileName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sourceFile">Source File to display</param>
		/// <param name="manager">Document manager the document belongs to</param>
		public CSharpDocument(SourceFile sourceFile, CSharpDocumentManager manager) :
			base(new InfoTextBox(sourceFile, manager), FileUtility.ToShortFileName(sourceFile.FileName))
		{
			this.fileName = sourceFile.FileName;
		}

		/// <summary>
		/// Gets the TextBox which is displayed.
		/// </summary>
		public AdvancedTextBox TextBox
		{
			// The control of this document is always the InfoTextBox created in the constructor,
			// so the cast holds.
			get { return ((InfoTextBox) this.Control).TextBox; }
		}

		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Draws ColorScheme and Runtime Info.
		/// </summary>
		public void Update()
		{
			// Colours are redrawn first, then the runtime information shown next to them.
			this.TextBox.UpdateColorRanges();
			((InfoTextBox) this.Control).UpdateInformation();
		}
	}
}
