// Stands in for the ribbon model of Infragistics.Win.UltraWinToolbars (Ribbon, RibbonTab, RibbonGroup,
// ApplicationMenu and its tool areas, the tab item toolbar), written from the callers. Every change asks
// the manager to refresh the visible ribbon.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    public class Ribbon
    {
        private readonly UltraToolbarsManager manager;
        private bool visible;
        private string caption;
        private Image applicationMenuButtonImage;
        private RibbonTab selectedTab;

        internal Ribbon(UltraToolbarsManager manager)
        {
            this.manager = manager;
            Action changed = manager.RibbonChanged;
            NonInheritedRibbonTabs = new RibbonTabsCollection(this, changed);
            ApplicationMenu = new ApplicationMenu(changed);
            TabItemToolbar = new RibbonTabItemToolbar(changed);
        }

        internal UltraToolbarsManager Manager { get { return manager; } }

        public bool Visible { get { return visible; } set { visible = value; manager.RibbonChanged(); } }

        public string Caption { get { return caption; } set { caption = value; manager.RibbonChanged(); } }

        public Image ApplicationMenuButtonImage
        {
            get { return applicationMenuButtonImage; }
            set { applicationMenuButtonImage = value; manager.RibbonChanged(); }
        }

        /// <summary>The tabs defined on this form's ribbon.</summary>
        public RibbonTabsCollection NonInheritedRibbonTabs { get; private set; }

        /// <summary>All tabs of the ribbon.</summary>
        public RibbonTabsCollection Tabs { get { return NonInheritedRibbonTabs; } }

        public ApplicationMenu ApplicationMenu { get; private set; }

        public RibbonTabItemToolbar TabItemToolbar { get; private set; }

        /// <summary>The shown tab; the first visible one when none was chosen or the chosen one is hidden.</summary>
        public RibbonTab SelectedTab
        {
            get
            {
                if (selectedTab != null && selectedTab.Visible) return selectedTab;
                foreach (var t in Tabs) if (t.Visible) return t;
                return selectedTab;
            }
            set { selectedTab = value; manager.RibbonChanged(); }
        }
    }

    public class RibbonTabsCollection : IEnumerable<RibbonTab>
    {
        private readonly Ribbon ribbon;
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();
        private readonly Action changed;

        internal RibbonTabsCollection(Ribbon ribbon, Action changed)
        {
            this.ribbon = ribbon;
            this.changed = changed;
        }

        public int Count { get { return tabs.Count; } }
        public RibbonTab this[int index] { get { return tabs[index]; } }

        public RibbonTab this[string key]
        {
            get
            {
                var t = tabs.Find(x => x.Key == key);
                if (t == null) throw new ArgumentException("Key not found: " + key, "key");
                return t;
            }
        }

        public bool Exists(string key) { return tabs.Exists(x => x.Key == key); }

        public void AddRange(RibbonTab[] items)
        {
            foreach (var t in items)
            {
                t.Ribbon = ribbon;
                tabs.Add(t);
            }
            changed();
        }

        public IEnumerator<RibbonTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return tabs.GetEnumerator(); }
    }

    public class RibbonTab
    {
        private string caption;
        private bool visible = true;

        public RibbonTab(string key)
        {
            Key = key;
            Groups = new RibbonGroupsCollection(Changed);
        }

        internal Ribbon Ribbon { get; set; }

        private void Changed()
        {
            if (Ribbon != null) Ribbon.Manager.RibbonChanged();
        }

        public string Key { get; private set; }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public RibbonGroupsCollection Groups { get; private set; }

        public override string ToString() { return Key; }
    }

    public class RibbonGroupsCollection : IEnumerable<RibbonGroup>
    {
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();
        private readonly Action changed;

        internal RibbonGroupsCollection(Action changed) { this.changed = changed; }

        public int Count { get { return groups.Count; } }
        public RibbonGroup this[int index] { get { return groups[index]; } }
        /// <summary>
        /// A key that no group has gives null in this stub, unlike the Infragistics keyed
        /// collections, which throw for an unknown key.
        /// </summary>
        public RibbonGroup this[string key] { get { return groups.Find(g => g.Key == key); } }

        public void AddRange(RibbonGroup[] items)
        {
            groups.AddRange(items);
            changed();
        }

        public IEnumerator<RibbonGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return groups.GetEnumerator(); }
    }

    public class RibbonGroup
    {
        public RibbonGroup(string key)
        {
            Key = key;
            Tools = new ToolsCollection(null);
        }

        public string Key { get; private set; }
        public string Caption { get; set; }
        public ToolsCollection Tools { get; private set; }
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(Action changed)
        {
            ToolAreaLeft = new ApplicationMenuArea(changed);
            FooterToolbar = new ApplicationMenuArea(changed);
        }

        public ApplicationMenuArea ToolAreaLeft { get; private set; }
        public ApplicationMenuArea FooterToolbar { get; private set; }
    }

    /// <summary>A tool area of the application menu (left area or footer).</summary>
    public class ApplicationMenuArea
    {
        internal ApplicationMenuArea(Action changed) { NonInheritedTools = new ToolsCollection(changed); }

        public ToolsCollection NonInheritedTools { get; private set; }
        /// <summary>
        /// This gives the same collection as NonInheritedTools, because the stub merges in no tools
        /// inherited from a base form, as Infragistics does.
        /// </summary>
        public ToolsCollection Tools { get { return NonInheritedTools; } }
    }

    /// <summary>The small toolbar at the right end of the ribbon's tab row.</summary>
    public class RibbonTabItemToolbar
    {
        internal RibbonTabItemToolbar(Action changed) { NonInheritedTools = new ToolsCollection(changed); }

        public ToolsCollection NonInheritedTools { get; private set; }
        /// <summary>
        /// This gives the same collection as NonInheritedTools, because the stub merges in no tools
        /// inherited from a base form, as Infragistics does.
        /// </summary>
        public ToolsCollection Tools { get { return NonInheritedTools; } }
    }
}
