// Stand-in for the DockingSuite library of docked tool windows: a host along one side of the form
// with a tab strip of pages. Only the members Profiler calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingSuite
{
	/// <summary>
	/// The area along one side of the form that holds a DockPanel.
	/// </summary>
	public class DockHost : Panel
	{
		private int maximumSize;

		/// <summary>The most the host may grow to, in pixels.</summary>
		public new int MaximumSize
		{
			get { return maximumSize; }
			set { maximumSize = value; }
		}
	}

	/// <summary>
	/// A tab strip whose pages are DockControls.
	/// </summary>
	public class DockPanel : TabControl
	{
		public bool AutoHide;
		public int DockedHeight;
		public int DockedWidth;

		public DockPanel()
		{
			Dock = DockStyle.Fill;
		}
	}

	/// <summary>
	/// A tool window: a page of a DockPanel.
	/// </summary>
	public class DockControl : TabPage
	{
		public Guid Guid;
		public Control PrimaryControl;
		public Image TabImage;
	}
}
