// Stand-in for the TD.SandBar menu and toolbar library, built on Windows Forms' MenuStrip and
// ToolStrip: only the members Profiler calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class ToolBarRenderer
	{
		public class StandardRenderer : ToolBarRenderer
		{
			public static readonly StandardRenderer Standard = new StandardRenderer();
		}
	}

	/// <summary>
	/// Holds the containers of a form's bars.
	/// </summary>
	public class SandBarManager : Component
	{
		public ToolBarRenderer ActiveRenderer;
		public ToolBarContainer TopContainer;
		public ToolBarContainer BottomContainer;
		public ToolBarContainer LeftContainer;
		public ToolBarContainer RightContainer;
		private Form ownerForm;

		/// <summary>
		/// The form whose keys are looked up among the shortcuts of the menu bars.
		/// </summary>
		public Form OwnerForm
		{
			get { return ownerForm; }
			set
			{
				ownerForm = value;
				ownerForm.KeyPreview = true;
				ownerForm.KeyDown += new KeyEventHandler(ownerForm_KeyDown);
			}
		}

		private void ownerForm_KeyDown(object sender, KeyEventArgs e)
		{
			foreach (ToolBarContainer container in new ToolBarContainer[] { TopContainer, BottomContainer, LeftContainer, RightContainer })
				foreach (Control bar in container.Controls)
					if (bar is MenuBar)
						foreach (object menu in ((MenuBar)bar).Buttons)
							if (menu is MenuBarItem)
								foreach (MenuButtonItem item in ((MenuBarItem)menu).MenuItems)
									if (item.Shortcut != Shortcut.None && (Keys)item.Shortcut == e.KeyData && item.Enabled)
									{
										item.PerformActivate();
										e.Handled = true;
										return;
									}
		}
	}

	/// <summary>
	/// The strip along one side of the form that holds bars.
	/// </summary>
	public class ToolBarContainer : Panel
	{
		public SandBarManager Manager;

		/// <summary>
		/// The menu bar goes above the toolbars.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is MenuBar)
				e.Control.SendToBack();
		}
	}

	public abstract class ToolbarItemBase : Component
	{
		private bool beginGroup;

		internal abstract ToolStripItem Item { get; }
		internal event EventHandler GroupChanged;

		/// <summary>A separator comes before the item.</summary>
		public bool BeginGroup
		{
			get { return beginGroup; }
			set
			{
				beginGroup = value;
				if (GroupChanged != null)
					GroupChanged(this, EventArgs.Empty);
			}
		}

		public int ImageIndex
		{
			get { return Item.ImageIndex; }
			set { Item.ImageIndex = value; }
		}
	}

	/// <summary>
	/// The items of a bar or a menu, in the order they are shown.
	/// </summary>
	public class ItemList : CollectionBase
	{
		private ToolStripItemCollection shown;

		internal ItemList(ToolStripItemCollection shown)
		{
			this.shown = shown;
		}

		public void AddRange(Array items)
		{
			foreach (object item in items)
				List.Add(item);
		}

		public void Insert(int index, object item)
		{
			List.Insert(index, item);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ToolbarItemBase)value).GroupChanged += new EventHandler(item_GroupChanged);
			show();
		}

		private void item_GroupChanged(object sender, EventArgs e)
		{
			show();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			show();
		}

		private void show()
		{
			shown.Clear();
			foreach (ToolbarItemBase item in List)
			{
				if (item.BeginGroup && shown.Count > 0)
					shown.Add(new ToolStripSeparator());
				shown.Add(item.Item);
			}
		}
	}

	public class MenuButtonItemCollection : ItemList
	{
		internal MenuButtonItemCollection(ToolStripItemCollection shown) : base(shown)
		{
		}

		public MenuButtonItem this[int index]
		{
			get { return (MenuButtonItem)List[index]; }
		}
	}

	public class MenuBar : MenuStrip
	{
		private ItemList buttons;
		public Guid Guid;

		public MenuBar()
		{
			buttons = new ItemList(Items);
		}

		public ItemList Buttons
		{
			get { return buttons; }
		}
	}

	public class ToolBar : ToolStrip
	{
		private ItemList buttons;
		public Guid Guid;
		public int DockLine;

		public ToolBar()
		{
			buttons = new ItemList(Items);
		}

		public ItemList Buttons
		{
			get { return buttons; }
		}
	}

	/// <summary>
	/// A menu of the menu bar.
	/// </summary>
	public class MenuBarItem : ToolbarItemBase
	{
		private ToolStripMenuItem item = new ToolStripMenuItem();
		private MenuButtonItemCollection menuItems;

		public MenuBarItem()
		{
			menuItems = new MenuButtonItemCollection(item.DropDownItems);
		}

		internal override ToolStripItem Item
		{
			get { return item; }
		}

		public string Text
		{
			get { return item.Text; }
			set { item.Text = value; }
		}

		public MenuButtonItemCollection MenuItems
		{
			get { return menuItems; }
		}
	}

	/// <summary>
	/// An entry of a menu; Activate is raised when it is clicked or its shortcut is pressed.
	/// </summary>
	public class MenuButtonItem : ToolbarItemBase
	{
		public delegate void ActivateEventHandler(object sender, EventArgs e);

		private ToolStripMenuItem item = new ToolStripMenuItem();
		public event ActivateEventHandler Activate;
		internal event EventHandler Changed;

		public MenuButtonItem()
		{
			item.Click += new EventHandler(item_Click);
		}

		internal override ToolStripItem Item
		{
			get { return item; }
		}

		public string Text
		{
			get { return item.Text; }
			set { item.Text = value; }
		}

		public Shortcut Shortcut
		{
			get { return (Shortcut)item.ShortcutKeys; }
			set { item.ShortcutKeys = (Keys)value; }
		}

		public bool Checked
		{
			get { return item.Checked; }
			set { item.Checked = value; changed(); }
		}

		public bool Enabled
		{
			get { return item.Enabled; }
			set { item.Enabled = value; changed(); }
		}

		/// <summary>
		/// Raises Activate as a click does, if the item is enabled.
		/// </summary>
		public void PerformActivate()
		{
			if (Enabled && Activate != null)
				Activate(this, EventArgs.Empty);
		}

		private void item_Click(object sender, EventArgs e)
		{
			PerformActivate();
		}

		private void changed()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A toolbar button that activates its BuddyMenu and follows its Checked and Enabled.
	/// Without an image it shows its tooltip text.
	/// </summary>
	public class ButtonItem : ToolbarItemBase
	{
		private ToolStripButton item = new ToolStripButton();
		private MenuButtonItem buddyMenu;

		public ButtonItem()
		{
			item.Click += new EventHandler(item_Click);
		}

		internal override ToolStripItem Item
		{
			get { return item; }
		}

		public string ToolTipText
		{
			get { return item.ToolTipText; }
			set { item.ToolTipText = value; item.Text = value; }
		}

		public bool Checked
		{
			get { return item.Checked; }
			set { item.Checked = value; }
		}

		public MenuButtonItem BuddyMenu
		{
			get { return buddyMenu; }
			set
			{
				buddyMenu = value;
				buddyMenu.Changed += new EventHandler(buddy_Changed);
				buddy_Changed(buddyMenu, EventArgs.Empty);
			}
		}

		private void buddy_Changed(object sender, EventArgs e)
		{
			item.Checked = buddyMenu.Checked;
			item.Enabled = buddyMenu.Enabled;
		}

		private void item_Click(object sender, EventArgs e)
		{
			if (buddyMenu != null)
				buddyMenu.PerformActivate();
		}
	}
}
