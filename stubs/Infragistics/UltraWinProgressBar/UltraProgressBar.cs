// Stands in for Infragistics.Win.UltraWinProgressBar.UltraProgressBar (progress bar of the Infragistics
// WinForms suite), written from the callers: a drawn bar with its Text over it, "[Formatted]" in the text
// showing the percentage.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : Control
    {
        private int minimum, maximum = 100, value;

        public UltraProgressBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Step = 1;
            Text = "[Formatted]";
        }

        public int Minimum { get { return minimum; } set { minimum = value; Invalidate(); } }
        public int Maximum { get { return maximum; } set { maximum = value; Invalidate(); } }
        public int Step { get; set; }

        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(minimum, Math.Min(maximum, value)); Invalidate(); }
        }

        public void PerformStep() { Value = value + Step; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        private int Percent
        {
            get { return maximum > minimum ? (int)Math.Round(100.0 * (value - minimum) / (maximum - minimum)) : 0; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var r = ClientRectangle;
            e.Graphics.Clear(SystemColors.Window);
            int w = maximum > minimum ? (int)((long)(r.Width - 2) * (value - minimum) / (maximum - minimum)) : 0;
            if (w > 0)
                using (var b = new SolidBrush(Color.FromArgb(120, 180, 240)))
                    e.Graphics.FillRectangle(b, 1, 1, w, r.Height - 2);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, r.Width - 1, r.Height - 1);
            // Only the "[Formatted]" token is replaced here, by the rounded percentage; the
            // Infragistics bar also fills in other tokens such as "[Value]" and "[Percent]", which
            // this stub leaves as plain text.
            string text = (Text ?? string.Empty).Replace("[Formatted]", Percent + " %");
            TextRenderer.DrawText(e.Graphics, text, Font, r, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
