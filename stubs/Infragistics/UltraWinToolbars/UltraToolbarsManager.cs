// Stands in for Infragistics.Win.UltraWinToolbars.UltraToolbarsManager / UltraToolbarsDockArea (toolbars
// and ribbon of the Infragistics WinForms suite), written from the callers. The manager shows its Ribbon in
// the top dock area of the form it docks within: a row with the application menu, the ribbon tabs and the
// tab item toolbar, and below it the selected tab's groups of buttons. Clicking a tool raises ToolClick
// with that tool (its Key names the action).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private ContainerControl dockWithinContainer;
        private UltraToolbarsDockArea topArea;
        private int updateLevel;
        private bool initializing;
        private bool dirty;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(() =>
            {
                foreach (var t in Tools) t.Manager = this;
                RibbonChanged();
            });
            Ribbon = new Ribbon(this);
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public event ToolClickEventHandler ToolClick;

        /// <summary>The root tools; instances on the ribbon take Caption and images from these by Key.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolsCollection Tools { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Ribbon Ribbon { get; private set; }

        public ContainerControl DockWithinContainer
        {
            get { return dockWithinContainer; }
            set { dockWithinContainer = value; RibbonChanged(); }
        }

        public Type DockWithinContainerBaseType { get; set; }
        public int DesignerFlags { get; set; }
        public FormDisplayStyle FormDisplayStyle { get; set; }
        public MenuAnimationStyle MenuAnimationStyle { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public ToolbarStyle Style { get; set; }

        public void BeginUpdate() { updateLevel++; }

        public void EndUpdate() { EndUpdate(true); }

        /// <param name="invalidate">Whether the ribbon is redrawn now.</param>
        public void EndUpdate(bool invalidate)
        {
            if (updateLevel > 0) updateLevel--;
            if (updateLevel == 0 && (dirty || invalidate)) RibbonChanged();
        }

        void ISupportInitialize.BeginInit() { initializing = true; }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            RibbonChanged();
        }

        internal void RegisterDockArea(UltraToolbarsDockArea area)
        {
            if (area.DockedPosition == DockedPosition.Top)
            {
                topArea = area;
                RibbonChanged();
            }
        }

        /// <summary>Shows the current state of the ribbon (unless an update or initialization is running).</summary>
        internal void RibbonChanged()
        {
            if (initializing || updateLevel > 0) { dirty = true; return; }
            dirty = false;
            var area = TopArea();
            if (area == null) return;
            var view = area.View;
            if (view == null)
            {
                view = new RibbonView(this) { Dock = DockStyle.Fill };
                area.View = view;
                area.Controls.Add(view);
            }
            view.Rebuild();
            area.Height = Ribbon.Visible ? view.PreferredRibbonHeight : 0;
        }

        private UltraToolbarsDockArea TopArea()
        {
            if (topArea != null && !topArea.IsDisposed) return topArea;
            if (dockWithinContainer == null) return null;
            foreach (Control c in dockWithinContainer.Controls)
            {
                var a = c as UltraToolbarsDockArea;
                if (a != null && a.DockedPosition == DockedPosition.Top) return topArea = a;
            }
            topArea = new UltraToolbarsDockArea { DockedPosition = DockedPosition.Top };
            dockWithinContainer.Controls.Add(topArea);
            topArea.ToolbarsManager = this;
            return topArea;
        }

        internal void OnToolClick(ToolBase tool)
        {
            var h = ToolClick;
            if (h != null) h(this, new ToolClickEventArgs(tool));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) ToolClick = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>The area along one side of the form that holds the toolbars (the top one holds the ribbon).</summary>
    public class UltraToolbarsDockArea : Control
    {
        private DockedPosition dockedPosition;
        private UltraToolbarsManager manager;

        public UltraToolbarsDockArea()
        {
            Dock = DockStyle.Top;
        }

        internal RibbonView View { get; set; }

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set
            {
                dockedPosition = value;
                switch (value)
                {
                    case DockedPosition.Left: Dock = DockStyle.Left; break;
                    case DockedPosition.Right: Dock = DockStyle.Right; break;
                    case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
                    case DockedPosition.Top: Dock = DockStyle.Top; break;
                    default: Dock = DockStyle.None; break;
                }
                if (manager != null) manager.RegisterDockArea(this);
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return manager; }
            set
            {
                manager = value;
                if (value != null) value.RegisterDockArea(this);
            }
        }

        /// <summary>Size of the resize frame of a side area.</summary>
        public int InitialResizeAreaExtent { get; set; }
    }
}
