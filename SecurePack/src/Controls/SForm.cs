/*
 * Base window with 96-dpi DPI scaling, a light-blue background, an icon taken from the form's
 * resources and a 200 by 200 minimum size.
 */
namespace SecurePack.Controls
{
    using System.Drawing;

    public class SForm : System.Windows.Forms.Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SForm
            //
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(226, 234, 245);
            base.ClientSize = new System.Drawing.Size(184, 164);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SForm));
            base.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            base.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "SForm";
            this.ResumeLayout(false);

        }

        public SForm()
            : base()
        {
            InitializeComponent();
        }
    }
}
