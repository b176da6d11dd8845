// Stand-in for the DotNetBar control suite: only the drop-down button ButtonX and its sub-items,
// built on plain WinForms (a Button that opens a ContextMenuStrip listing its items).
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>One entry of a drop-down; its own SubItems open as a submenu while ShowSubItems is true.</summary>
    public class BaseItem
    {
        private readonly SubItemsCollection subItems = new SubItemsCollection();

        public BaseItem() { ShowSubItems = true; }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool ShowSubItems { get; set; }
        public SubItemsCollection SubItems { get { return subItems; } }
        public event EventHandler Click;

        public void RaiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        internal ToolStripMenuItem ToMenuItem()
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(Text);
            if (ShowSubItems && subItems.Count > 0)
                foreach (BaseItem sub in subItems) mi.DropDownItems.Add(sub.ToMenuItem());
            else
                mi.Click += delegate { RaiseClick(); };
            return mi;
        }
    }

    public class SubItemsCollection : Collection<BaseItem>
    {
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem i in items) Add(i);
        }
    }

    /// <summary>A button; when it has sub-items, a click drops them down below it.</summary>
    public class ButtonX : Button
    {
        private readonly SubItemsCollection subItems = new SubItemsCollection();
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public SubItemsCollection SubItems { get { return subItems; } }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (subItems.Count == 0) return;
            menu.Items.Clear();
            foreach (BaseItem item in subItems) menu.Items.Add(item.ToMenuItem());
            menu.Show(this, 0, Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
