// Stands in for the tools of Infragistics.Win.UltraWinToolbars (ToolBase, ButtonTool, their shared and
// instance properties, tool collections and the ToolClick event), written from the callers. A tool placed
// in a ribbon group or menu is an instance that shares Caption, images and category with the root tool
// of the same Key in UltraToolbarsManager.Tools.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract class ToolBase
    {
        protected ToolBase(string key)
        {
            Key = key;
            SharedPropsInternal = new SharedProps();
            InstanceProps = new InstanceProps();
        }

        public string Key { get; private set; }

        /// <summary>The properties this tool object holds for all instances of its key.</summary>
        public SharedProps SharedPropsInternal { get; private set; }

        /// <summary>The properties shared by every instance of this key (those of the root tool).</summary>
        public SharedProps SharedProps
        {
            get
            {
                var root = Manager == null ? null : Manager.Tools.Find(Key);
                return root != null ? root.SharedPropsInternal : SharedPropsInternal;
            }
        }

        public InstanceProps InstanceProps { get; private set; }

        /// <summary>The manager the tool belongs to (set when it joins the manager's tools or ribbon).</summary>
        public UltraToolbarsManager ToolbarsManager { get { return Manager; } }

        internal UltraToolbarsManager Manager { get; set; }

        public override string ToString() { return Key; }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class SharedProps
    {
        public SharedProps()
        {
            AppearancesLarge = new ToolAppearances();
            AppearancesSmall = new ToolAppearances();
            Enabled = true;
            Visible = true;
        }

        public string Caption { get; set; }
        public string Category { get; set; }
        public string ToolTipText { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public ToolAppearances AppearancesLarge { get; private set; }
        public ToolAppearances AppearancesSmall { get; private set; }
    }

    public class ToolAppearances
    {
        private Appearance appearance = new Appearance();

        public Appearance Appearance
        {
            get { return appearance; }
            set { appearance = value ?? new Appearance(); }
        }

        internal Image Image { get { return appearance.GetImage(null); } }
    }

    public class InstanceProps
    {
        public InstanceProps() { RecentlyUsed = true; }

        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public DefaultableBoolean Visible { get; set; }
        public bool RecentlyUsed { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>An ordered list of tools.</summary>
    public class ToolsCollection : IEnumerable<ToolBase>
    {
        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly Action changed;

        internal ToolsCollection(Action changed) { this.changed = changed; }

        public int Count { get { return tools.Count; } }
        public ToolBase this[int index] { get { return tools[index]; } }

        public ToolBase this[string key]
        {
            get
            {
                var t = Find(key);
                if (t == null) throw new ArgumentException("Key not found: " + key, "key");
                return t;
            }
        }

        public bool Exists(string key) { return Find(key) != null; }

        internal ToolBase Find(string key) { return tools.Find(t => t.Key == key); }

        public void AddRange(ToolBase[] items)
        {
            tools.AddRange(items);
            if (changed != null) changed();
        }

        public ToolBase Add(ToolBase tool)
        {
            AddRange(new[] { tool });
            return tool;
        }

        public IEnumerator<ToolBase> GetEnumerator() { return tools.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return tools.GetEnumerator(); }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
}
