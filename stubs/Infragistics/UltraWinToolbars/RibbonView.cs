// Part of the stand-in for Infragistics.Win.UltraWinToolbars: the WinForms controls that show a Ribbon
// (tab row as a ToolStrip, each group a ToolStrip of buttons with its caption below).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal sealed class RibbonView : Panel
    {
        private const int HeaderHeight = 27;
        private const int GroupHeight = 92;
        private static readonly Color RibbonBack = Color.FromArgb(219, 231, 245);
        private static readonly Color GroupBorder = Color.FromArgb(160, 190, 225);

        private readonly UltraToolbarsManager manager;
        private readonly ToolStrip header;
        private readonly FlowLayoutPanel groups;
        private bool inClick, rebuildAfterClick;

        public RibbonView(UltraToolbarsManager manager)
        {
            this.manager = manager;
            BackColor = RibbonBack;
            // Groups never shrink or collapse in this stub; when they do not fit, this panel
            // scrolls. An Infragistics ribbon collapses groups instead.
            groups = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                WrapContents = false,
                AutoScroll = true,
                BackColor = RibbonBack,
                Padding = new Padding(2, 3, 2, 2),
            };
            header = new ToolStrip
            {
                Dock = DockStyle.Top,
                GripStyle = ToolStripGripStyle.Hidden,
                RenderMode = ToolStripRenderMode.Professional,
                AutoSize = false,
                Height = HeaderHeight,
                Stretch = true,
                CanOverflow = false,
            };
            Controls.Add(groups);
            Controls.Add(header);
        }

        public int PreferredRibbonHeight { get { return HeaderHeight + GroupHeight + 6; } }

        private Ribbon Ribbon { get { return manager.Ribbon; } }

        /// <summary>Shows the ribbon's current tabs, selection and tools.</summary>
        public void Rebuild()
        {
            if (inClick && IsHandleCreated)
            {
                // the clicked item is still in use: rebuild once its click has finished (Clicked);
                // posting here again and again would keep a dialog the click opened from painting
                rebuildAfterClick = true;
                return;
            }
            SuspendLayout();
            BuildHeader();
            BuildGroups();
            ResumeLayout(true);
        }

        private void BuildHeader()
        {
            header.SuspendLayout();
            DisposeItems(header.Items);

            // application menu
            var appMenu = new ToolStripDropDownButton
            {
                Name = "ApplicationMenu",
                ShowDropDownArrow = false,
                AutoToolTip = false,
            };
            if (Ribbon.ApplicationMenuButtonImage != null)
            {
                appMenu.Image = Ribbon.ApplicationMenuButtonImage;
                appMenu.DisplayStyle = ToolStripItemDisplayStyle.Image;
                appMenu.ImageScaling = ToolStripItemImageScaling.None;
            }
            else
            {
                appMenu.Text = "\u2261";
            }
            // Only the left tool area and the footer reach the menu. The application menu's right
            // tool area is not shown, unlike in Infragistics.
            foreach (var tool in Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools)
                AddMenuItem(appMenu, tool);
            if (Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.Count > 0)
            {
                appMenu.DropDownItems.Add(new ToolStripSeparator());
                foreach (var tool in Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools)
                    AddMenuItem(appMenu, tool);
            }
            header.Items.Add(appMenu);

            // tabs
            var selected = Ribbon.SelectedTab;
            foreach (var tab in Ribbon.Tabs)
            {
                var t = tab;
                var item = new ToolStripButton(tab.Caption ?? tab.Key)
                {
                    Name = "RibbonTab_" + tab.Key,
                    Checked = tab == selected,
                    Available = tab.Visible,
                    Font = tab == selected ? new Font(header.Font, FontStyle.Bold) : header.Font,
                    AutoToolTip = false,
                };
                item.Click += (s, e) => Clicked(() => Ribbon.SelectedTab = t);
                header.Items.Add(item);
            }

            // right end: tab item toolbar, caption
            var right = new System.Collections.Generic.List<ToolStripItem>();
            foreach (var tool in Ribbon.TabItemToolbar.NonInheritedTools)
            {
                if (!IsVisible(tool)) continue;
                var props = PropsOf(tool);
                var b = new ToolStripButton
                {
                    Name = tool.Key,
                    Image = props.AppearancesSmall.Image ?? props.AppearancesLarge.Image,
                    Text = props.Caption ?? tool.Key,
                    ToolTipText = props.Caption,
                    Alignment = ToolStripItemAlignment.Right,
                    Enabled = props.Enabled,
                };
                b.DisplayStyle = b.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
                Wire(b, tool);
                right.Add(b);
            }
            if (!string.IsNullOrEmpty(Ribbon.Caption))
                right.Add(new ToolStripLabel(Ribbon.Caption) { Alignment = ToolStripItemAlignment.Right, Name = "RibbonCaption" });
            foreach (var item in right) header.Items.Add(item);
            header.ResumeLayout();
        }

        private void BuildGroups()
        {
            groups.SuspendLayout();
            foreach (Control c in groups.Controls) c.Dispose();
            groups.Controls.Clear();
            var tab = Ribbon.SelectedTab;
            if (tab != null)
            {
                foreach (var group in tab.Groups)
                {
                    var panel = BuildGroup(group);
                    if (panel != null) groups.Controls.Add(panel);
                }
            }
            groups.ResumeLayout();
        }

        private Control BuildGroup(RibbonGroup group)
        {
            var strip = new ToolStrip
            {
                Dock = DockStyle.Fill,
                GripStyle = ToolStripGripStyle.Hidden,
                RenderMode = ToolStripRenderMode.System,
                BackColor = RibbonBack,
                ImageScalingSize = new Size(32, 32),
                CanOverflow = false,
                AutoSize = false,
            };
            int width = 4;
            foreach (var tool in group.Tools)
            {
                if (!IsVisible(tool)) continue;
                var props = PropsOf(tool);
                bool large = tool.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Large || props.AppearancesSmall.Image == null;
                // Every tool becomes a plain button here, whatever its kind. Infragistics shows
                // popup menus, state buttons and editor tools each in their own way.
                var b = new ToolStripButton
                {
                    Name = tool.Key,
                    Text = props.Caption ?? tool.Key,
                    Image = large ? (props.AppearancesLarge.Image ?? props.AppearancesSmall.Image) : props.AppearancesSmall.Image,
                    ImageScaling = ToolStripItemImageScaling.None,
                    TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText,
                    DisplayStyle = ToolStripItemDisplayStyle.ImageAndText,
                    AutoToolTip = false,
                    Enabled = props.Enabled,
                    Padding = new Padding(4, 2, 4, 2),
                };
                Wire(b, tool);
                strip.Items.Add(b);
                width += b.GetPreferredSize(Size.Empty).Width + 2;
            }
            if (strip.Items.Count == 0) { strip.Dispose(); return null; }

            var caption = new Label
            {
                Text = group.Caption ?? group.Key,
                Dock = DockStyle.Bottom,
                Height = 18,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(21, 66, 139),
                AutoEllipsis = true,
            };
            width = System.Math.Max(width, TextRenderer.MeasureText(caption.Text, caption.Font).Width + 12);
            var panel = new GroupPanel
            {
                Name = "RibbonGroup_" + group.Key,
                Size = new Size(width, GroupHeight - 6),
                Margin = new Padding(2, 0, 2, 0),
                Padding = new Padding(1),
                BackColor = RibbonBack,
            };
            panel.Controls.Add(strip);
            panel.Controls.Add(caption);
            return panel;
        }

        private void AddMenuItem(ToolStripDropDownButton menu, ToolBase tool)
        {
            if (!IsVisible(tool)) return;
            var props = PropsOf(tool);
            var item = new ToolStripMenuItem(props.Caption ?? tool.Key)
            {
                Name = tool.Key,
                Image = props.AppearancesSmall.Image ?? props.AppearancesLarge.Image,
                Enabled = props.Enabled,
            };
            Wire(item, tool);
            menu.DropDownItems.Add(item);
        }

        private void Wire(ToolStripItem item, ToolBase tool)
        {
            item.Tag = tool;
            item.Click += (s, e) => Clicked(() => manager.OnToolClick(tool));
        }

        private void Clicked(MethodInvoker action)
        {
            bool outer = !inClick;
            inClick = true;
            try { action(); }
            finally
            {
                if (outer) inClick = false;
                if (outer && rebuildAfterClick && IsHandleCreated)
                {
                    rebuildAfterClick = false;
                    BeginInvoke(new MethodInvoker(Rebuild));
                }
            }
        }

        /// <summary>The shared properties of the tool's key (those of the root tool), joining the tool to the manager.</summary>
        private SharedProps PropsOf(ToolBase tool)
        {
            tool.Manager = manager;
            return tool.SharedProps;
        }

        private bool IsVisible(ToolBase tool)
        {
            return tool.InstanceProps.Visible != DefaultableBoolean.False && PropsOf(tool).Visible;
        }

        private static void DisposeItems(ToolStripItemCollection items)
        {
            var list = new ToolStripItem[items.Count];
            items.CopyTo(list, 0);
            items.Clear();
            foreach (var i in list) i.Dispose();
        }

        private sealed class GroupPanel : Panel
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                using (var pen = new Pen(GroupBorder))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
