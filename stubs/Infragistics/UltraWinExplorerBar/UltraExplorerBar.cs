// Stands in for Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar (the Outlook-style navigation pane of
// the Infragistics WinForms suite), written from the callers: a WinForms control showing the selected
// group's title, its container control, and a button per group at the bottom (those that do not fit as
// small icons in the overflow row); choosing a group makes it active and raises ActiveGroupChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum UltraExplorerBarStyle { Default, ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }

    public enum UltraExplorerBarViewStyle { Default, Standard, XP, Office2003, VisualStudio2005, Office2007 }

    public enum GroupStyle { Default, SmallImagesWithText, LargeImagesWithText, ListView, ControlContainer }

    public enum AnimationSpeed { Default, None, Slow, Normal, Fast }

    public delegate void ActiveGroupChangedEventHandler(object sender, GroupEventArgs e);

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; private set; }
    }

    public class UltraExplorerBar : Control, ISupportInitialize
    {
        private const int HeaderHeight = 28, ButtonHeight = 32, OverflowHeight = 30;

        private readonly Label header;
        private readonly Panel overflow;
        private readonly List<Control> groupButtons = new List<Control>();
        private UltraExplorerBarGroup activeGroup;
        private int largeButtonCount = int.MaxValue;
        private bool initializing;
        private IUIElementCreationFilter creationFilter;

        public UltraExplorerBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Groups = new ExplorerBarGroupsCollection(this);
            GroupSettings = new GroupSettings();
            BackColor = Color.White;
            header = new Label
            {
                Font = new Font(Font.FontFamily, 11f, FontStyle.Bold),
                ForeColor = Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(4, 0, 0, 0),
                BackColor = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark,
            };
            overflow = new Panel { BackColor = Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight };
            Controls.Add(header);
            Controls.Add(overflow);
        }

        public event ActiveGroupChangedEventHandler ActiveGroupChanged;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExplorerBarGroupsCollection Groups { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupSettings GroupSettings { get; private set; }

        /// <summary>
        /// This stub stores Style, ViewStyle, AnimationSpeed, NavigationAllowGroupReorder,
        /// NavigationCurrentGroupAreaMinHeight, ShowDefaultContextMenu and UseAppStyling without
        /// reading them, and always draws an Outlook-style navigation pane without animation, group
        /// reordering or a context menu, while the library changes its layout and behaviour by
        /// these settings.
        /// </summary>
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public AnimationSpeed AnimationSpeed { get; set; }
        public bool NavigationAllowGroupReorder { get; set; }
        public int NavigationCurrentGroupAreaMinHeight { get; set; }
        public bool ShowDefaultContextMenu { get; set; }
        public bool UseAppStyling { get; set; }

        /// <summary>Takes part when the navigation pane builds its elements (e.g. the overflow row).</summary>
        public IUIElementCreationFilter CreationFilter
        {
            get { return creationFilter; }
            // Here the filter is only handed a throwaway overflow-area element when the buttons
            // are rebuilt, and only whether the quick customize button survives is read back,
            // whereas the library passes a creation filter every element it creates.
            set { creationFilter = value; RebuildButtons(); }
        }

        /// <summary>The active group; setting another one shows it and raises ActiveGroupChanged.</summary>
        [Browsable(false)]
        public UltraExplorerBarGroup ActiveGroup
        {
            get { return activeGroup; }
            set
            {
                if (value == activeGroup) return;
                activeGroup = value;
                ShowSelected();
                if (value != null)
                {
                    var h = ActiveGroupChanged;
                    if (h != null) h(this, new GroupEventArgs(value));
                }
            }
        }

        /// <summary>The group shown in the pane (the active one, else the first).</summary>
        [Browsable(false)]
        public UltraExplorerBarGroup SelectedGroup
        {
            get { return activeGroup ?? (Groups.Count > 0 ? Groups[0] : null); }
            set { ActiveGroup = value; }
        }

        void ISupportInitialize.BeginInit() { initializing = true; }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            RebuildButtons();
        }

        internal void GroupsChanged()
        {
            if (!initializing) RebuildButtons();
        }

        private void RebuildButtons()
        {
            if (initializing) return;
            SuspendLayout();
            foreach (var b in groupButtons) { Controls.Remove(b); b.Dispose(); }
            groupButtons.Clear();
            foreach (Control c in overflow.Controls) c.Dispose();
            overflow.Controls.Clear();

            int large = Math.Min(largeButtonCount, Groups.Count);
            for (int i = 0; i < Groups.Count; i++)
            {
                var g = Groups[i];
                if (!g.Visible) continue;
                if (i < large)
                {
                    var b = new GroupButton(this, g, true);
                    groupButtons.Add(b);
                    Controls.Add(b);
                }
                else
                {
                    overflow.Controls.Add(new GroupButton(this, g, false));
                }
            }

            // the overflow row's elements; a creation filter may remove the quick customize button
            var area = new NavigationOverflowButtonAreaUIElement(null);
            area.CreateChildElements(creationFilter, parent =>
                parent.ChildElements.Add(new NavigationOverflowQuickCustomizeButtonUIElement(parent)));
            if (area.GetDescendant(typeof(NavigationOverflowQuickCustomizeButtonUIElement)) != null)
                overflow.Controls.Add(CreateQuickCustomizeButton());
            ShowSelected();
            ResumeLayout(true);
        }

        private Control CreateQuickCustomizeButton()
        {
            var rc = Resources.Customizer;
            var b = new Button { Text = "\u00bb", FlatStyle = FlatStyle.Flat, Size = new Size(22, OverflowHeight - 4), Name = "QuickCustomize" };
            b.FlatAppearance.BorderSize = 0;
            new ToolTip().SetToolTip(b, rc.Get("NavigationQuickCustomizeButton_Tooltip", "Configure Buttons"));
            var menu = new ContextMenuStrip();
            // The quick customize menu in this stub offers only showing more or fewer buttons,
            // while the library's menu also has items such as navigation pane options and adding
            // or removing buttons.
            menu.Items.Add(rc.Get("NavigationQuickCustomizeMenu_ShowMoreButtons", "Show More Buttons"), null, (s, e) =>
            {
                largeButtonCount = Math.Min(Groups.Count, largeButtonCount) + 1;
                RebuildButtons();
            });
            menu.Items.Add(rc.Get("NavigationQuickCustomizeMenu_ShowFewerButtons", "Show Fewer Buttons"), null, (s, e) =>
            {
                largeButtonCount = Math.Max(0, Math.Min(Groups.Count, largeButtonCount) - 1);
                RebuildButtons();
            });
            b.Click += (s, e) => menu.Show(b, new Point(0, b.Height));
            return b;
        }

        private void ShowSelected()
        {
            var shown = SelectedGroup;
            header.Text = shown == null ? string.Empty : shown.Text;
            foreach (var g in Groups)
                if (g.Container != null && g.Container.Parent == this)
                    g.Container.Visible = g == shown;
            foreach (Control b in groupButtons) b.Invalidate();
            foreach (Control b in overflow.Controls) b.Invalidate();
            PerformLayout();
        }

        /// <summary>
        /// No splitter bar is laid out above the large buttons, so their count changes only through
        /// the quick customize menu, unlike the library's pane, where dragging the splitter changes
        /// it.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int w = ClientSize.Width, h = ClientSize.Height;
            header.SetBounds(0, 0, w, HeaderHeight);
            int y = h - OverflowHeight;
            overflow.SetBounds(0, y, w, OverflowHeight);
            int x = w - 2;
            for (int i = overflow.Controls.Count - 1; i >= 0; i--)
            {
                var c = overflow.Controls[i];
                x -= c.Width + 2;
                c.Location = new Point(x, 2);
            }
            for (int i = groupButtons.Count - 1; i >= 0; i--)
            {
                y -= ButtonHeight;
                groupButtons[i].SetBounds(0, y, w, ButtonHeight);
            }
            var shown = SelectedGroup;
            if (shown != null && shown.Container != null && shown.Container.Parent == this)
                shown.Container.SetBounds(0, HeaderHeight, w, Math.Max(0, y - HeaderHeight));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(Office2007ColorTable.Colors.OutlookNavPaneBorder))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>The button of one group (large with caption, or a small icon in the overflow row).</summary>
        private sealed class GroupButton : Control
        {
            private readonly UltraExplorerBar bar;
            private readonly UltraExplorerBarGroup group;
            private readonly bool large;
            private bool hot;

            public GroupButton(UltraExplorerBar bar, UltraExplorerBarGroup group, bool large)
            {
                this.bar = bar;
                this.group = group;
                this.large = large;
                Name = group.Key;
                Text = group.Text;
                Cursor = Cursors.Hand;
                Size = new Size(24, OverflowHeight - 4);
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
                if (!large) new ToolTip().SetToolTip(this, group.Text);
            }

            protected override void OnMouseEnter(EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
            protected override void OnMouseLeave(EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                bar.ActiveGroup = group;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                var r = ClientRectangle;
                bool selected = bar.SelectedGroup == group;
                // These colours are fixed in this stub whatever ViewStyle is set, while the
                // library takes the button colours from the chosen view style.
                Color c1 = selected ? Color.FromArgb(255, 217, 120) : hot ? Color.FromArgb(255, 244, 204) : Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientLight;
                Color c2 = selected ? Color.FromArgb(255, 180, 70) : hot ? Color.FromArgb(255, 214, 154) : Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark;
                using (var b = new LinearGradientBrush(r, c1, c2, 90f)) e.Graphics.FillRectangle(b, r);
                using (var pen = new Pen(Office2007ColorTable.Colors.OutlookNavPaneBorder))
                    e.Graphics.DrawLine(pen, 0, 0, r.Width, 0);
                var img = large ? group.Settings.AppearancesSmall.HeaderAppearance.GetImage(null) ?? group.Settings.AppearancesLarge.HeaderAppearance.GetImage(null)
                                : group.Settings.AppearancesSmall.HeaderAppearance.GetImage(null);
                int x = 6;
                if (img != null)
                {
                    int s = Math.Min(Math.Min(img.Width, 24), r.Height - 4);
                    int ix = large ? x : (r.Width - s) / 2;
                    e.Graphics.DrawImage(img, new Rectangle(ix, (r.Height - s) / 2, s, s));
                    x += s + 6;
                }
                if (large)
                    TextRenderer.DrawText(e.Graphics, group.Text, new Font(Font, FontStyle.Bold), new Rectangle(x, 0, r.Width - x, r.Height),
                        Office2007ColorTable.Colors.OutlookNavPaneCurrentGroupHeaderForecolor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
    }

    public class ExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar owner;
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();

        internal ExplorerBarGroupsCollection(UltraExplorerBar owner) { this.owner = owner; }

        public int Count { get { return groups.Count; } }
        public UltraExplorerBarGroup this[int index] { get { return groups[index]; } }

        public UltraExplorerBarGroup this[string key]
        {
            get
            {
                var g = groups.Find(x => x.Key == key);
                if (g == null) throw new ArgumentException("Key not found: " + key, "key");
                return g;
            }
        }

        public bool Exists(string key) { return groups.Exists(x => x.Key == key); }

        public void AddRange(UltraExplorerBarGroup[] items)
        {
            foreach (var g in items) g.Owner = owner;
            groups.AddRange(items);
            owner.GroupsChanged();
        }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            var g = new UltraExplorerBarGroup { Key = key, Text = text };
            AddRange(new[] { g });
            return g;
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return groups.GetEnumerator(); }
    }

    public class UltraExplorerBarGroup
    {
        private bool visible = true;

        public UltraExplorerBarGroup()
        {
            Settings = new UltraExplorerBarGroupSettings();
        }

        internal UltraExplorerBar Owner { get; set; }

        public string Key { get; set; }
        public string Text { get; set; }

        /// <summary>The control shown in the pane while this group is selected.</summary>
        public UltraExplorerBarContainerControl Container { get; set; }

        public UltraExplorerBarGroupSettings Settings { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; if (Owner != null) Owner.GroupsChanged(); }
        }

        public bool Active
        {
            get { return Owner != null && Owner.ActiveGroup == this; }
            set { if (value && Owner != null) Owner.ActiveGroup = this; }
        }

        public int Index { get { return Owner == null ? -1 : IndexIn(Owner.Groups); } }

        private int IndexIn(ExplorerBarGroupsCollection groups)
        {
            for (int i = 0; i < groups.Count; i++) if (groups[i] == this) return i;
            return -1;
        }

        public override string ToString() { return Text ?? Key; }
    }

    public class UltraExplorerBarGroupSettings
    {
        public UltraExplorerBarGroupSettings()
        {
            AppearancesLarge = new GroupAppearances();
            AppearancesSmall = new GroupAppearances();
        }

        public GroupAppearances AppearancesLarge { get; private set; }
        public GroupAppearances AppearancesSmall { get; private set; }
        public GroupStyle Style { get; set; }
    }

    public class GroupAppearances
    {
        private Appearance headerAppearance = new Appearance();

        public Appearance HeaderAppearance
        {
            get { return headerAppearance; }
            set { headerAppearance = value ?? new Appearance(); }
        }
    }

    /// <summary>Settings that apply to every group.</summary>
    public class GroupSettings
    {
        /// <summary>
        /// Stored but not read, like each group's Settings.Style: this stub shows every group as a
        /// title, its container and a button, while in the library the group style picks a list,
        /// image or container layout.
        /// </summary>
        public GroupStyle Style { get; set; }
    }

    /// <summary>The control holding a group's controls.</summary>
    public class UltraExplorerBarContainerControl : Panel
    {
    }

    /// <summary>The row of small group buttons at the bottom of the navigation pane.</summary>
    public class NavigationOverflowButtonAreaUIElement : UIElement
    {
        public NavigationOverflowButtonAreaUIElement(UIElement parent) : base(parent) { }
    }

    /// <summary>The button in the overflow row that opens the quick customize menu.</summary>
    public class NavigationOverflowQuickCustomizeButtonUIElement : UIElement
    {
        public NavigationOverflowQuickCustomizeButtonUIElement(UIElement parent) : base(parent) { }
    }

    public static class Resources
    {
        public static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer();
    }
}
