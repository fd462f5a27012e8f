/*
 * Lets the user pick a signing certificate either from the personal certificate store, shown in a
 * grid, or from a key file opened with a password. The choice is exposed as a certificate object
 * or as a TmsCertConfig. Two single-item option sets act as one radio group: each ValueChanged
 * handler unchecks the other, and that cascaded event disables the other side's controls.
 * m_SelectedCert caches the grid selection, while a chosen file is read from disk each time
 * SelectedCertificate is requested. ValidateForm checks the active side and reports the first
 * problem in a message box.
 */
using SBX509;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using SecurePackLibrary;
using SecurePack.Logic;

namespace SecurePack.Controls
{
  public partial class CertSelection : UserControl
  {
    private TElX509Certificate m_SelectedCert = null;
    /// <summary>
    /// True while the file option is checked. SelectedCertificate uses it to choose between loading
    /// the file and returning m_SelectedCert.
    /// </summary>
    private bool m_UseCertFromStore;

    public CertSelection()
    {
      this.InitializeComponent();
      this.optCertFromFile.DrawFilter = AppUITweaks.HideFocusRect;
      this.optCertFromStore.DrawFilter = AppUITweaks.HideFocusRect;
      if (!this.DesignMode)
        this.BindCertificatesInStoreGrid();
      // Both sides start disabled; checking the store option last raises its ValueChanged handler,
      // which enables the grid.
      this.certSelectionGrid1.Enabled = false;
      this.pnlCertFromFileControls.Enabled = false;
      this.optCertFromStore.CheckedIndex = 0;
    }

    public void BindCertificatesInStoreGrid()
    {
      // Each certificate from the store named MY becomes a grid row with selection type None and
      // the certificate object attached.
      TElX509Certificate[] certificates = CertUtils.GetTElX509StoreCertificates("MY", true);
      List<CertInStore> list = new List<CertInStore>();
      foreach (TElX509Certificate cert in certificates)
      {
        CertInStore item = new CertInStore(
          cert.SubjectName.CommonName,
          cert.IssuerName.CommonName,
          cert.ValidFrom,
          cert.ValidTo,
          CertSelectionType.None,
          cert
        );

        // When the issuer has no common name, the issuer organization is shown instead, so the
        // column is not blank.
        if (String.IsNullOrEmpty(item.IssuerName))
          item.IssuerName = cert.IssuerName.Organization;

        list.Add(item);
      }
      this.certSelectionGrid1._DataSource = list;
    }

