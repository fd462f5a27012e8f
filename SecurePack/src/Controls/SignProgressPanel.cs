/*
 * A small panel that shows the current signing step as text above a progress bar running from 0 to
 * 100. Both are set through write-only properties, and the progress value is clamped into range
 * before it reaches the bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SecurePack.Controls
{
    /// <summary>
    /// Průběh podepisování: právě zpracovávaný soubor nebo stav a procenta.
    /// </summary>
    public class SignProgressPanel : UserControl
    {
        private System.Windows.Forms.Label lblAction;
        private ProgressBar progressBar1;

        public SignProgressPanel()
        {
            this.lblAction = new System.Windows.Forms.Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            // Long texts are cut off with an ellipsis instead of spilling past the label's size.
            this.lblAction.AutoEllipsis = true;
            // Left and right anchors make the label and the bar stretch with the panel's width.
            this.lblAction.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblAction.Location = new Point(20, 40);
            this.lblAction.Size = new Size(210, 40);
            this.lblAction.TextAlign = ContentAlignment.BottomLeft;
            this.progressBar1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(20, 85);
            this.progressBar1.Size = new Size(210, 23);
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = 100;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.progressBar1);
            this.MinimumSize = new Size(250, 100);
            this.Size = new Size(250, 150);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Popis právě prováděné akce.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _Action
        {
            set { lblAction.Text = value; }
        }

        /// <summary>
        /// Průběh v procentech (0-100).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _ProgressValue
        {
            // Clamped because ProgressBar throws for values outside Minimum to Maximum; for
            // example, 130 becomes 100 and -5 becomes 0.
            set { progressBar1.Value = Math.Max(0, Math.Min(100, value)); }
        }
    }
}
