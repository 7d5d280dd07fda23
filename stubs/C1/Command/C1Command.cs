// Stand-in for the control vendor's C1.Win.C1Command library (commands, command links, menus and
// their holder), written on plain WinForms: a command runs its Click handlers when a link showing
// it is clicked, and its state shows on every link.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Themes;

namespace C1.Win.C1Command
{
    [Flags]
    public enum ButtonLookFlags
    {
        Text = 1,
        Image = 2,
        TextAndImage = Text | Image,
    }

    public enum VisualStyle
    {
        Office2007Blue,
        Office2013,
    }

    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    public class ClickEventArgs : EventArgs
    {
        public ClickEventArgs(C1CommandLink callerLink)
        {
            CallerLink = callerLink;
        }

        /// <summary>The link that was clicked.</summary>
        public C1CommandLink CallerLink { get; }
    }

    /// <summary>An action with the state (text, image, enabled, checked, visible) its links show.</summary>
    public class C1Command : Component
    {
        private string text = string.Empty;
        private string toolTipText;
        private System.Drawing.Image image;
        private bool enabled = true;
        private bool isChecked;
        private bool visible = true;

        public event ClickEventHandler Click;

        /// <summary>Raised when anything the links show has changed.</summary>
        internal event EventHandler Changed;

        public string Name { get; set; }

        public string Text { get => text; set { text = value ?? string.Empty; OnChanged(); } }
        public string ToolTipText { get => toolTipText; set { toolTipText = value; OnChanged(); } }
        public System.Drawing.Image Image { get => image; set { image = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Checked { get => isChecked; set { isChecked = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>Runs the Click handlers on behalf of link, when the command is enabled.</summary>
        internal virtual void Invoke(C1CommandLink link, Control owner, System.Drawing.Point menuLocation)
        {
            if (enabled)
                Click?.Invoke(this, new ClickEventArgs(link));
        }
    }

    /// <summary>A command whose links drop down as a menu.</summary>
    public class C1CommandMenu : C1Command
    {
        public C1CommandMenu()
        {
            CommandLinks = new C1CommandLinks(this);
        }

        public C1CommandLinks CommandLinks { get; }
        public bool HideNonRecentLinks { get; set; }
        public bool ShowToolTips { get; set; } = true;

        internal System.Drawing.Color MenuBackColor { get; private set; } = System.Drawing.SystemColors.Menu;
        internal System.Drawing.Color MenuForeColor { get; private set; } = System.Drawing.SystemColors.MenuText;

        internal void ThemeChanged(C1Theme theme)
        {
            MenuBackColor = theme.GetColor("BackColor");
            MenuForeColor = theme.GetColor("ForeColor");
        }

        /// <summary>Runs the Click handlers, then drops the menu's links down at menuLocation of owner.</summary>
        internal override void Invoke(C1CommandLink link, Control owner, System.Drawing.Point menuLocation)
        {
            base.Invoke(link, owner, menuLocation);
            if (Enabled && owner != null && CommandLinks.Count > 0)
                BuildMenu().Show(owner, menuLocation);
        }

        /// <summary>A context menu strip holding an item for each visible link.</summary>
        internal ContextMenuStrip BuildMenu()
        {
            var strip = new ContextMenuStrip { ShowItemToolTips = ShowToolTips, BackColor = MenuBackColor, ForeColor = MenuForeColor };
            AddItems(strip.Items, this);
            strip.Closed += (s, e) => strip.BeginInvoke(new Action(strip.Dispose));
            return strip;
        }

        private static void AddItems(ToolStripItemCollection items, C1CommandMenu menu)
        {
            foreach (C1CommandLink link in menu.CommandLinks)
            {
                C1Command c = link.Command;
                if (c == null || !c.Visible)
                    continue;
                if (link.Delimiter && items.Count > 0)
                    items.Add(new ToolStripSeparator());
                var item = new ToolStripMenuItem(link.Text, c.Image)
                {
                    Enabled = c.Enabled,
                    Checked = c.Checked,
                    ToolTipText = c.ToolTipText,
                };
                if (c is C1CommandMenu sub && sub.CommandLinks.Count > 0)
                    AddItems(item.DropDownItems, sub);
                else
                    item.Click += (s, e) => c.Invoke(link, null, System.Drawing.Point.Empty);
                items.Add(item);
            }
        }
    }

    /// <summary>A menu shown at a point of a control.</summary>
    public class C1ContextMenu : C1CommandMenu
    {
        public void ShowContextMenu(Control ctl, System.Drawing.Point pt)
        {
            if (CommandLinks.Count > 0)
                BuildMenu().Show(ctl, pt);
        }
    }

    /// <summary>Shows a command on a toolbar or in a menu.</summary>
    public class C1CommandLink : Component
    {
        private C1Command command;
        private string text;
        private ButtonLookFlags buttonLook;
        private bool delimiter;
        private int sortOrder;

        /// <summary>The toolbar or menu holding the link.</summary>
        internal object Owner { get; set; }

        /// <summary>Where the toolbar drew the link, in toolbar coordinates.</summary>
        public System.Drawing.Rectangle Bounds { get; internal set; }

        public C1Command Command
        {
            get => command;
            set
            {
                if (command != null)
                    command.Changed -= OnCommandChanged;
                command = value;
                if (command != null)
                    command.Changed += OnCommandChanged;
                OnCommandChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The link's own text, or the command's when it has none.</summary>
        public string Text
        {
            get => text ?? command?.Text ?? string.Empty;
            set { text = value; OnCommandChanged(this, EventArgs.Empty); }
        }

        public ButtonLookFlags ButtonLook { get => buttonLook; set { buttonLook = value; OnCommandChanged(this, EventArgs.Empty); } }
        public bool Delimiter { get => delimiter; set { delimiter = value; OnCommandChanged(this, EventArgs.Empty); } }
        public int SortOrder { get => sortOrder; set { sortOrder = value; OnCommandChanged(this, EventArgs.Empty); } }

        private void OnCommandChanged(object sender, EventArgs e)
        {
            (Owner as C1ToolBar)?.LinksChanged();
        }
    }

    /// <summary>The links of a toolbar or menu.</summary>
    public class C1CommandLinks : Collection<C1CommandLink>
    {
        private readonly object owner;

        internal C1CommandLinks(object owner)
        {
            this.owner = owner;
        }

        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink l in links)
                Add(l);
        }

        protected override void InsertItem(int index, C1CommandLink item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            (owner as C1ToolBar)?.LinksChanged();
        }

        protected override void SetItem(int index, C1CommandLink item)
        {
            item.Owner = owner;
            base.SetItem(index, item);
            (owner as C1ToolBar)?.LinksChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            (owner as C1ToolBar)?.LinksChanged();
        }

        protected override void ClearItems()
        {
            foreach (C1CommandLink l in this)
                l.Owner = null;
            base.ClearItems();
            (owner as C1ToolBar)?.LinksChanged();
        }
    }

    /// <summary>Holds the commands of a form or user control.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder()
        {
        }

        public Collection<C1Command> Commands { get; } = new Collection<C1Command>();

        /// <summary>The form or user control the commands belong to.</summary>
        public Control Owner { get; set; }

        /// <summary>The holder's own user-interface strings.</summary>
        public UIStrings UIStrings { get; } = new UIStrings();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UIStrings
    {
        public string[] Content { get; set; }
    }
}