    private void certSelectionGrid1_GridSelectionChanged(object sender, CustomGridEventArgs e)
    {
      if (this.certSelectionGrid1._SelectionSingle != null)
        this.m_SelectedCert = this.certSelectionGrid1._SelectionSingle.Certificate as TElX509Certificate;
      else
        this.m_SelectedCert = null;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public TmsCertConfig CertConfiguration
    {
      get
      {
        TmsCertConfig cfg = new TmsCertConfig();

        // Store is chosen only when its option is checked; in every other state, including neither
        // option checked, the file path and password are returned.
        if (this.optCertFromStore.CheckedIndex == 0)
        {
          cfg.CertSource = CertSource.store;
          // SelectedCertificate goes by m_UseCertFromStore rather than by the option checked here;
          // the ValueChanged handlers keep the two in step.
          cfg.CertThumbprint = Cert.GetCertThumbprint(SelectedCertificate);
        }
        else
        {
          cfg.CertSource = CertSource.file;
          cfg.CertFileName = this.tbCertFilePath.Value;
          cfg.CertFilePassword = this.tbCertFilePassword.Value;
        }

        return cfg;
      }
      set
      {
        if (value.CertSource == CertSource.store)
        {
          // For a store source, this only preselects the matching grid row by thumbprint; it does
          // not change which option is checked.
          this.certSelectionGrid1._PreSelectCertificate(value.CertThumbprint);
        }
        else
        {
          // Checking the file option raises its handler, which unchecks the store option and
          // enables the file panel before the fields are filled.
          this.optCertFromFile.CheckedIndex = 0;
          this.tbCertFilePath.Value = value.CertFileName;
          this.tbCertFilePassword.Value = value.CertFilePassword;
        }
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public CertSource CertSource
    {
      get
      {
        // Returns file only when the file option is checked, and store otherwise, including when
        // neither is checked.
        if (this.optCertFromFile.CheckedIndex == 0)
          return CertSource.file;
        else
          return CertSource.store;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public TElX509Certificate SelectedCertificate
    {
      get
      {
        if (this.m_UseCertFromStore)
        {
          TElX509Certificate cert = new TElX509Certificate();
          FileStream file = null;

          try
          {

            if (!File.Exists(this.tbCertFilePath.Value))
              return null;

            // A new certificate object is loaded on every call, so repeated reads reopen the file;
            // exceptions from the loaders reach the caller.
            file = new FileStream(this.tbCertFilePath.Value, FileMode.Open, FileAccess.Read);
            int fileFormat = TElX509Certificate.DetectCertFileFormat(file);
            // Format detection reads from the stream, so the stream is rewound before loading.
            file.Position = 0;

            // Format 1 is loaded without a password, 2 by the PEM loader and 3 by the PFX loader,
            // both with the typed password; any other result yields null.
            switch (fileFormat)
            {
              case 1:
                cert.LoadFromStream(file, 0);
                break;
              case 2:
                cert.LoadFromStreamPEM(file, this.tbCertFilePassword.Value, 0);
                break;
              case 3:
                cert.LoadFromStreamPFX(file, this.tbCertFilePassword.Value, 0);
                break;
              default:
                return null;
            }

            return cert;
          }
          finally
          {
            // Runs on every exit, including the early null returns, so the file handle is always
            // released.
            if (file != null)
              file.Close();
          }
        }
        else
          return this.m_SelectedCert;
      }
    }

    private void optCertFromStore_ValueChanged(object sender, EventArgs e)
    {
      // Trace: clicking file sets the file index to 0. Its handler sets the store index to -1, so
      // this handler runs with value false and disables the grid. Clicking store reverses this,
      // and the cascaded file handler resets m_UseCertFromStore to false and disables the file
      // panel.
      bool value = this.optCertFromStore.CheckedIndex == 0;
      if (value)
        this.optCertFromFile.CheckedIndex = -1;
      this.certSelectionGrid1.Enabled = value;
    }

    private void optCertFromFile_ValueChanged(object sender, EventArgs e)
    {
      bool value = this.optCertFromFile.CheckedIndex == 0;
      if (value)
        this.optCertFromStore.CheckedIndex = -1;
      this.m_UseCertFromStore = value;
      this.pnlCertFromFileControls.Enabled = value;
    }

    private void certSelectionGrid1_GridRowDoubleClick(object sender, EventArgs e)
    {
      // Opens the system certificate detail dialog for the current selection, owned by the parent
      // form's window.
      Cert.ShowCertDetailSystemDialog(this.SelectedCertificate, this.ParentForm.Handle);
    }

    /// <summary>
    /// Zobrazi informativni hlasku po neuspesnem podepsani.
    /// </summary>

    public static void ShowSignErrorMessage(CertSource certSource)
    {
      if (certSource == CertSource.store)
      {
        MessageBox.Show("Vybraným certifikátem nelze dokument podepsat.",
        "Chyba",
        MessageBoxButtons.OK,
        MessageBoxIcon.Hand);
      }
      else
      {
        MessageBox.Show("Byl zadán špatný certifikát nebo jeho heslo.",
        "Chyba",
        MessageBoxButtons.OK,
        MessageBoxIcon.Hand);
      }

      return;
    }

    /// <summary>
    /// Slouzi k validaci hodnot v tomto dialogu.
    /// </summary>
    public bool ValidateForm()
    {
      // Checks run in the order path, existence, password and stop at the first failure; with
      // neither option checked, nothing is validated and true is returned.
      if (this.optCertFromFile.CheckedIndex == 0)
      {
        if (String.IsNullOrEmpty(this.tbCertFilePath.Value))
        {
          MessageBox.Show("Soubor s certifikátem nebyl zadán.",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);

          return false;
        }

        if (!File.Exists(this.tbCertFilePath.Value))
        {
          MessageBox.Show("Soubor s certifikátem nebyl nalezen.",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);

          return false;
        }

        if (String.IsNullOrEmpty(this.tbCertFilePassword.Value))
        {
          MessageBox.Show("Heslo k certifikátu není zadáno.",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);

          return false;
        }
      }
      else if (this.optCertFromStore.CheckedIndex == 0)
      {
        bool certExists = this.SelectedCertificate != null;
        if (!certExists)
        {

          MessageBox.Show("Nebyl vybrán žádný certifikát z úložiště.",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand);

          return false;
        }
      }
      return true;
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
      if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
        this.tbCertFilePath.Value = this.openFileDialog1.FileName;
    }
  }
}
