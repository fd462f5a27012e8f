// Stands in for Infragistics.Win.UltraWinStatusBar.UltraStatusBar / UltraStatusPanel (status bar of the
// Infragistics WinForms suite), written from the callers: a WinForms StatusStrip with one label per panel;
// a Spring panel takes the free width.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum ViewStyle { Default, Standard, Office2007, VisualStudio2005 }

    public enum PanelSizingMode { Default, Fixed, Automatic, Spring, Adjustable }

    public class UltraStatusBar : StatusStrip, ISupportInitialize
    {
        public UltraStatusBar()
        {
            Dock = DockStyle.Bottom;
            Panels = new StatusPanelsCollection(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StatusPanelsCollection Panels { get; private set; }

        public new DefaultableBoolean SizeGripVisible
        {
            get { return base.SizingGrip ? DefaultableBoolean.True : DefaultableBoolean.False; }
            set { base.SizingGrip = value != DefaultableBoolean.False; }
        }

        public ViewStyle ViewStyle { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class StatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        private readonly UltraStatusBar owner;
        private readonly List<UltraStatusPanel> panels = new List<UltraStatusPanel>();

        internal StatusPanelsCollection(UltraStatusBar owner) { this.owner = owner; }

        public int Count { get { return panels.Count; } }
        public UltraStatusPanel this[int index] { get { return panels[index]; } }
        /// <summary>
        /// A key that no panel has gives null in this stub, unlike the Infragistics keyed
        /// collections, which throw for an unknown key.
        /// </summary>
        public UltraStatusPanel this[string key] { get { return panels.Find(p => p.Key == key); } }

        public UltraStatusPanel Add(string key)
        {
            var p = new UltraStatusPanel { Key = key };
            AddRange(new[] { p });
            return p;
        }

        public void AddRange(UltraStatusPanel[] items)
        {
            foreach (var p in items)
            {
                panels.Add(p);
                owner.Items.Add(p.Label);
            }
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator() { return panels.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return panels.GetEnumerator(); }
    }

    public class UltraStatusPanel
    {
        internal readonly ToolStripStatusLabel Label = new ToolStripStatusLabel { TextAlign = ContentAlignment.MiddleLeft, AutoSize = false, Width = 100 };
        private PanelSizingMode sizingMode;
        private int minWidth;

        public string Key { get; set; }
        public string Text { get { return Label.Text; } set { Label.Text = value; } }
        public bool Visible { get { return Label.Available; } set { Label.Available = value; } }
        public int Width { get { return Label.Width; } set { Label.Width = value; } }

        public int MinWidth
        {
            get { return minWidth; }
            set { minWidth = value; if (Label.Width < value) Label.Width = value; }
        }

        public Size Padding
        {
            get { return new Size(Label.Padding.Left, Label.Padding.Top); }
            set { Label.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public PanelSizingMode SizingMode
        {
            get { return sizingMode; }
            set
            {
                sizingMode = value;
                Label.Spring = value == PanelSizingMode.Spring;
                Label.AutoSize = value == PanelSizingMode.Automatic;
            }
        }
    }
}
