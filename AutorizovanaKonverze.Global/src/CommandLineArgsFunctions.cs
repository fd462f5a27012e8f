/*
 * Defines the data types shared between parts of the conversion program. cFileInfo carries one
 * input file through conversion, with its State moving through the eFileState values, and builds
 * its validity check and protective-mark text from its own fields. UpdateReport carries progress
 * for one row identified by RowGuid. cBackgroundWorkFilesArgs bundles connection credentials, two
 * certificates and the GUIDs of the files to convert for background work. The EL and LE names of
 * eConversionType match the direction argument that Tools writes into the shell commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutorizovanaKonverze.Global
{
    public enum eConversionType
    {
        None,
        EL,
        LE
    }
    public class cFileInfo
    {
        public string FullPath;
        public string registerGuid;
        public string registerNumber;
        public int PagesCount;
        public int SheetsCount;
        public eFileState State;
        public string ErrorMessage;
        public string Dolozka;
        public List<string> ProtectiveMarks;
        public string anotherProtectiveMarks;
        public DateTime? SignitureDate;
        public DateTime ConversionDate;
        public string InputLabel;
        public string OU;
        public string note;

        public string FileName { get; set; }
        public string GUID { get; set; }
        public string sState { get; set; }

        /// <summary>
        /// A file counts as ready only when both counts are positive and InputLabel is non-empty,
        /// so a new instance fails this check because its int fields start at 0.
        /// </summary>
        public bool IsValid() { return PagesCount > 0 && SheetsCount > 0 && !string.IsNullOrEmpty(InputLabel); }

        public string GetMarks()
        {
            string mark = string.Empty;
            // A null or empty list yields the fixed text "bez zjišťovacího prvku" rather than an
            // empty string.
            if (ProtectiveMarks != null && ProtectiveMarks.Count > 0)
            {
                // Example: marks ["A", "Jiné"] with anotherProtectiveMarks "X" give "A, Jiné - X".
                // Replace acts on every occurrence of "Jiné" in the joined text, and a null
                // anotherProtectiveMarks leaves the text unchanged.
                mark = string.Join(", ", ProtectiveMarks.ToArray());
                if (mark.Contains("Jiné") && anotherProtectiveMarks != null)
                    mark = mark.Replace("Jiné", "Jiné - " + anotherProtectiveMarks);
            }
            else
                mark = "bez zjišťovacího prvku";
            return mark;
        }
    }

    public enum eFileState
    {
        Ready,
        Processing,
        Processed,
        Error
    }

    public class UpdateReport
    {
        public string Message { get; set; }
        public string RowGuid { get; set; }
        public eFileState FileState { get; set; } //ready-to-convert,in-progress,converted,failed
        public int ProgressPercentage { get; set; }//0-100
    }

    public class cBackgroundWorkFilesArgs
    {
        public string ConnectionPoint;
        public string Login;
        public string Password;
        public System.Security.Cryptography.X509Certificates.X509Certificate2 CommercialCert;
        public System.Security.Cryptography.X509Certificates.X509Certificate2 QualifiedCert;
        public List<string> GuidsToConvert;//only those with state ready-to-convert
        public Service.ConversionInfo ConversionInfo;
    }

    public class GridViewConversionInformations
    {
        public int idKonverze { get; set; }
        public int poradoveCislo { get; set; }
        public string organizacniJednotka { get; set; }
        public DateTime datumKonverze { get; set; }
        public string vstupniDokument { get; set; }
        public DateTime? datumSepsani { get; set; }
        public string uzivatel { get; set; }
        public string poznamka { get; set; }
    }

    public class FileVerificationEventArgs
    {
        public List<string> FullFilePaths;//vstupní soubory jsou v poli FullFilePaths
    }
}
