// Stand-in for the DocumentManager library: a tabbed area of documents that can also show them
// side by side. Only the members the program calls.
using System;
using System.Collections;
using System.Windows.Forms;

namespace DocumentManager
{
	public enum SplitAlignment
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// A control shown in the document area under a title.
	/// </summary>
	public class Document
	{
		private Control control;
		private string text;

		public Document(Control control, string text)
		{
			this.control = control;
			this.text = text;
		}

		public Control Control
		{
			get { return control; }
		}

		public string Text
		{
			get { return text; }
		}
	}

	/// <summary>
	/// Shows documents as tabs, or, once WindowAlignment is set and until the last document is
	/// closed, all at once in rows (Horizontal) or columns (Vertical).
	/// </summary>
	public class DocumentManager : UserControl
	{
		private TabControl tabs = new TabControl();
		private ArrayList documents = new ArrayList();
		private Document focusedDocument;
		private bool tiled;
		private SplitAlignment alignment;
		public event EventHandler FocusedDocumentChanged;

		public DocumentManager()
		{
			tabs.Dock = DockStyle.Fill;
			tabs.SelectedIndexChanged += new EventHandler(tabs_SelectedIndexChanged);
			Controls.Add(tabs);
		}

		public ArrayList Documents
		{
			get { return documents; }
		}

		public Document FocusedDocument
		{
			get { return focusedDocument; }
			set
			{
				if (value != null && !tiled)
					tabs.SelectedIndex = documents.IndexOf(value);
				setFocused(value);
			}
		}

		public void AddDocument(Document document)
		{
			documents.Add(document);
			document.Control.Enter += new EventHandler(control_Enter);
			document.Control.Dock = tiled ? DockStyle.None : DockStyle.Fill;
			TabPage page = new TabPage(document.Text);
			if (tiled)
				Controls.Add(document.Control);
			else
				page.Controls.Add(document.Control);
			tabs.TabPages.Add(page);
			FocusedDocument = document;
			arrange();
		}

		public void RemoveDocument(Document document)
		{
			int index = documents.IndexOf(document);
			documents.RemoveAt(index);
			document.Control.Parent = null;
			tabs.TabPages.RemoveAt(index);
			document.Control.Dispose();
			setFocused(documents.Count == 0 ? null : (Document)documents[Math.Min(index, documents.Count - 1)]);
			// with no document left the area shows tabs again
			if (documents.Count == 0)
			{
				tiled = false;
				tabs.Visible = true;
			}
			arrange();
		}

		public SplitAlignment WindowAlignment
		{
			get { return alignment; }
			set
			{
				alignment = value;
				tiled = true;
				tabs.Visible = false;
				foreach (Document document in documents)
				{
					document.Control.Dock = DockStyle.None;
					Controls.Add(document.Control);
				}
				arrange();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			arrange();
		}

		private void arrange()
		{
			if (!tiled)
				return;
			for (int i = 0; i < documents.Count; i++)
			{
				Control control = ((Document)documents[i]).Control;
				if (alignment == SplitAlignment.Horizontal)
					control.SetBounds(0, i * Height / documents.Count, Width, Height / documents.Count);
				else
					control.SetBounds(i * Width / documents.Count, 0, Width / documents.Count, Height);
			}
		}

		private void tabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!tiled && tabs.SelectedIndex >= 0 && tabs.SelectedIndex < documents.Count)
				setFocused((Document)documents[tabs.SelectedIndex]);
		}

		private void control_Enter(object sender, EventArgs e)
		{
			foreach (Document document in documents)
			{
				if (document.Control == sender)
					setFocused(document);
			}
		}

		private void setFocused(Document document)
		{
			if (document == focusedDocument)
				return;
			focusedDocument = document;
			if (FocusedDocumentChanged != null)
				FocusedDocumentChanged(this, EventArgs.Empty);
		}
	}
}
