/*
 * Shows a list of file paths in an Infragistics UltraListView. m_SelectedFiles holds the paths,
 * and BindData rebuilds every row from it, so each change to that list ends in a BindData call:
 * adding through the dialog or drag-and-drop, deleting, deleting all, assigning _SelectedFiles, or
 * switching view. Each row keeps its FileInfo in Tag, and the selection and checked-item
 * properties read paths back from there rather than from the list. BindData raises
 * ListViewFilesCountChanged with the list's count, or zero when the list is null. When
 * UseGlobalShellList is set, AddDocuments and _ActionDelete also update
 * SMainForm._Instance.ShellFilesList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SecurePack.Logic;
using System.Globalization;
using Infragistics.Win.UltraWinListView;
using SecurePackLibrary;

namespace SecurePack.Controls
{
    public partial class ListView : UserControl
    {
        /// <summary>
        /// IconManager fills these two lists, and the index it returns for each file becomes that
        /// row's Appearance.Image. BindData empties them through ClearLists before each rebuild,
        /// which keeps indexes in step with the rows.
        /// </summary>
        private ImageList m_SmallImageList = new ImageList();
        private ImageList m_LargeImageList = new ImageList();
        /// <summary>
        /// Starts at the user's documents folder. After each dialog pick it moves to the folder of
        /// the first chosen file, and through _LastDirectory it changes only to a folder that
        /// exists.
        /// </summary>
        private string m_FileDialogInitialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// May be null; BindData treats null as an empty list with a count of zero. The
        /// _SelectedFiles getter creates it lazily, so code that calls m_SelectedFiles.Add relies
        /// on an earlier read of _SelectedFiles.
        /// </summary>
        private List<string> m_SelectedFiles;
        private IconManager m_IconManager;
        /// <summary>
        /// The keys given to SubItemColumns.Add in InitListView are the same strings BindData and
        /// _CheckItemsForPdfConversionSupport use to index SubItems, so renaming one means renaming
        /// the other.
        /// </summary>
        private UltraListViewSubItemColumn colFilePath;
        private UltraListViewSubItemColumn colFileSize;
        private UltraListViewSubItemColumn colDateModified;
        private UltraListViewSubItemColumn colFileAttributes;
        private UltraListViewSubItemColumn colConversionSupported;
        /// <summary>
        /// Checked both when the menu opens and in the right-click handler, so a false value
        /// suppresses the menu on either path.
        /// </summary>
        private bool m_AllowContextMenu = true;
        private bool m_UseGlobalShellList;
        public event EventHandler<ListViewFilesCountEventArgs> ListViewFilesCountChanged;
        /// <summary>
        /// Cached checkbox state: _CheckedItems reads this field, and the _ShowCheckboxes getter
        /// refreshes it from the list view's CheckBoxStyle.
        /// </summary>
        private bool m_ShowCheckboxes;
        private bool m_ShowPDFColumn;

        public ListView()
        {
            // Must run before the lines below, because it creates ultraListView1, which they
            // configure.
            InitializeComponent();

            ultraListView1.DrawFilter = AppUITweaks.HideFocusRect;

            InitListView();
        }

        private void InitListView()
        {
            // IconManager receives the lists before their settings are applied; this works because
            // nothing is added to them until BindData.
            m_IconManager = new IconManager(this.m_SmallImageList, this.m_LargeImageList);

            // Changing ColorDepth or ImageSize of a WinForms ImageList discards any images already
            // in it, so these settings belong here, before any icon is added.
            m_SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
            m_SmallImageList.ImageSize = new Size(16, 16);
            m_LargeImageList.ImageSize = new Size(32, 32);
            ultraListView1.AllowDrop = true;

            if ((this.ultraListView1.View != UltraListViewStyle.List) || (this.ultraListView1.View != UltraListViewStyle.Details))
            {
                ultraListView1.View = UltraListViewStyle.Details;
            }

            this.ultraListView1.ViewSettingsDetails.ImageList = this.m_SmallImageList;
            this.ultraListView1.ViewSettingsIcons.ImageList = this.m_LargeImageList;

            ultraListView1.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            ultraListView1.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            // Turns off the tooltip setting that the designer code enabled.
            ultraListView1.ItemSettings.SubItemsVisibleInToolTipByDefault = false;

            colFilePath = ultraListView1.SubItemColumns.Add("FilePath");
            colFileSize = ultraListView1.SubItemColumns.Add("FileSize");
            colDateModified = ultraListView1.SubItemColumns.Add("DateModified");
            colFileAttributes = ultraListView1.SubItemColumns.Add("FileAttributes");
            colConversionSupported = ultraListView1.SubItemColumns.Add("ConversionSupported");

            // This column holds a Bitmap rather than text: BindData puts either the PdfLogo16
            // resource or null in it.
            colConversionSupported.DataType = typeof(Bitmap);
            colConversionSupported.Text = "Konverze";
            colConversionSupported.Width = 60;
            colConversionSupported.SubItemAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;

            colFilePath.DataType = typeof(string);
            colFilePath.Text = "Umístění";
            colFilePath.Width = 160;

            colFileSize.DataType = typeof(string);
            colFileSize.Text = "Velikost";
            colFileSize.SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            colFileSize.Width = 100;

            colFileAttributes.DataType = typeof(string);
            colFileAttributes.Text = "Atributy";
            colFileAttributes.SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            colFileAttributes.Width = 60;

            colDateModified.DataType = typeof(DateTime);
            colDateModified.Text = "Datum a čas";
            colDateModified.SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            // Joins the culture's short date and long time patterns; under en-US this gives
            // "M/d/yyyy h:mm:ss tt". The column is typed DateTime, so the value is formatted but
            // stored as a date.
            colDateModified.Format = string.Format("{0} {1}", CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
            colDateModified.Width = 110;

            this.ultraListView1.MainColumn.DataType = typeof(string);
            this.ultraListView1.MainColumn.Text = "Soubor";
            this.ultraListView1.MainColumn.Width = 160;

            // Hidden by default, but BindData still fills the column's values; _ShowPDFColumn
            // toggles only its visibility.
            colConversionSupported.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
        }

        /// <summary>
        /// The getter never returns null, because it stores a new empty list on first read. The
        /// setter replaces the list by reference and rebuilds the rows, so assigning null clears
        /// the view and reports zero. Adding to the returned list without assigning it does not
        /// refresh the rows.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<string> _SelectedFiles
        {
            get
            {
                if (m_SelectedFiles == null)
                {
                    m_SelectedFiles = new List<string>();
                }

                return m_SelectedFiles;
            }
            set
            {
                m_SelectedFiles = value;
                BindData();
            }
        }

        [Description(" ")]
        [Category("_ListView")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool UseGlobalShellList
        {
            get { return m_UseGlobalShellList; }
            set { m_UseGlobalShellList = value; }
        }

        /// <summary>
        /// A path for which Directory.Exists is false, including null, is ignored, and the previous
        /// folder is kept.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string _LastDirectory
        {
            get
            {
                return this.m_FileDialogInitialDir;
            }
            set
            {
                if (System.IO.Directory.Exists(value))
                {
                    this.m_FileDialogInitialDir = value;
                }
            }
        }

        /// <summary>
        /// Clearing the rows and the icon lists together lets icon indexes start again from zero on
        /// each rebuild. For every path, a FileInfo is read from disk and one row is built with
        /// five sub-items.
        /// </summary>
        private void BindData()
        {
            ultraListView1.Items.Clear();
            m_IconManager.ClearLists();

            if (m_SelectedFiles == null)
            {
                this.OnListViewFilesCountChanged(this, new ListViewFilesCountEventArgs(0));
                return;
            }

            // The supported extensions are fetched once per rebuild from the user's conversion
            // setting, so this needs SMainForm._Instance and its config whenever the list is
            // non-null.
            List<string> supportedtypes = SecurePackLibrary.ConversionToPdfLogic.GetSupportedFileTypes(SMainForm._Instance._ConfigUser.Config.Conversion);

            foreach (string fileName in m_SelectedFiles)
            {
                FileInfo fileInfo = new FileInfo(fileName);

                int iconIndex = m_IconManager.AddFileIcon2(fileInfo.FullName);

                // The full path is the item key. Tag holds the FileInfo that the selection
                // properties and the PDF check cast back from.
                UltraListViewItem item = ultraListView1.Items.Add(fileInfo.FullName, fileInfo);
                item.Tag = fileInfo;
                // Details view shows only the file name, because the folder has its own column;
                // the other views show the full path. This is why a view change triggers BindData.
                item.Value = ultraListView1.View == UltraListViewStyle.Details ? fileInfo.Name : fileInfo.FullName;
                item.Appearance.Image = iconIndex;

                // Uses the path string as it was given, whereas the key and Tag use
                // FileInfo.FullName.
                item.SubItems["FilePath"].Value = Path.GetDirectoryName(fileName);
                item.SubItems["FileSize"].Value = GetStringFileSize(fileInfo.Length);
                item.SubItems["DateModified"].Value = fileInfo.LastWriteTime;
                item.SubItems["FileAttributes"].Value = GetFileAttributesString(fileInfo);
                // The extension is lower-cased, with its leading dot, before the lookup. A hit
                // shows PdfLogo16; otherwise the cell is null and stays empty.
                item.SubItems["ConversionSupported"].Value = (supportedtypes.Contains(Path.GetExtension(fileName).ToLower()) ? Properties.Resources.PdfLogo16 : null);
            }

            // Raised after every rebuild, even when the count is unchanged.
            this.OnListViewFilesCountChanged(this, new ListViewFilesCountEventArgs(m_SelectedFiles.Count));
        }

        /// <summary>
        /// Uses 1024-based units, and integer division truncates. For example, 1536 gives "1 KB",
        /// 1048575 gives "1023 KB" and 5368709120 gives "5 GB".
        /// </summary>
        private string GetStringFileSize(long filesize)
        {
            if (filesize < 1024) //B
            {
                return filesize.ToString() + " B";
            }
            else if (filesize >= 1024 && filesize < 1048576) //kB
            {
                return (filesize / 1024).ToString() + " KB";
            }
            else if (filesize >= 1048576 && filesize < 1073741824) //MB
            {
                return (filesize / 1048576).ToString() + " MB";
            }
            else if (filesize >= 1073741824) //GB
            {
                return (filesize / 1073741824).ToString() + " GB";
            }

            return string.Empty;
        }

        /// <summary>
        /// Recomputes only the conversion icons of the existing rows for the given type, without a
        /// rebuild, and reads each extension from the FileInfo in Tag. The next BindData goes back
        /// to the type in the user's config.
        /// </summary>
        public void _CheckItemsForPdfConversionSupport(PDFConversionType conversionType)
        {
            List<string> supportedtypes = SecurePackLibrary.ConversionToPdfLogic.GetSupportedFileTypes(conversionType);

            foreach (UltraListViewItem item in ultraListView1.Items)
            {
                string itemextension = ((FileInfo)item.Tag).Extension.ToLower();
                item.SubItems["ConversionSupported"].Value = (supportedtypes.Contains(itemextension) ? Properties.Resources.PdfLogo16 : null);
            }

            // Repaints, so the changed images show at once.
            this.ultraListView1.Refresh();
        }

        /// <summary>
        /// Always four characters in the fixed order r, a, h, s, with "-" for each flag not set.
        /// For example, a read-only file with the archive flag gives "ra--".
        /// </summary>
        private string GetFileAttributesString(FileInfo fi)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly ? "r" : "-");
            sb.Append((fi.Attributes & FileAttributes.Archive) == FileAttributes.Archive ? "a" : "-");
            sb.Append((fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden ? "h" : "-");
            sb.Append((fi.Attributes & FileAttributes.System) == FileAttributes.System ? "s" : "-");

            string str = sb.ToString();
            return str;
        }

        /// <summary>
        /// Returns null when nothing is selected. With several rows selected it returns the first
        /// entry of SelectedItems.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _FileSingleSelection
        {
            get
            {
                if (ultraListView1.SelectedItems.Count == 0)
                {
                    return null;
                }

                return ((FileInfo)ultraListView1.SelectedItems[0].Tag).FullName;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing is selected, so callers test for null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> _FileMultiSelection
        {
            get
            {
                if (ultraListView1.SelectedItems.Count == 0)
                {
                    return null;
                }

                List<string> selectedpaths = new List<string>();
                foreach (UltraListViewItem item in ultraListView1.SelectedItems)
                {
                    selectedpaths.Add(((FileInfo)item.Tag).FullName);
                }

                return selectedpaths;
            }
        }

        /// <summary>
        /// Returns null either when the cached m_ShowCheckboxes is false or when nothing is
        /// checked.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> _CheckedItems
        {
            get
            {
                if (m_ShowCheckboxes == false || ultraListView1.CheckedItems.Count == 0)
                {
                    return null;
                }

                List<string> selectedpaths = new List<string>();
                foreach (UltraListViewItem item in ultraListView1.CheckedItems)
                {
                    selectedpaths.Add(((FileInfo)item.Tag).FullName);
                }

                return selectedpaths;
            }
        }

        /// <summary>
        /// Does nothing unless a row is selected; otherwise it passes that row's full path to
        /// ShellFunctions.Open.
        /// </summary>
        public void _ActionOpenSelectedFile()
        {
            if (this._FileSingleSelection != null)
            {
                ShellFunctions.Open(this._FileSingleSelection);
            }
        }

        public void _ActionAddDocuments()
        {
            openFileDialog1.InitialDirectory = this.m_FileDialogInitialDir;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Files are added before the folder is remembered. The next dialog opens in the
                // folder of the first returned name.
                AddDocuments(openFileDialog1.FileNames);

                if (openFileDialog1.FileNames.Length > 0)
                {
                    m_FileDialogInitialDir = Path.GetDirectoryName(openFileDialog1.FileNames[0]);
                }
            }
        }

        /// <summary>
        /// Files are deduplicated with List.Contains, which compares strings exactly and
        /// case-sensitively, so "C:\a.doc" and "c:\A.doc" both get in. Only new paths are copied to
        /// the shared list, and the view is rebuilt once for the whole batch, not once per file.
        /// </summary>
        private void AddDocuments(string[] filenames)
        {
            bool updaterequired = false;

            foreach (string filename in filenames)
            {
                // Reading _SelectedFiles here ensures m_SelectedFiles exists before the Add below.
                if (!_SelectedFiles.Contains(filename))
                {
                    if (UseGlobalShellList)
                    {
                        SMainForm._Instance.ShellFilesList.Add(filename);
                    }
                    m_SelectedFiles.Add(filename);
                    updaterequired = true;
                }
            }

            if (updaterequired)
            {
                this.BindData();
            }
        }

        /// <summary>
        /// Resolves the shortcut through FileUtils2.GetShortcutTarget and adds the target only when
        /// File.Exists confirms it; otherwise the link is dropped without notice.
        /// </summary>
        private static void AddShortcutTarget(List<string> files, string linkPath)
        {
            string target = FileUtils2.GetShortcutTarget(linkPath);
            if (File.Exists(target))
            {
                files.Add(target);
            }
        }

        /// <summary>
        /// Adds one path and rebuilds only if the path is new. Unlike AddDocuments, it never
        /// updates the shared shell list.
        /// </summary>
        private void AddDocument(string filename)
        {
            if (!_SelectedFiles.Contains(filename))
            {
                m_SelectedFiles.Add(filename);
                this.BindData();
            }
        }

        /// <summary>
        /// Only FileDrop data is given the Copy effect here.
        /// </summary>
        private void ultraListView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Text data is checked first and taken as a single path: a folder gives its files, a file
        /// gives itself, and anything else ends the drop. Otherwise FileDrop paths are taken one by
        /// one, with folders expanded the same way. In both cases, a path that FileUtils2.IsLink
        /// reports as a shortcut is replaced by its existing target.
        /// </summary>
        private void ultraListView1_DragDrop(object sender, DragEventArgs e)
        {
            List<string> filestoinsert = new List<string>();
            string dragdata = string.Empty;

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                dragdata = (string)e.Data.GetData(DataFormats.Text);

                if (System.IO.Directory.Exists(dragdata))
                {
                    // Directory.GetFiles without a search option lists only the folder's top-level
                    // files, so subfolders are not entered.
                    List<string> folderfiles = System.IO.Directory.GetFiles(dragdata).ToList();
                    foreach (string filepath in folderfiles)
                    {
                        if (FileUtils2.IsLink(filepath))
                        {
                            AddShortcutTarget(filestoinsert, filepath);
                        }
                        else
                        {
                            filestoinsert.Add(filepath);
                        }
                    }
                }
                else if (System.IO.File.Exists(dragdata))
                {
                    if (FileUtils2.IsLink(dragdata))
                    {
                        AddShortcutTarget(filestoinsert, dragdata);
                    }
                    else
                    {
                        filestoinsert.Add(dragdata);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] droppedPaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (droppedPaths != null && droppedPaths.Length > 0)
                {
                    foreach (string path in droppedPaths)
                    {
                        if (System.IO.Directory.Exists(path))
                        {
                            List<string> folderfiles = System.IO.Directory.GetFiles(path).ToList();
                            foreach (string filepath in folderfiles)
                            {
                                if (FileUtils2.IsLink(filepath))
                                {
                                    AddShortcutTarget(filestoinsert, filepath);
                                }
                                else
                                {
                                    filestoinsert.Add(filepath);
                                }
                            }
                        }
                        else
                        {
                            // Any dropped path that is not a folder is treated as a file; its
                            // existence is not checked at this point.
                            if (FileUtils2.IsLink(path))
                            {
                                AddShortcutTarget(filestoinsert, path);
                            }
                            else
                            {
                                filestoinsert.Add(path);
                            }
                        }
                    }
                }
                else
                {
                    return;
                }
            }

            // No rebuild happens when every candidate was dropped, for example when a folder was
            // empty or all its shortcuts pointed nowhere.
            if (filestoinsert != null && filestoinsert.Count > 0)
            {
                this.AddDocuments(filestoinsert.ToArray());
            }
        }

        [Description("Povolit zobrazeni context menu")]
        [Category("_ListView")]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _AllowContextMenu
        {
            get { return m_AllowContextMenu; }
            set { this.m_AllowContextMenu = value; }
        }

        /// <summary>
        /// The getter reads the live CheckBoxStyle; the setter maps true to CheckBox and false to
        /// None.
        /// </summary>
        [Description("Povolit zobrazeni checkboxu")]
        [Category("_ListView")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _ShowCheckboxes
        {
            get
            {
                m_ShowCheckboxes = (ultraListView1.ViewSettingsDetails.CheckBoxStyle == CheckBoxStyle.CheckBox);
                return m_ShowCheckboxes;
            }
            set
            {
                m_ShowCheckboxes = value;
                if (m_ShowCheckboxes)
                {
                    ultraListView1.ViewSettingsDetails.CheckBoxStyle = CheckBoxStyle.CheckBox;
                }
                else
                {
                    ultraListView1.ViewSettingsDetails.CheckBoxStyle = CheckBoxStyle.None;
                }
            }
        }

        /// <summary>
        /// The getter reads the column's VisibleInDetailsView; the setter affects only that
        /// property.
        /// </summary>
        [Description("Zobrazeni sloupce s ikonou PDF pro podporovane typy")]
        [Category("_ListView")]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Localizable(true)]
        public bool _ShowPDFColumn
        {
            get
            {
                m_ShowPDFColumn = (colConversionSupported.VisibleInDetailsView == Infragistics.Win.DefaultableBoolean.True ? true : false);
                return m_ShowPDFColumn;
            }
            set
            {
                m_ShowPDFColumn = value;
                if (m_ShowPDFColumn)
                {
                    colConversionSupported.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.True;
                }
                else
                {
                    colConversionSupported.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
                }
            }
        }

        public void _ActionDeleteAll()
        {
            if (MessageBox.Show("Opravdu chcete odebrat všechny dokumenty?", "Odebrat vše", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Goes through the setter, so BindData clears the rows and reports a count of
                // zero; the shared shell list is left as it was. The next add recreates the list
                // through the getter.
                this._SelectedFiles = null;
            }
        }

        public void _ActionDelete()
        {
            // An empty selection gets a warning and returns before the confirmation is asked.
            if (this._FileMultiSelection == null)
            {
                MessageBox.Show("Označte dokumenty k odebrání!", "Odebrat", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show("Opravdu chcete odebrat označené dokumenty?", "Odebrat", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                List<string> newitems = new List<string>();

                // The selection must be read before _SelectedFiles is reassigned, because the
                // rebind clears the rows and the selection with them.
                foreach (string item in this._SelectedFiles)
                {
                    if (!this._FileMultiSelection.Contains(item))
                    {
                        newitems.Add(item);
                    }
                }

                this._SelectedFiles = newitems;

                // The whole shared list is replaced, so any paths in it that this control did not
                // hold are dropped too.
                if (UseGlobalShellList)
                {
                    // The shared list is given a copy of this control's list.
                    SMainForm._Instance.ShellFilesList = new List<string>(this._SelectedFiles);
                }
            }
        }

        /// <summary>
        /// Cancels the menu when _AllowContextMenu is false. Otherwise it first disables every item
        /// that is not a separator and then enables items by selection: Add always; Delete and
        /// Delete All when at least one row is selected; Open only when exactly one is. For
        /// example, with two of three rows selected, Add, Delete and Delete All are enabled and
        /// Open is not.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (m_AllowContextMenu == false)
            {
                e.Cancel = true;
                return;
            }

            foreach (var item in this.contextMenuStrip1.Items)
            {
                if (item.GetType() != typeof(ToolStripSeparator))
                {
                    var subitem = item as ToolStripItem;
                    if (subitem != null) subitem.Enabled = false;
                }
            }

            if (this._FileMultiSelection != null)
            {
                this.itemDelete.Enabled = true;
                this.itemDeleteAll.Enabled = true;
            }

            if (this._FileSingleSelection != null)
            {
                this.itemDelete.Enabled = true;
            }

            if (this._FileMultiSelection != null && this._FileMultiSelection.Count == 1)
            {
                this.itemOpenFile.Enabled = true;
            }

            this.itemAdd.Enabled = true;
        }

        private void itemAdd_Click(object sender, EventArgs e)
        {
            this._ActionAddDocuments();
        }

        private void itemDelete_Click(object sender, EventArgs e)
        {
            this._ActionDelete();
        }

        private void itemDeleteAll_Click(object sender, EventArgs e)
        {
            this._ActionDeleteAll();
        }

        private void itemOpenFile_Click(object sender, EventArgs e)
        {
            this._ActionOpenSelectedFile();
        }

        /// <summary>
        /// Carries the file count, fixed at construction.
        /// </summary>
        public class ListViewFilesCountEventArgs : EventArgs
        {
            private int _count;
            public ListViewFilesCountEventArgs(int count)
            {
                this._count = count;
            }
            public int Count { get { return this._count; } }
        }

        /// <summary>
        /// The sender is passed on unchanged, so BindData's callers appear as this control.
        /// </summary>
        protected virtual void OnListViewFilesCountChanged(object sender, ListViewFilesCountEventArgs e)
        {
            if (ListViewFilesCountChanged != null)
                ListViewFilesCountChanged(sender, e);
        }

        /// <summary>
        /// Hit-tests the point under the mouse. Right-clicking an unselected row makes it the only
        /// selected and active row, so menu actions apply to it. Right-clicking inside an existing
        /// multi-selection keeps that selection, and right-clicking empty space leaves the
        /// selection as it is.
        /// </summary>
        private void ultraListView1_MouseUp(object sender, MouseEventArgs e)
        {
            Point mouseLocation = e.Location;

            var location = ((UltraListView)sender).UIElement.ElementFromPoint(mouseLocation);
            if (location != null)
            {
                var objectAtMousePosition = (UltraListViewItem)location.GetContext(typeof(UltraListViewItem));
                if (e.Button == MouseButtons.Right)
                {
                    if (objectAtMousePosition != null)
                    {
                        if (objectAtMousePosition.IsSelected == false)
                        {
                            ultraListView1.SelectedItems.Clear();
                            ultraListView1.SelectedItems.Add(objectAtMousePosition);
                            ultraListView1.ActiveItem = objectAtMousePosition;
                        }
                    }

                    if (m_AllowContextMenu)
                    {
                        if (contextMenuStrip1 != null)
                        {
                            // e.Location is relative to ultraListView1, which fills this control
                            // from (0,0), so it also serves as a point relative to this control.
                            contextMenuStrip1.Show(this, mouseLocation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A rebuild is needed because a row's text depends on the view: the file name in Details
        /// view, the full path otherwise.
        /// </summary>
        private void ultraListView1_ViewChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void ultraListView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Uses the same warning and confirmation path as the menu's Delete item.
            if (e.KeyCode == Keys.Delete)
            {
                _ActionDelete();
            }
        }
    }
}
