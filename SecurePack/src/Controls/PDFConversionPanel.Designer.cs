using Infragistics.Win.UltraWinProgressBar;
using SecurePackLibrary;

namespace SecurePack.Controls
{
    partial class PDFConversionPanel : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            lblSelectedFilesLabel = new Infragistics.Win.Misc.UltraLabel();
            lblProgressLabel = new Infragistics.Win.Misc.UltraLabel();
            pnlProgressPanel = new Infragistics.Win.Misc.UltraPanel();
            btnAbortConversion = new UltraButton2();
            lblProcessedFile = new Label();
            ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            chkOpenInViewerAfterConversion = new CheckEditor();
            btnDeleteAll = new UltraButton2();
            btnDeleteSelected = new UltraButton2();
            btnAdd = new UltraButton2();
            listView1 = new ListView();
            pnlProgressPanel.ClientArea.SuspendLayout();
            pnlProgressPanel.SuspendLayout();
            SuspendLayout();
            // 
            // lblSelectedFilesLabel
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            appearance19.TextVAlignAsString = "Bottom";
            lblSelectedFilesLabel.Appearance = appearance19;
            lblSelectedFilesLabel.Location = new System.Drawing.Point(3, 3);
            lblSelectedFilesLabel.Name = "lblSelectedFilesLabel";
            lblSelectedFilesLabel.Size = new System.Drawing.Size(139, 23);
            lblSelectedFilesLabel.TabIndex = 16;
            lblSelectedFilesLabel.Text = "Vybrané dokumenty:";
            // 
            // lblProgressLabel
            // 
            lblProgressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance22.BackColor = System.Drawing.Color.Transparent;
            appearance22.TextVAlignAsString = "Bottom";
            lblProgressLabel.Appearance = appearance22;
            lblProgressLabel.Location = new System.Drawing.Point(3, 383);
            lblProgressLabel.Name = "lblProgressLabel";
            lblProgressLabel.Size = new System.Drawing.Size(139, 23);
            lblProgressLabel.TabIndex = 18;
            lblProgressLabel.Text = "Průběh konverze:";
            // 
            // pnlProgressPanel
            // 
            pnlProgressPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance23.BackColor = System.Drawing.Color.White;
            appearance23.BorderColor = System.Drawing.Color.SteelBlue;
            pnlProgressPanel.Appearance = appearance23;
            pnlProgressPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // pnlProgressPanel.ClientArea
            // 
            pnlProgressPanel.ClientArea.Controls.Add(btnAbortConversion);
            pnlProgressPanel.ClientArea.Controls.Add(lblProcessedFile);
            pnlProgressPanel.ClientArea.Controls.Add(ultraProgressBar1);
            pnlProgressPanel.Location = new System.Drawing.Point(3, 412);
            pnlProgressPanel.Name = "pnlProgressPanel";
            pnlProgressPanel.Size = new System.Drawing.Size(677, 87);
            pnlProgressPanel.TabIndex = 17;
            // 
            // btnAbortConversion
            // 
            btnAbortConversion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnAbortConversion.Location = new System.Drawing.Point(579, 56);
            btnAbortConversion.Name = "btnAbortConversion";
            btnAbortConversion.Size = new System.Drawing.Size(75, 23);
            btnAbortConversion.TabIndex = 20;
            btnAbortConversion.Text = "Storno";
            btnAbortConversion.Click += new System.EventHandler(btnAbortConversion_Click);
            // 
            // lblProcessedFile
            // 
            lblProcessedFile.AlignmentRight = false;
            lblProcessedFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            lblProcessedFile.BackColor = System.Drawing.Color.Transparent;
            lblProcessedFile.ControlHeight = 21;
            lblProcessedFile.ControlWidth = 640;
            lblProcessedFile.LabelColor = System.Drawing.Color.Empty;
            lblProcessedFile.LabelText = "Zpracovávaný soubor:";
            lblProcessedFile.LabelWidth = 120;
            lblProcessedFile.Location = new System.Drawing.Point(14, 2);
            lblProcessedFile.MaximumSize = new System.Drawing.Size(5000, 21);
            lblProcessedFile.Name = "lblProcessedFile";
            lblProcessedFile.Size = new System.Drawing.Size(640, 21);
            lblProcessedFile.TabIndex = 1;
            lblProcessedFile.Value = "-- neznámý --";
            lblProcessedFile.ValueColor = System.Drawing.Color.Blue;
            // 
            // ultraProgressBar1
            // 
            ultraProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            ultraProgressBar1.Location = new System.Drawing.Point(14, 29);
            ultraProgressBar1.Name = "ultraProgressBar1";
            ultraProgressBar1.Size = new System.Drawing.Size(640, 21);
            ultraProgressBar1.TabIndex = 0;
            ultraProgressBar1.Text = "[Formatted]";
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            // 
            // chkOpenInViewerAfterConversion
            // 
            chkOpenInViewerAfterConversion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            chkOpenInViewerAfterConversion.BackColor = System.Drawing.Color.Transparent;
            chkOpenInViewerAfterConversion.ControlHeight = 21;
            chkOpenInViewerAfterConversion.ControlWidth = 420;
            chkOpenInViewerAfterConversion.LabelText = "Po dokončení konverze otervřít zaškrtnuté soubory v asociovaném programu";
            chkOpenInViewerAfterConversion.Location = new System.Drawing.Point(3, 356);
            chkOpenInViewerAfterConversion.MaximumSize = new System.Drawing.Size(5000, 21);
            chkOpenInViewerAfterConversion.MinimumSize = new System.Drawing.Size(21, 21);
            chkOpenInViewerAfterConversion.Name = "chkOpenInViewerAfterConversion";
            chkOpenInViewerAfterConversion.Size = new System.Drawing.Size(420, 21);
            chkOpenInViewerAfterConversion.TabIndex = 19;
            // 
            // btnDeleteAll
            // 
            btnDeleteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnDeleteAll.Location = new System.Drawing.Point(686, 126);
            btnDeleteAll.Name = "btnDeleteAll";
            btnDeleteAll.Size = new System.Drawing.Size(90, 30);
            btnDeleteAll.TabIndex = 11;
            btnDeleteAll.Text = "Odebrat vše";
            btnDeleteAll.Click += new System.EventHandler(btnDeleteAll_Click);
            // 
            // btnDeleteSelected
            // 
            btnDeleteSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnDeleteSelected.Location = new System.Drawing.Point(686, 90);
            btnDeleteSelected.Name = "btnDeleteSelected";
            btnDeleteSelected.Size = new System.Drawing.Size(90, 30);
            btnDeleteSelected.TabIndex = 10;
            btnDeleteSelected.Text = "Odebrat";
            btnDeleteSelected.Click += new System.EventHandler(btnDeleteSelected_Click);
            // 
            // btnAdd
            // 
            btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnAdd.Location = new System.Drawing.Point(686, 32);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(90, 30);
            btnAdd.TabIndex = 9;
            btnAdd.Text = "Přidat";
            btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // listView1
            // 
            listView1._ShowCheckboxes = true;
            listView1._ShowPDFColumn = true;
            listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            listView1.Location = new System.Drawing.Point(3, 32);
            listView1.Name = "listView1";
            listView1.Size = new System.Drawing.Size(677, 318);
            listView1.TabIndex = 0;
            // 
            // PDFConversionPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(chkOpenInViewerAfterConversion);
            Controls.Add(lblProgressLabel);
            Controls.Add(pnlProgressPanel);
            Controls.Add(lblSelectedFilesLabel);
            Controls.Add(btnDeleteAll);
            Controls.Add(btnDeleteSelected);
            Controls.Add(btnAdd);
            Controls.Add(listView1);
            MinimumSize = new System.Drawing.Size(550, 360);
            Name = "PDFConversionPanel";
            Size = new System.Drawing.Size(779, 511);
            pnlProgressPanel.ClientArea.ResumeLayout(false);
            pnlProgressPanel.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        private ListView listView1;
        private Infragistics.Win.Misc.UltraLabel lblSelectedFilesLabel;
        private Infragistics.Win.Misc.UltraLabel lblProgressLabel;
        private Infragistics.Win.Misc.UltraPanel pnlProgressPanel;
        private UltraProgressBar ultraProgressBar1;
        private Label lblProcessedFile;
        private CheckEditor chkOpenInViewerAfterConversion;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private UltraButton2 btnDeleteAll;
        private UltraButton2 btnDeleteSelected;
        private UltraButton2 btnAdd;
        private UltraButton2 btnAbortConversion;
    }
}
