/*
 * A user control that wraps one signed-files overview grid. It passes signing data down to the
 * grid and relays the grid's four events outward, with the panel as sender. It can also move the
 * files behind every listed signing into one folder under numbered names. Data enters through
 * _MultipleSigningData. Grid events go through the private handlers wired in InitializeComponent,
 * then into the On* methods, then to the panel's subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SecurePackLibrary.Signing;
using SecurePack;
using System.IO;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
namespace SecurePack.Controls.Sign
{
    public partial class SignPanel : UserControl
    {
        public event EventHandler<CustomGridEventArgs> GridItemCounterValueChanged;
        /// <summary>
        /// Passes the grid's event args on unchanged, but listeners receive this panel as sender
        /// rather than the grid.
        /// </summary>
        protected virtual void OnGridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            if (GridItemCounterValueChanged != null)
            {
                GridItemCounterValueChanged(this, e);
            }
        }

        public event EventHandler StartSignWizardActionRequired;
        protected virtual void OnStartSignWizardActionRequired()
        {
            if (StartSignWizardActionRequired != null)
            {
                // The three Start* events are raised with null EventArgs, so handlers must not
                // read members of e.
                StartSignWizardActionRequired(this, null);
            }
        }

        public event EventHandler StartPrintActionRequired;
        protected virtual void OnStartPrintActionRequired()
        {
            if (StartPrintActionRequired != null)
            {
                StartPrintActionRequired(this, null);
            }
        }

        public event EventHandler StartExportActionRequired;
        protected virtual void OnStartExportActionRequired()
        {
            if (StartExportActionRequired != null)
            {
                StartExportActionRequired(this, null);
            }
        }
        public SignPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden from the designer so it is never serialized into designer code. It is write-only
        /// and hands the list straight to the grid's _Data, so the panel keeps no copy of its own.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MultipleSigning> _MultipleSigningData
        {
            set
            {
                signedFilesOverviewGrid1._Data = value;
            }
        }



        /// <summary>
        /// Each of these four handlers re-raises one grid event from the panel, so a parent only
        /// subscribes to the panel and never to the inner grid.
        /// </summary>
        private void signedFilesOverviewGrid1_GridItemCounterValueChanged(object sender, CustomGridEventArgs e)
        {
            OnGridItemCounterValueChanged(this, e);
        }

        private void signedFilesOverviewGrid1_StartExportActionRequired(object sender, System.EventArgs e)
        {
            OnStartExportActionRequired();
        }

        private void signedFilesOverviewGrid1_StartPrintActionRequired(object sender, System.EventArgs e)
        {
            OnStartPrintActionRequired();
        }

        private void signedFilesOverviewGrid1_StartSignWizardActionRequired(object sender, System.EventArgs e)
        {
            OnStartSignWizardActionRequired();
        }

        /// <summary>
        /// Moves, not copies, the selected kinds of file into dir. The source files are gone
        /// afterwards, so calling it again finds no sources and File.Move throws. An exception
        /// partway through leaves the files moved so far in dir.
        /// </summary>
        public void SaveIncludedFiles(string dir,
            bool includeOriginalFiles,
            bool includeSignedFiles,
            bool includeSignatureFiles,
            bool includeTimestampFiles)
        {
            MultipleSigning[] items = signedFilesOverviewGrid1.GetAllMultipleSignings();

            // Rows are counted from 1 across all signings. The file counter restarts at 1 for each
            // signing.
            int numberOfRow = 1;
            int numberOfFile;

            string fileName;

            foreach (MultipleSigning ms in items)
            {
                numberOfFile = 1;

                foreach (FileToSignAndTimestamp fst in ms.FilesToSignAndTimestamp)
                {
                    // The prefix is "row.file.". For example, the second file of the third signing
                    // gets "3.2.", so an original named report.pdf becomes 3.2.report.pdf.
                    fileName = numberOfRow.ToString() + "." + numberOfFile.ToString() + ".";
                    
                    if (includeOriginalFiles)
                    {
                        string filePath = Path.Combine(dir, fileName + fst.OriginalFileName);

                        // File.Move throws when the destination exists, so any file already there
                        // under that name is deleted first.
                        File.Delete(filePath); //delete exsisting file
                        File.Move(fst.GetOriginalFilePath(), filePath);
                    }

                    if (includeSignedFiles)
                    {
                        // When OriginalFileIsSignedFile is set and originals were already moved,
                        // the signed file is not moved a second time. In every other case it is
                        // moved under its own name.
                        if (!(fst.OriginalFileIsSignedFile) || !(includeOriginalFiles))
                        {
                            string filePath = Path.Combine(dir, fileName + fst.SignedFileName);

                            File.Delete(filePath);//delete exsisting file
                            File.Move(fst.GetSignedFilePath(), filePath); 
                        }
                    }

                    if (includeSignatureFiles)
                    {
                        // Signature and timestamp files are moved only when the item has a name
                        // for them. An item without one is skipped silently.
                        if (!string.IsNullOrEmpty(fst.SignatureFileName))
                        {
                            string filePath = Path.Combine(dir, fileName + fst.SignatureFileName);

                            File.Delete(filePath);//delete exsisting file
                            File.Move(fst.GetSignaturePath(), filePath);
                        }
                    }

                    if (includeTimestampFiles)
                    {
                        if (!string.IsNullOrEmpty(fst.TimestampFileName))
                        {
                            string filePath = Path.Combine(dir, fileName + fst.TimestampFileName);

                            File.Delete(filePath);//delete exsisting file
                            File.Move(fst.GetTimestampPath(), filePath);
                        }
                    }

                    numberOfFile++;
                }

                numberOfRow++;
            }
        }
    }
}
