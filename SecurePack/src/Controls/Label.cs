/*
 * Shows a caption next to or above a value in one user control built from two Infragistics labels:
 * ultraLabel1 holds the caption and lblTextValue holds the value. NastavGrafiku places both labels
 * and sets the control height. The setters of AlignmentRight, HorizontalOrientation, LabelWidth
 * and LabelText rerun it, so the layout follows each of those changes. The text and colour
 * properties read back from the inner labels, which hold the real state. When _HyperLink is on,
 * clicking the value starts a process from _HyperLinkValue or from the shown text.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

#endregion

namespace SecurePack.Controls
{
   public class Label : UserControl
   {
      #region Atributy

      /// <summary>
      /// Layout settings read by NastavGrafiku. Change them through their properties so that the
      /// layout is redone.
      /// </summary>
      private bool m_AlignmentRight = true;
      private bool m_HorizontalOrientation = true;
      private int m_LabelWidth = 100;
      private bool m_HyperLink = false;
      private bool m_Emphasized = false;
      private string m_HyperLinkValue = string.Empty;
      /// <summary>
      /// Caches of the inner labels' text and colours. The getters overwrite them from the labels
      /// before returning, so a change made directly on a label is what gets reported.
      /// </summary>
      private string m_LabelText = "Label";
      private Color m_LabelColor = Color.Black;
      private Color m_ValueColor = Color.Black;
      private string m_Value = "";

      private System.ComponentModel.IContainer components;
      private Infragistics.Win.Misc.UltraLabel ultraLabel1;
      private Infragistics.Win.Misc.UltraLabel lblTextValue;

      #endregion

      #region Konstruktor

      public Label()
      {
         InitializeComponent();

         // Must follow InitializeComponent because it touches both inner labels. With the defaults
         // (horizontal, LabelWidth 100), the designer size of 200x43 becomes 200x21, and the value
         // label starts at x 103 with width 200 - 103 = 97.
         NastavGrafiku();
      }

      #endregion

      #region Properties

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(true)]
      [Description("Zarovnat titulek doprava")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public bool AlignmentRight
      {
         get { return m_AlignmentRight; }
         set { m_AlignmentRight = value; NastavGrafiku(); }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(true)]
      [Description("Umístit titulek na stejnou úroveň jako ostatní komponenty")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public bool HorizontalOrientation
      {
         get { return m_HorizontalOrientation; }
         set { m_HorizontalOrientation = value; NastavGrafiku(); }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(100)]
      [Description("Šířka titulku")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public int LabelWidth
      {
         get { return m_LabelWidth; }
         // In horizontal layout the value label gets the width left after LabelWidth plus a
         // 3-pixel gap, so LabelWidth needs to stay below ControlWidth minus 3 for the value to be
         // visible.
         set { m_LabelWidth = value; NastavGrafiku(); }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(200)]
      [Description("Šířka celé komponenty")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public int ControlWidth
      {
         get { return this.Width; }
         // Only resizes the control and doesn't rerun NastavGrafiku. The value label follows the
         // new width through its Right anchor, while the caption keeps the width set by the last
         // layout.
         set { this.Width = value; }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(false)]
      [Description("Zda se hodnota chova jako odkaz")]
      [Localizable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public bool _HyperLink
      {
         get { return m_HyperLink; }
         // The hand cursor is applied only inside NastavGrafiku, which this setter doesn't call,
         // so the cursor changes at the next layout-affecting property change.
         set { m_HyperLink = value; }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue("")]
      [Description("Zda se hodnota chova jako odkaz")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public string _HyperLinkValue
      {
         get { return m_HyperLinkValue; }
         // When left empty, a click opens the text currently shown in the value label instead.
         set { m_HyperLinkValue = value; }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(43)]
      [Description("Výška celé komponenty")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public int ControlHeight
      {
         get { return this.Height; }
         // NastavGrafiku resets Height to 21 or 43 whenever it runs, so a height set here lasts
         // only until the next layout change.
         set { this.Height = value; }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue("Label")]
      [Description("Text titulku")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public string LabelText
      {
         // Reads from ultraLabel1, so text assigned to the inner label directly is still returned.
         get { m_LabelText = ultraLabel1.Text; return m_LabelText; }
         set { m_LabelText = value; ultraLabel1.Text = m_LabelText; NastavGrafiku(); }
      }

      [Browsable(true)]
      [Category("_Label")]
      [Description("Barva titulku")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public Color LabelColor
      {
         get
         {
            m_LabelColor = ultraLabel1.Appearance.ForeColor;
            return m_LabelColor;
         }
         set
         {
            m_LabelColor = value;
            ultraLabel1.Appearance.ForeColor = m_LabelColor;
         }
      }

      [Browsable(true)]
      [Category("_Label")]
      [Description("Barva textu")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public Color ValueColor
      {
         get
         {
            m_ValueColor = lblTextValue.Appearance.ForeColor;
            return m_ValueColor;
         }
         set
         {
            m_ValueColor = value;
            lblTextValue.Appearance.ForeColor = m_ValueColor;
         }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue("")]
      [Description("Hodnota")]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public string Value
      {
         get { m_Value = lblTextValue.Text; return m_Value; }
         set { m_Value = value; lblTextValue.Text = m_Value; }
      }

      [Browsable(true)]
      [Category("_Label")]
      [DefaultValue(false)]
      [Localizable(true)]
      [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
      public bool Emphasized
      {
         get { return m_Emphasized; }
         set { m_Emphasized = value; SetCaptionFont(); }
      }

      private void SetCaptionFont()
      {
         // Builds a new Font from the current one with only the given style, keeping family and
         // size. Regular therefore also drops any italic or underline set earlier.
         if ( Emphasized )
            ultraLabel1.Font = new Font(ultraLabel1.Font, FontStyle.Bold);
         else
            ultraLabel1.Font = new Font(ultraLabel1.Font, FontStyle.Regular);
      }
      #endregion

      #region Metody

      private void NastavGrafiku()
      {
         if (HorizontalOrientation)
         {            
            // Horizontal: a single 21-pixel row, with the caption from x 0 to LabelWidth and the
            // value from LabelWidth + 3 to the right edge.
            this.Height = 21;
            ultraLabel1.Height = this.Height;
            ultraLabel1.Width = LabelWidth;
            ultraLabel1.Appearance.TextHAlign = (AlignmentRight) ? Infragistics.Win.HAlign.Right : Infragistics.Win.HAlign.Left;
            ultraLabel1.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;

            ultraLabel1.Top = 0;
            ultraLabel1.Left = 0;

            lblTextValue.Top = 0;
            lblTextValue.Left = LabelWidth + 3;
            lblTextValue.Width = (this.Width - lblTextValue.Left);
         }
         else
         {
            // Vertical: the caption fills the top 21-pixel row across the full width,
            // bottom-aligned so its text sits just above the value row at y 22, for a total height
            // of 43.
            this.Height = 43;

            ultraLabel1.Height = 21;
            ultraLabel1.Width = this.Width;
            ultraLabel1.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            ultraLabel1.Appearance.TextVAlign = Infragistics.Win.VAlign.Bottom;

            ultraLabel1.Top = 0;
            ultraLabel1.Left = 0;

            lblTextValue.Top = 22;
            lblTextValue.Left = 0;
            lblTextValue.Width = this.Width;
         }

         // Runs on every layout, so the cursor catches up with the current _HyperLink value here.
         if (m_HyperLink)
            lblTextValue.Cursor = System.Windows.Forms.Cursors.Hand;
         else
            lblTextValue.Cursor = System.Windows.Forms.Cursors.Default;
      }

      #endregion

      #region Eventy

      private void lblTextValue_Click(object sender, EventArgs e)
      {
         // Uses _HyperLinkValue when set, otherwise the displayed value text. Any exception from
         // starting the process is swallowed, so a target that can't be started does nothing
         // visible.
         if ( m_HyperLink )
         {
            try
            {
               if ( string.IsNullOrEmpty(m_HyperLinkValue) )
                  System.Diagnostics.Process.Start(lblTextValue.Text);
               else
                  System.Diagnostics.Process.Start(m_HyperLinkValue);
            }
            catch { }
         }
      }

      #endregion

      #region Designer

      protected override void Dispose(bool disposing)
      {
         // The inner labels are not in components; the base Dispose releases them through the
         // Controls collection.
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Positions and sizes here are only starting values, because the constructor's NastavGrafiku
      /// call rearranges both labels right after this runs.
      /// </summary>
      private void InitializeComponent()
      {
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
         this.lblTextValue = new Infragistics.Win.Misc.UltraLabel();
         this.SuspendLayout();
         // 
         // ultraLabel1
         // 
         appearance1.TextHAlignAsString = "Left";
         appearance1.TextVAlignAsString = "Bottom";
         this.ultraLabel1.Appearance = appearance1;
         this.ultraLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F);
         this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
         this.ultraLabel1.Name = "ultraLabel1";
         this.ultraLabel1.Size = new System.Drawing.Size(100, 21);
         this.ultraLabel1.TabIndex = 3;
         this.ultraLabel1.Text = "ultraLabel1";
         // 
         // lblTextValue
         // 
         this.lblTextValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         appearance2.TextHAlignAsString = "Left";
         appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
         appearance2.TextVAlignAsString = "Middle";
         this.lblTextValue.Appearance = appearance2;
         this.lblTextValue.Font = new System.Drawing.Font("Tahoma", 8.25F);
         this.lblTextValue.Location = new System.Drawing.Point(0, 22);
         this.lblTextValue.Name = "lblTextValue";
         this.lblTextValue.Size = new System.Drawing.Size(200, 21);
         this.lblTextValue.TabIndex = 4;
         this.lblTextValue.Text = "lblTextValue";
         this.lblTextValue.Click += new System.EventHandler(this.lblTextValue_Click);
         // 
         // Label
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this.lblTextValue);
         this.Controls.Add(this.ultraLabel1);
         this.Name = "Label";
         this.Size = new System.Drawing.Size(200, 43);
         this.ResumeLayout(false);
      }

      #endregion
   }
}
