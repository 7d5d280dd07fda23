// Stand-in for the control vendor's C1ComboBox (C1.Win.C1Input), written on plain WinForms: a
// drop-down control whose list of Items drops down under it and whose spin buttons step through
// the items.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1ComboBox : C1DropDownControl
    {
        private int selectedIndex = -1;
        private bool selecting;

        public C1ComboBox()
        {
            Items = new ComboItems(this);
        }

        /// <summary>Raised when SelectedIndex changes.</summary>
        public event EventHandler SelectedItemChanged;

        public ComboItems Items { get; }

        /// <summary>When set, spinning past the last item goes to the first and the other way round.</summary>
        public bool AllowSpinLoop { get; set; } = true;

        /// <summary>The item property whose value is shown; empty for the item itself.</summary>
        public string ItemsDisplayMember { get; set; } = string.Empty;

        /// <summary>The item property whose value becomes Value; empty for the item itself.</summary>
        public string ItemsValueMember { get; set; } = string.Empty;

        public object SelectedItem => selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value < -1 || value >= Items.Count)
                    throw new ArgumentOutOfRangeException(nameof(value));
                if (value == selectedIndex)
                    return;
                selectedIndex = value;
                selecting = true;
                try
                {
                    object item = SelectedItem;
                    Value = item == null ? null : Member(item, ItemsValueMember);
                    Text = item == null ? string.Empty : Convert.ToString(Member(item, ItemsDisplayMember));
                }
                finally { selecting = false; }
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private static object Member(object item, string name)
        {
            if (string.IsNullOrEmpty(name))
                return item;
            var p = item.GetType().GetProperty(name);
            return p != null ? p.GetValue(item, null) : item;
        }

        internal override bool ValueFollowsText => Items == null || Items.Count == 0;

        internal string DisplayText(object item) => Convert.ToString(Member(item, ItemsDisplayMember));

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (selecting || Items == null)
                return;
            // Typed text selects the item it names.
            for (int i = 0; i < Items.Count; i++)
                if (string.Equals(DisplayText(Items[i]), Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (i != selectedIndex)
                        SelectedIndex = i;
                    return;
                }
        }

        internal override void Spin(int direction)
        {
            if (Items.Count == 0)
                return;
            // The up button moves towards the top of the list.
            int i = selectedIndex - direction;
            if (i < 0)
                i = AllowSpinLoop ? Items.Count - 1 : 0;
            else if (i >= Items.Count)
                i = AllowSpinLoop ? 0 : Items.Count - 1;
            SelectedIndex = i;
        }

        internal override void OpenDropDown()
        {
            if (Items.Count == 0)
            {
                base.OpenDropDown();
                return;
            }
            var list = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = false, Font = Font };
            foreach (object item in Items)
                list.Items.Add(DisplayText(item));
            list.SelectedIndex = selectedIndex;
            list.Size = new System.Drawing.Size(Width, Math.Min(Items.Count, 12) * list.ItemHeight + 4);
            var host = new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = list.Size };
            var drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(host);
            list.MouseClick += (s, e) =>
            {
                if (list.SelectedIndex >= 0)
                    SelectedIndex = list.SelectedIndex;
                drop.Close();
            };
            list.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0)
                {
                    SelectedIndex = list.SelectedIndex;
                    drop.Close();
                }
            };
            drop.Closed += (s, e) =>
            {
                OnDropDownClosed(new DropDownClosedEventArgs());
                drop.BeginInvoke(new Action(drop.Dispose));
            };
            drop.Show(this, new System.Drawing.Point(0, Height));
            list.Focus();
        }
    }

    /// <summary>The items of a C1ComboBox.</summary>
    public class ComboItems : Collection<object>
    {
        private readonly C1ComboBox owner;

        internal ComboItems(C1ComboBox owner)
        {
            this.owner = owner;
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (owner.SelectedIndex >= Count)
                owner.SelectedIndex = Count - 1;
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner.SelectedIndex = -1;
        }
    }
}
