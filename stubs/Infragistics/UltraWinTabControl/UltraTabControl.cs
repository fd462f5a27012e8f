// Stands in for Infragistics.Win.UltraWinTabControl.UltraTabControl / UltraTab / UltraTabPageControl /
// UltraTabSharedControlsPage (tab control of the Infragistics WinForms suite), written from the callers:
// a WinForms TabControl whose pages are the UltraTabPageControls of its visible tabs, in the order of Tabs;
// the Wizard-like styles hide the tab strip (pages are switched by code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabCloseButtonLocation { Default, None, Tab, HeaderArea, Right }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, Standard, Excel, ExcelFunctionPane, Wizard, VisualStudio2012Document, Office2007Ribbon }

    public enum ViewStyle { Default, Standard, Office2003, VisualStudio2005, Office2007 }

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTabControlStyle style;
        private Size tabSize;
        private bool syncing;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraTabsCollection Tabs { get; private set; }

        /// <summary>The page holding controls shared by all tabs (kept, not shown as a tab).</summary>
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        [Browsable(false)]
        public new UltraTab SelectedTab
        {
            get { return Tabs.FromPage(base.SelectedTab); }
            set { if (value != null) value.Selected = true; }
        }

        [Browsable(false)]
        public UltraTab ActiveTab
        {
            get { return SelectedTab; }
            set { SelectedTab = value; }
        }

        public UltraTabControlStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                // Infragistics draws no tab strip for these styles; this stub instead shrinks the
                // WinForms tabs to a fixed one-pixel height with flat buttons, and
                // DisplayRectangle hands the whole client area to the page.
                if (HidesTabStrip)
                {
                    SizeMode = TabSizeMode.Fixed;
                    ItemSize = new Size(0, 1);
                    Appearance = TabAppearance.FlatButtons;
                }
                else
                {
                    SizeMode = TabSizeMode.Normal;
                    Appearance = TabAppearance.Normal;
                    TabSize = tabSize;
                }
                PerformLayout();
            }
        }

        private bool HidesTabStrip
        {
            get { return style == UltraTabControlStyle.Wizard || style == UltraTabControlStyle.ExcelFunctionPane; }
        }

        public ViewStyle ViewStyle { get; set; }

        public UltraWinTabs.TabCloseButtonLocation CloseButtonLocation { get; set; }

        /// <summary>Fixed tab size; a 0 width or height keeps the natural one.</summary>
        public Size TabSize
        {
            get { return tabSize; }
            set
            {
                tabSize = value;
                if (HidesTabStrip) return;
                if (value.Height > 0 || value.Width > 0)
                {
                    var natural = ItemSize;
                    ItemSize = new Size(value.Width > 0 ? value.Width : natural.Width, value.Height > 0 ? value.Height : natural.Height);
                }
            }
        }

        public override Rectangle DisplayRectangle
        {
            get { return HidesTabStrip ? ClientRectangle : base.DisplayRectangle; }
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TabPageControls(this);
        }

        /// <summary>Makes the shown pages the pages of the visible tabs, in tab order.</summary>
        internal void SyncPages()
        {
            if (syncing) return;
            var wanted = new List<TabPage>();
            foreach (var tab in Tabs)
                if (tab.Visible && tab.TabPage != null) wanted.Add(tab.TabPage);
            var current = new List<TabPage>();
            foreach (TabPage p in TabPages) current.Add(p);
            bool same = wanted.Count == current.Count;
            for (int i = 0; same && i < wanted.Count; i++) same = wanted[i] == current[i];
            if (same) return;

            syncing = true;
            try
            {
                var selected = base.SelectedTab;
                SuspendLayout();
                foreach (var p in current) ((TabPageControls)Controls).RemoveInternal(p);
                foreach (var p in wanted) ((TabPageControls)Controls).AddInternal(p);
                if (selected != null && wanted.Contains(selected)) base.SelectedTab = selected;
                ResumeLayout();
            }
            finally { syncing = false; }
        }

        internal void Select(UltraTab tab)
        {
            if (tab.TabPage == null) return;
            if (!tab.Visible) return;
            SyncPages();
            base.SelectedTab = tab.TabPage;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { SyncPages(); }

        /// <summary>
        /// Child collection: pages are added by the tabs that own them; the shared controls page is kept aside.
        /// </summary>
        private sealed class TabPageControls : ControlCollection
        {
            private readonly UltraTabControl owner;

            public TabPageControls(UltraTabControl owner) : base(owner) { this.owner = owner; }

            public override void Add(Control value)
            {
                var shared = value as UltraTabSharedControlsPage;
                if (shared != null)
                {
                    owner.SharedControlsPage = shared;
                    return;
                }
                var page = value as UltraTabPageControl;
                if (page != null && !owner.syncing)
                {
                    // shown once a visible tab refers to it
                    owner.SyncPages();
                    return;
                }
                base.Add(value);
            }

            internal void AddInternal(Control c) { base.Add(c); }
            internal void RemoveInternal(Control c) { base.Remove(c); }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly UltraTabControl owner;
        private readonly List<UltraTab> tabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

        public int Count { get { return tabs.Count; } }
        public UltraTab this[int index] { get { return tabs[index]; } }

        public UltraTab this[string key]
        {
            get
            {
                var tab = tabs.Find(t => string.Equals(t.Key, key, StringComparison.Ordinal));
                if (tab == null) throw new ArgumentException("Key not found: " + key, "key");
                return tab;
            }
        }

        /// <summary>All tabs, in order.</summary>
        public object[] All
        {
            get { return tabs.ToArray(); }
        }

        public bool Exists(string key) { return tabs.Exists(t => t.Key == key); }

        public UltraTab Add(string key, string text)
        {
            var tab = new UltraTab { Key = key, Text = text };
            AddRange(new[] { tab });
            return tab;
        }

        public void AddRange(UltraTab[] items)
        {
            foreach (var t in items)
            {
                t.Owner = owner;
                tabs.Add(t);
            }
            owner.SyncPages();
        }

        internal int IndexOf(UltraTab tab) { return tabs.IndexOf(tab); }

        internal UltraTab FromPage(TabPage page)
        {
            return page == null ? null : tabs.Find(t => t.TabPage == page);
        }

        public IEnumerator<UltraTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return tabs.GetEnumerator(); }
    }

    public class UltraTab
    {
        private string text;
        private bool visible = true;
        private UltraTabPageControl tabPage;

        public UltraTab() { }

        /// <param name="createTabPage">Whether a page control is made for the tab.</param>
        public UltraTab(bool createTabPage)
        {
            if (createTabPage) tabPage = new UltraTabPageControl();
        }

        internal UltraTabControl Owner { get; set; }

        public string Key { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; if (tabPage != null) tabPage.Text = value; }
        }

        public UltraTabPageControl TabPage
        {
            get { return tabPage; }
            set
            {
                tabPage = value;
                if (value != null) value.Text = text;
                if (Owner != null) Owner.SyncPages();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (Owner != null) Owner.SyncPages(); }
        }

        public int Index { get { return Owner == null ? -1 : Owner.Tabs.IndexOf(this); } }

        public bool Selected
        {
            get { return Owner != null && tabPage != null && Owner.SelectedTab == this; }
            set { if (value && Owner != null) Owner.Select(this); }
        }

        public bool Active
        {
            get { return Selected; }
            set { Selected = value; }
        }

        public object Tag { get; set; }
    }

    /// <summary>The page of one tab.</summary>
    public class UltraTabPageControl : TabPage
    {
        public UltraTabPageControl()
        {
            UseVisualStyleBackColor = false;
        }
    }

    /// <summary>The page of controls shared by every tab.</summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }
}
