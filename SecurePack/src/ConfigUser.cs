/*
 * Keeps per-user settings (window geometry, splitter position, last-used directories and a nested
 * Config) and stores them as XML, encrypted as a whole, in one file at
 * Paths.UserConfigDirAndFileName. Load is the entry point. With no file, it builds defaults and
 * saves them at once. Otherwise it decrypts and deserializes the file, forces one signature flag
 * back on, and rejects a file whose stored login differs from the logged-in user. Read failures
 * move the file aside with an .error suffix and close the application. Login and GuidProp read the
 * current user from the main form and return an empty string when nobody is logged in.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SecurePackLibrary;

namespace SecurePack
{
  /// <summary>
  /// Uzivatelska konfigurace pro danneho uzivatele
  /// </summary>
  public class ConfigUser
  {
    [XmlIgnore]
    public static string Login
    {
      get
      {
        if (SMainForm._Instance == null || SMainForm._Instance._LoggedUser == null)
          return String.Empty;

        return SMainForm._Instance._LoggedUser.Login;
      }
    }
    [XmlIgnore]
    public static string GuidProp
    {
      get
      {
        if (SMainForm._Instance == null || SMainForm._Instance._LoggedUser == null)
          return String.Empty;

        return SMainForm._Instance._LoggedUser.UserGuid;
      }
    }

    /// <summary>
    /// These initializers run on every construction, including the one XmlSerializer performs
    /// before it fills fields. A new config is therefore stamped with the current user, while a
    /// loaded one keeps the stored values wherever the XML has them.
    /// </summary>
    public string UserLoginName = Login;
    public string UserGuid = GuidProp;

    public int MainFormWindowWidth;
    public int MainFormWindowHeight;
    public int MainFormWindowPositionX;
    public int MainFormWindowPositionY;
    public bool MainFormWindowMaximized;
    /// <summary>
    /// This default applies to new configs and to files that lack this element, because
    /// deserialization overwrites only the fields present in the XML.
    /// </summary>
    public int MainFormSplitterDistance = 250;
    public string ModuleConversionToPdfLastDirectory;
    public String ModuleSignWizardLastDirectory;
    public String ModuleSignGridContextMenuLastDirectory;
    public string ModuleVerificationWizardLastDirectory;
    public string ModuleVerificationGridContextMenuLastDirectory;
    public string ModuleCustomCertManagementGridContextMenuLastDirectory;

    public Config Config = new Config();

    public bool InitialConfigSavedByUser = false;

    /// <summary>
    /// Builds the serializer that Save uses, with an XmlAttributeOverrides entry telling it to
    /// ignore a ConfigUser member named Cert; Load deserializes with a plain XmlSerializer instead.
    /// </summary>
    public System.Xml.Serialization.XmlSerializer CreateOverrider()
    {
      System.Xml.Serialization.XmlAttributeOverrides overrides = new System.Xml.Serialization.XmlAttributeOverrides();
      System.Xml.Serialization.XmlAttributes attrs = new System.Xml.Serialization.XmlAttributes();

      attrs = new System.Xml.Serialization.XmlAttributes();
      // Setting XmlIgnoreAttribute to true prevents the field/property
      // from being serialized.
      attrs.XmlIgnore = true;

      overrides.Add(typeof(ConfigUser), "Cert", attrs);

      System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(ConfigUser), overrides);

      return s;
    }

    public bool Save()
    {
      // Serializing into memory first means an exception here propagates before the file is
      // opened, so FileMode.Create has not yet truncated the existing config.
      var s = this.CreateOverrider();
      System.IO.MemoryStream ms = new MemoryStream();
      s.Serialize(ms, this);

      try
      {
        using (FileStream fs = new FileStream(Paths.UserConfigDirAndFileName, FileMode.Create, FileAccess.Write, FileShare.None))
        {
          using (BinaryWriter writer = new BinaryWriter(fs))
          {
            // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the file
            // holds exactly the encrypted payload, which Load reads back whole.
            writer.Write(Crypto.EncryptOneOff(ms.ToArray()));
          }
        }
      }
      catch (FormatException exc) // Raised in the EncryptOneOff()
      {
        System.Windows.Forms.MessageBox.Show("Chyba při ukládání do souboru " + Paths.UserConfigDirAndFileName + ".",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand
          );
        // Only FormatException and IOException are turned into a message box and a false result;
        // any other exception reaches the caller.
        return false;
      }
      catch (IOException e2)
      {
        System.Windows.Forms.MessageBox.Show("Nelze vytvořit soubor " + Paths.UserConfigDirAndFileName + ".",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand
          );
        return false;
      }
      finally
      {
        ms.Close();
      }

      return true;
    }

    public static ConfigUser Load()
    {
      // First run for this path: create the defaults, write them and return them, even if Save
      // reported failure, since its result is not checked.
      if (!System.IO.File.Exists(Paths.UserConfigDirAndFileName))
      {
        ConfigUser uc = new ConfigUser();

        uc.Config.ConvertToPdfByDefault = true;
        uc.Config.Signature.FileSignature.IncludeCertificates = true;
        uc.Config.Signature.FileSignature.IsDetached = true;
        uc.Config.Signature.CommonSignatureConfig.HashAlgorithm = HashAlgorithm.SHA256;
        uc.Config.Signature.PDFSignature.InnerSignature = true;
        uc.Config.Signature.PDFSignature.WidgetSettings.WidgetOnFirstPageNotLastPage = true;
        uc.Config.Signature.XmlSignatureConfig.InnerSignature = true;
        uc.Config.Signature.ZfoSignature.InnerSignature = true;

        uc.Save();

        return uc;
      }

      try
      {
        byte[] byessss;
        ConfigUser cfg = null;

        using (FileStream fs = new FileStream(Paths.UserConfigDirAndFileName, FileMode.Open))
        {
          // Reads the whole file into one buffer sized from the stream length; decryption happens
          // only after the file is closed.
          byessss = new byte[fs.Length];
          fs.Read(byessss, 0, (int)fs.Length);
        }

        {
          XmlSerializer deserializer = new XmlSerializer(typeof(ConfigUser));

          using (StreamReader reader = Crypto.DecryptToSreamReaderOneOff(byessss))
          {
            cfg = (ConfigUser)deserializer.Deserialize(reader);
            // Force this to to true - this is additional and quite simple protection against changing
            // this value by the end user.
            cfg.Config.Signature.FileSignature.IncludeCertificates = true;
          }

          // Configuration check - if the login differ from the logged user, recreate the config!
          if (cfg.UserLoginName != SMainForm._Instance._LoggedUser.Login)
          {
            // A null result tells the caller that the file belongs to another login; the file
            // itself is left on disk.
            return null;
          }

          return cfg;
        }
      }
      catch (FormatException exc)
      {
        System.Windows.Forms.MessageBox.Show("Chyba při čtení obsahu konfiguračního souboru " + Paths.UserConfigDirAndFileName + ".",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand
          );

        // The unreadable file is copied to the same name plus .error and then deleted, so the next
        // Load finds no file and writes fresh defaults.
        ConfigUser.BackUpAndDeleteFile(Paths.UserConfigDirAndFileName, ".error", true);
        // Application.Exit only asks the message loops to close, so execution continues here and
        // null is still returned to the caller.
        System.Windows.Forms.Application.Exit();
        return null;
      }
      catch (IOException exc)
      {
        System.Windows.Forms.MessageBox.Show("Nelze přečíst konfigurační soubor " + Paths.UserConfigDirAndFileName + ".",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand
          );

        ConfigUser.BackUpAndDeleteFile(Paths.UserConfigDirAndFileName, ".error", true);
        System.Windows.Forms.Application.Exit();
        return null;
      }
      catch (Exception exc)
      {
        System.Windows.Forms.MessageBox.Show("Chyba při čtení konfiguračního souboru " + Paths.UserConfigDirAndFileName + ".",
          "Chyba",
          MessageBoxButtons.OK,
          MessageBoxIcon.Hand
          );

        ConfigUser.BackUpAndDeleteFile(Paths.UserConfigDirAndFileName, ".error", true);
        System.Windows.Forms.Application.Exit();
        return null;
      }
    }

    /// <summary>
    /// Ulozi soubor pro zalohu s danou priponou. Neresi zadnou vyjimku.
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="addSuffix"></param>
    /// <param name="replaceExisting"></param>
    private static void BackUpAndDeleteFile(string filename, string addSuffix, bool replaceExisting)
    {
      try
      {
        // The copy overwrites any earlier .error backup. Failures are swallowed, and a failed copy
        // skips the delete, so the original file stays in place.
        System.IO.File.Copy(filename, filename + addSuffix, true);
        System.IO.File.Delete(filename);
      }
      catch
      {
      }
    }
  }
}
