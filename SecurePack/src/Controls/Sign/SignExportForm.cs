/*
 * Asks which of four kinds of files to include in an export and where to put them. Clicking the
 * button first checks that at least one box is ticked, then opens a folder browser. If the user
 * confirms, the form raises ExportIncludedFiles with the four choices and the chosen path, then
 * closes with DialogResult.OK. The form writes no files itself; subscribers to the event do the
 * export.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraMessageBox;

namespace SecurePack.Controls.Sign
{
   /// <summary>
   /// Formulář pro výběr části exportovaných souborů
   /// </summary>
   public class SignExportForm : SForm
   {
      private System.ComponentModel.IContainer components;
      private CheckEditor chkIncludeTimestampFiles;
      private UltraButton2 btnSaveIncludedFiles;
      private CheckEditor chkIncludeOriginalFiles;
      private CheckEditor chkIncludeSignedFiles;
      private CheckEditor chkIncludeSignatureFiles;
      /// <summary>
      /// Its SelectedPath is read when the event is raised, so handlers get the folder confirmed in
      /// the latest browse.
      /// </summary>
      private System.Windows.Forms.FolderBrowserDialog fbdSaveIncludedFiles;

      protected override void Dispose(bool disposing)
      {
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.chkIncludeTimestampFiles = new CheckEditor();
         this.btnSaveIncludedFiles = new UltraButton2();
         this.chkIncludeOriginalFiles = new CheckEditor();
         this.chkIncludeSignedFiles = new CheckEditor();
         this.chkIncludeSignatureFiles = new CheckEditor();
         this.fbdSaveIncludedFiles = new FolderBrowserDialog();
         this.SuspendLayout();
         // 
         // chkIncludeTimestampFiles
         // 
         this.chkIncludeTimestampFiles.BackColor = System.Drawing.Color.Transparent;
         this.chkIncludeTimestampFiles.ControlHeight = 21;
         this.chkIncludeTimestampFiles.ControlWidth = 229;
         this.chkIncludeTimestampFiles.LabelText = "Zahrnout soubory s čas. razítkem";
         this.chkIncludeTimestampFiles.Location = new System.Drawing.Point(12, 93);
         this.chkIncludeTimestampFiles.MinimumSize = new System.Drawing.Size(21, 21);
         this.chkIncludeTimestampFiles.Name = "chkIncludeTimestampFiles";
         this.chkIncludeTimestampFiles.Size = new System.Drawing.Size(229, 21);
         this.chkIncludeTimestampFiles.TabIndex = 11;
         // 
         // btnSaveIncludedFiles
         // 
         this.btnSaveIncludedFiles.Location = new System.Drawing.Point(70, 141);
         this.btnSaveIncludedFiles.Name = "btnSaveIncludedFiles";
         this.btnSaveIncludedFiles.Size = new System.Drawing.Size(198, 23);
         this.btnSaveIncludedFiles.TabIndex = 7;
         this.btnSaveIncludedFiles.Text = "Exportovat zahrnuté soubory";
         this.btnSaveIncludedFiles.Click += new System.EventHandler(this.btnSaveIncludedFiles_Click);
         // 
         // chkIncludeOriginalFiles
         // 
         this.chkIncludeOriginalFiles.BackColor = System.Drawing.Color.Transparent;
         this.chkIncludeOriginalFiles.ControlHeight = 21;
         this.chkIncludeOriginalFiles.ControlWidth = 229;
         this.chkIncludeOriginalFiles.LabelText = "Zahrnout originální soubory";
         this.chkIncludeOriginalFiles.Location = new System.Drawing.Point(12, 12);
         this.chkIncludeOriginalFiles.MinimumSize = new System.Drawing.Size(21, 21);
         this.chkIncludeOriginalFiles.Name = "chkIncludeOriginalFiles";
         this.chkIncludeOriginalFiles.Size = new System.Drawing.Size(229, 21);
         this.chkIncludeOriginalFiles.TabIndex = 8;
         // 
         // chkIncludeSignedFiles
         // 
         this.chkIncludeSignedFiles.BackColor = System.Drawing.Color.Transparent;
         this.chkIncludeSignedFiles.ControlHeight = 21;
         this.chkIncludeSignedFiles.ControlWidth = 229;
         this.chkIncludeSignedFiles.LabelText = "Zahrnout podepsané soubory";
         this.chkIncludeSignedFiles.Location = new System.Drawing.Point(12, 39);
         this.chkIncludeSignedFiles.MinimumSize = new System.Drawing.Size(21, 21);
         this.chkIncludeSignedFiles.Name = "chkIncludeSignedFiles";
         this.chkIncludeSignedFiles.Size = new System.Drawing.Size(229, 21);
         this.chkIncludeSignedFiles.TabIndex = 9;
         // 
         // chkIncludeSignatureFiles
         // 
         this.chkIncludeSignatureFiles.BackColor = System.Drawing.Color.Transparent;
         this.chkIncludeSignatureFiles.ControlHeight = 21;
         this.chkIncludeSignatureFiles.ControlWidth = 229;
         this.chkIncludeSignatureFiles.LabelText = "Zahrnout soubory s podpisem";
         this.chkIncludeSignatureFiles.Location = new System.Drawing.Point(12, 66);
         this.chkIncludeSignatureFiles.MinimumSize = new System.Drawing.Size(21, 21);
         this.chkIncludeSignatureFiles.Name = "chkIncludeSignatureFiles";
         this.chkIncludeSignatureFiles.Size = new System.Drawing.Size(229, 21);
         this.chkIncludeSignatureFiles.TabIndex = 10;
         // 
         // fbdSaveIncludedFiles
         // 
         this.fbdSaveIncludedFiles.Description = "Umístění souborů";
         // 
         // SignExportForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(112F, 112F);
         this.ClientSize = new System.Drawing.Size(337, 176);
         this.Controls.Add(this.btnSaveIncludedFiles);
         this.Controls.Add(this.chkIncludeTimestampFiles);
         this.Controls.Add(this.chkIncludeSignatureFiles);
         this.Controls.Add(this.chkIncludeSignedFiles);
         this.Controls.Add(this.chkIncludeOriginalFiles);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.MinimumSize = new System.Drawing.Size(230, 204);
         this.Name = "SignExportForm";
         this.Text = "Export podpisové knihy";
         this.ResumeLayout(false);

      }

      /// <summary>
      /// Vytvoří formulář
      /// </summary>
      public SignExportForm()
      {
         InitializeComponent();
      }

      #region ExportIncludedFiles event

      public delegate void SignExportHandler(object sender, SignExportEventArgs e);

      /// <summary>
      /// Snapshot of the dialog's choices. The values are copied in the constructor and exposed
      /// read-only, so a handler sees the state at the moment of the click.
      /// </summary>
      public class SignExportEventArgs : EventArgs
      {
         private bool includeOriginalFiles;
         private bool includeSignedFiles;
         private bool includeSignatureFiles;
         private bool includeTimestampFiles;
         private string selectedPath;

         public bool IncludeTimestampFiles
         {
            get { return this.includeTimestampFiles; }
         }

         public bool IncludeSignatureFiles
         {
            get { return this.includeSignatureFiles; }
         }

         public bool IncludeSignedFiles
         {
            get { return this.includeSignedFiles; }
         }

         public bool IncludeOriginalFiles
         {
            get { return this.includeOriginalFiles; }
         }

         public string SelectedPath
         {
            get { return this.selectedPath; }
         }

         public SignExportEventArgs(bool includeOriginalFiles, bool includeSignedFiles, bool includeSignatureFiles, bool includeTimestampFiles, string selectedPath)
         {
            this.includeOriginalFiles = includeOriginalFiles;
            this.includeSignedFiles = includeSignedFiles;
            this.includeSignatureFiles = includeSignatureFiles;
            this.includeTimestampFiles = includeTimestampFiles;
            this.selectedPath = selectedPath;
         }
      }

      public event SignExportHandler ExportIncludedFiles;

      protected virtual void OnExportIncludedFiles()
      {
         // Copies the delegate to a local so that a handler removed between the null check and the
         // call can't make it null. Nothing is raised in design mode.
         SignExportHandler handler = ExportIncludedFiles;
         if ( (handler != null) && (!this.DesignMode) )
         {
            handler(this, new SignExportEventArgs(chkIncludeOriginalFiles.Value, chkIncludeSignedFiles.Value, chkIncludeSignatureFiles.Value, chkIncludeTimestampFiles.Value, fbdSaveIncludedFiles.SelectedPath));
         }
      }
      #endregion

      private void btnSaveIncludedFiles_Click(object sender, EventArgs e)
      {
         // With all four boxes unchecked, warn the user and keep the dialog open.
         if ( !chkIncludeOriginalFiles.Value && !chkIncludeSignedFiles.Value && !chkIncludeSignatureFiles.Value && !chkIncludeTimestampFiles.Value )
         {
            UltraMessageBoxManager.Show("Vyberte alespoň jeden druh souborů, které chcete zahrnout do exportu.", "Hromadný export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
         else
         {
            // Cancelling the folder browser leaves the form open with its choices unchanged.
            if ( DialogResult.OK == fbdSaveIncludedFiles.ShowDialog() )
            {
               OnExportIncludedFiles();
               // Set only after the handlers return, so the export runs while the dialog is still
               // shown, and an exception from a handler leaves it open.
               this.DialogResult = DialogResult.OK;
            }
         }
      }

   }
}
