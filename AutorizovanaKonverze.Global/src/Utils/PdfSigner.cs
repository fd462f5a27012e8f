/*
 * Signs a PDF file in place through the SB PDF library with a PKCS#7 signature and an embedded
 * timestamp. AppendSignitureToPDF loads the certificate through CertUtils, opens the file for read
 * and write, adds a signature, and attaches a file-based TSP client. That client raises
 * cli_OnTimestampNeeded, which extracts the hash from the request and asks CurrentConversion for
 * the timestamp bytes. CurrentConversion is static shared state: it must be set before each
 * signing and is cleared after one successful timestamp. Visible signatures get a fixed-size
 * widget from SetSigWidget, with an embedded FreeSerif font built by AddTrueTypeFont from
 * resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using SBPDF;
using SBPDFSecurity;
using SBX509;
using SBPDFCore;
using SBCustomCertStorage;
using SBTSPClient;
using System.Windows.Forms;

using SBASN1Tree;
using AutorizovanaKonverze.Global;


namespace AutorizovanaKonverze.Global.Utils
{
    public static class PdfSigner
    {
        /// <summary>
        /// Widget height and width in PDF units. The margin enlarges existing widget rectangles on
        /// every side.
        /// </summary>
        private const int widgetHeight = 36;
        private const int widgetWidth = 100;
        private const int widgetMargin = 12;
        /// <summary>
        /// Must be set before AppendSignitureToPDF. When it is null, the callback throws internally
        /// and reports an unsuccessful timestamp.
        /// </summary>
        public static ITimeStamp CurrentConversion;


        /// <summary>
        /// Returns true only when every configuration step finished and the document closed with
        /// saving. Any exception, including one from the save, leads to false. The signature and
        /// its timestamp request are produced while the document is saved on close.
        /// </summary>
        public static bool AppendSignitureToPDF(PDFSignatureConfig PDFSignatureConfig, string PDFfileName, 
                                                string Umisteni, string heslo, string otisk)
        {
            // May be null when the lookup fails. For a visible signature, reading its subject then
            // throws, and the method returns false.
            SBX509.TElX509Certificate cert = CertUtils.GetXTElX509Certificate(Umisteni, heslo, otisk);
            bool saved = false;
            FileStream InStream = null;
            TElPDFDocument PDFDocument = new TElPDFDocument();
            try
            {
                //Sign the PDF
                InStream = new FileStream(PDFfileName, FileMode.Open, FileAccess.ReadWrite);
                PDFDocument.Open(InStream);
                try
                {
                    
                    // An encrypted document is rejected by throwing, which ends as a false result.
                    if (PDFDocument.Encrypted)
                    {
                        throw new Exception("Document encrypted");
                    }

                    // AddSignature returns the new signature's index, which is then used to fetch
                    // the signature object.
                    SBPDF.TElPDFSignature sig = PDFDocument.get_Signatures(PDFDocument.AddSignature());

                    SBPDFSecurity.TElPDFPublicKeySecurityHandler PDFPublicKeySecurityHandler = new SBPDFSecurity.TElPDFPublicKeySecurityHandler();
                    sig.Handler = PDFPublicKeySecurityHandler;
                    // The signing time is stored in UTC.
                    sig.SigningTime = DateTime.Now.ToUniversalTime();
                    sig.Reason = PDFSignatureConfig.SignatureReason;

                    if (PDFSignatureConfig.AllowFillInForms)
                    {
                        // The permissions are bit flags combined with OR, so both options can be
                        // set together.
                        sig.AllowedChanges |= 1;
                    }
                    if (PDFSignatureConfig.AllowComment)
                    {
                        sig.AllowedChanges |= 2;
                    }

                    // Any PDFSignatureType value not listed here leaves Invisible at the library
                    // default.
                    switch (PDFSignatureConfig.PDFSignatureType)
                    {
                        case PDFSignatureType.Invisible:
                            sig.Invisible = true;
                            break;
                        case PDFSignatureType.Visible:
                            sig.Invisible = false;
                            break;
                        case PDFSignatureType.MDP:
                            sig.Invisible = false;
                            sig.SignatureType = 2;
                            break;
                    }

                    if (!sig.Invisible)
                    {
                        SetSigWidget(PDFSignatureConfig, sig, PDFDocument, cert);
                    }

                    TElMemoryCertStorage MemoryCertStorage = new TElMemoryCertStorage();
                    MemoryCertStorage.Add(cert, true);

                    PDFPublicKeySecurityHandler.CertStorage = MemoryCertStorage;
                    PDFPublicKeySecurityHandler.SignatureType = SBPDFSecurity.TSBPDFPublicKeySignatureType.pstPKCS7;
                    PDFPublicKeySecurityHandler.CustomName = "Adobe.PPKMS";
                    PDFPublicKeySecurityHandler.HashAlgorithm = GetTElHashAlgorithm(PDFSignatureConfig.HashAlgorithm);
                    
                    // The file TSP client does no network I/O itself. Each timestamp request is
                    // handed to cli_OnTimestampNeeded.
                    TElFileTSPClient tspClient = new TElFileTSPClient();
                    tspClient.OnTimestampNeeded += new SBTSPClient.TSBTimestampNeededEvent(cli_OnTimestampNeeded);
                    tspClient.Options |= 4;
                    PDFPublicKeySecurityHandler.TSPClient = tspClient;

                    saved = true;
                }
                finally
                {
                    // Saves only when saved is true. If a step above threw, the changes are
                    // discarded.
                    PDFDocument.Close(saved);
                }

            }
            catch (System.Net.Sockets.SocketException) 
            {
                  // Every caught exception maps to false. The finally block below still runs after
                  // these returns.
                  return false;
            }
            catch (SBSimpleSSL.EElSimpleSSLClientError)
            {
                  return false;
            }
            catch (IOException) 
            {
                  return false;
            }
            catch (Exception) 
            {
                  return false;
            }
            finally
            {
                // Closes the document without saving if it is still open, then releases the file
                // stream.
                if (PDFDocument.Opened)
                {
                    PDFDocument.Close(false);
                }

                if (InStream != null) { InStream.Close(); }  
            }
            return saved;
        }

        /// <summary>
        /// Example: hash bytes 0A FF become "0A-FF" from BitConverter and then "0AFF", which is
        /// uppercase hex without separators. The reply bytes are written one at a time.
        /// CurrentConversion is cleared only on success. A null hash, a null CurrentConversion or a
        /// failed GetTimeStamp sets Succeeded to false.
        /// </summary>
        private static void cli_OnTimestampNeeded(object Sender, Stream RequestStream, Stream ReplyStream, ref bool Succeeded)
        {
            try
            {
                byte[] hash = ExtractHash(RequestStream);
                string hashHex = BitConverter.ToString(hash).Replace("-", string.Empty);

                byte[] timeStamp = CurrentConversion.GetTimeStamp(hashHex);

                for(var i = 0; i < timeStamp.Length; i++)
                {
                    ReplyStream.WriteByte(timeStamp[i]);
                }

                Succeeded = true;
                CurrentConversion = null;
            }
            catch (Exception e)
            {
                Succeeded = false;
            }
        }

        /// <summary>
        /// Holds inclusive corner coordinates. For example, OffsetX 30 and width 100 give x1 30 and
        /// x2 129. With the margin of 12 they become 18 and 141.
        /// </summary>
        private struct Rectangle
        {
            private int x1;
            private int y1;
            private int x2;
            private int y2;

            public Rectangle(TElPDFSignatureWidgetProps widgetProps, bool withMargin)
            {
                x1 = widgetProps.OffsetX;
                y1 = widgetProps.OffsetY;
                x2 = widgetProps.OffsetX + widgetProps.Width - 1;
                y2 = widgetProps.OffsetY + widgetProps.Height - 1;

                if (withMargin)
                {
                    x1 -= widgetMargin;
                    y1 -= widgetMargin;
                    x2 += widgetMargin;
                    y2 += widgetMargin;
                }
            }

            public int X1
            {
                get { return this.x1; }
            }

            public int Y1
            {
                get { return this.y1; }
            }

            public int X2
            {
                get { return this.x2; }
            }

            public int Y2
            {
                get { return this.y2; }
            }

            /// <summary>
            /// Two rectangles touch when their ranges overlap on both axes, with the edges
            /// inclusive. The first touching rectangle in array order is returned, or null when
            /// none touches.
            /// </summary>
            public Rectangle? FindFirstSurfaceJointRectangle(Rectangle[] rectangles)
            {
                for (int i = 0; i < rectangles.Length; i++)
                {
                    if (this.x2 >= rectangles[i].x1 && this.x1 <= rectangles[i].x2 && this.y2 >= rectangles[i].y1 && this.y1 <= rectangles[i].y2)
                        return rectangles[i];
                }

                return null;
            }
        }

        private static void SetSigWidget(PDFSignatureConfig PDFSignatureConfig, TElPDFSignature sig, TElPDFDocument document, TElX509Certificate cert)
        {

            // The new signature is the last one, so counting to SignatureCount minus one leaves it
            // out. AddSignature has already run, so the count is at least 1 and the capacity is
            // not negative.
            List<Rectangle> allSigWidgetRects = new List<Rectangle>(document.SignatureCount - 1);
            for (int i = 0; i < document.SignatureCount - 1; i++)
            {
                TElPDFSignature existingSig = document.get_Signatures(i);

                if (existingSig.Invisible)
                    continue;

                allSigWidgetRects.Add(new Rectangle(existingSig.WidgetProps, true));
            }

            // Automatic layout is turned off so that the fixed size and offsets below take effect.
            sig.WidgetProps.AutoText = sig.WidgetProps.AutoSize = sig.WidgetProps.AutoFontSize = sig.WidgetProps.AutoPos = false;

            sig.WidgetProps.Height = widgetHeight;
            sig.WidgetProps.Width = widgetWidth;
            sig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsNoBackground;
            if (PDFSignatureConfig.SigWidgetOnFirstPage)
            {
                sig.WidgetProps.OffsetY = document.get_PageInfos(0).Height - 36 - 12;
            }
            else
            {
                // The last page has index PageInfoCount minus one.
                sig.Page = document.PageInfoCount - 1;
                sig.WidgetProps.OffsetY = 12;
            }

            // Whichever branch ran, OffsetY ends as the height of sig.Page minus 48. For example,
            // a page 842 units high gives 794.
            sig.WidgetProps.OffsetY = document.get_PageInfos(sig.Page).Height - 36 - 12;
            sig.WidgetProps.OffsetX = 30;

            sig.WidgetProps.SectionTitleFontSize = sig.WidgetProps.TitleFontSize = 0;
            sig.WidgetProps.ShowTimestamp = true;
            sig.WidgetProps.Header = string.Empty;
            sig.WidgetProps.SignerCaption = string.Empty;
            // CN always comes first. O follows after a comma, and OU starts a new line. The email
            // goes on a new line when OU is empty, or after a comma when OU is present. The serial
            // number in spaced lowercase hex and the issuer CN each get their own line.
            sig.WidgetProps.SignerInfo = "CN=" + cert.SubjectName.CommonName 
                                         + (string.IsNullOrEmpty(cert.SubjectName.Organization) ? string.Empty : ", O=" + cert.SubjectName.Organization)
                                         + (string.IsNullOrEmpty(cert.SubjectName.OrganizationUnit) ? string.Empty : ("\r\nOU=" + cert.SubjectName.OrganizationUnit))
                                         + (string.IsNullOrEmpty(cert.SubjectName.EMailAddress) ? string.Empty : ((string.IsNullOrEmpty(cert.SubjectName.OrganizationUnit) ? "\r\n" : ", ") + "emailAddress=" + cert.SubjectName.EMailAddress))
                                         + "\r\nserialNumber=" + PdfSigner.SerialNumToHexadecimalString(cert.SerialNumber)
                                         + "\r\nISSUER CN=" + cert.IssuerName.CommonName;

            sig.WidgetProps.AlgorithmCaption = sig.WidgetProps.AlgorithmInfo = string.Empty;

            AddTrueTypeFont(sig.WidgetProps);
        }

        /// <summary>
        /// Builds a composite Identity-H font whose descendant is a CIDFontType2 font. The font
        /// file, the widths and the CID-to-glyph map all come from embedded resources. All four
        /// objects are registered with the widget so that they are written into the PDF.
        /// </summary>
        private static void AddTrueTypeFont(TElPDFSignatureWidgetProps Wid)
        {
            TElPDFCompositeFont Font1 = new TElPDFCompositeFont();
            TElPDFCIDFont Font2 = new TElPDFCIDFont();
            TElPDFCIDSystemInfo Info = new TElPDFCIDSystemInfo();
            TElPDFCIDFontDescriptor Desc = new TElPDFCIDFontDescriptor();

            string fontName = "FreeSerif";
            Desc.FontFile2 = AutorizovanaKonverzeGlobals.Properties.Resources.FreeSerif_ttf;
            Desc.FontName = fontName;
            Desc.Ascent = 1166;
            Desc.Descent = -446;
            Desc.CapHeight = 1166;
            Desc.Flags = 32;
            Desc.FontBBoxX1 = -672;
            Desc.FontBBoxY1 = -446;
            Desc.FontBBoxX2 = 1588;
            Desc.FontBBoxY2 = 1166;
            Desc.ItalicAngle = 0;
            Desc.StemV = 70;
            Desc.MissingWidth = 700;

            Font2.DW = 700;
            MemoryStream msw = new MemoryStream(AutorizovanaKonverzeGlobals.Properties.Resources.FreeSerif_w);
            StreamReader sw = new StreamReader(msw);
            // Each non-empty line is either "first val" or "first last val". For example, "32 250"
            // adds one width, and "33 40 500" gives CIDs 33 to 40 the width 500. Lines without a
            // space are skipped. A bad number makes int.Parse throw, and the exception passes to
            // the caller.
            while (true)
            {
                string str = sw.ReadLine();
                if (str == null)
                {
                    break;
                }
                str = str.Trim();
                if (str != "")
                {
                    int pos = str.IndexOf(' ');
                    if (pos >= 0)
                    {
                        int first = int.Parse(str.Substring(0, pos));
                        str = str.Substring(pos + 1).Trim();
                        pos = str.IndexOf(' ');
                        if (pos >= 0)
                        {
                            int last = int.Parse(str.Substring(0, pos));
                            int val = int.Parse(str.Substring(pos + 1));
                            Font2.W.AddRange(first, last, val);
                        }
                        else
                        {
                            int val = int.Parse(str);
                            Font2.W.Add(first, val);
                        }
                    }
                }
            }
            sw.Close();

            Font2.CIDToGIDMapData = AutorizovanaKonverzeGlobals.Properties.Resources.FreeSerif_ctg;
            Font1.BaseFont = Desc.FontName;
            Font1.Encoding = "Identity-H";
            Font1.ResourceName = "T1_0";
            Font1.DescendantFonts = Font2;
            Info.Registry = "Adobe";
            Info.Ordering = "UCS";
            Font2.Subtype = "CIDFontType2";
            Font2.BaseFont = Desc.FontName;
            Font2.CIDSystemInfo = Info;
            Font2.FontDescriptor = Desc;
            Wid.AddFont(Font1);
            Wid.AddFont(Font2);
            Wid.AddFontObject(Info);
            Wid.AddFontObject(Desc);
        }

        /// <summary>
        /// Example: bytes 01 AB give "01 ab". An empty array gives an empty string.
        /// </summary>
        public static string SerialNumToHexadecimalString(byte[] data)
        {
            StringBuilder Result = new StringBuilder();
            foreach (byte b in data)
            {
                Result.Append(b.ToString("x2").ToLower());
                Result.Append(" ");
            }

            return Result.ToString().Trim();
        }

        /// <summary>
        /// Loads the request as ASN.1 and walks field 0, then its field 1, then that field's field
        /// 1, and returns the content of the last one as the hash. A failed load, a wrong tag type
        /// or a missing field yields null.
        /// </summary>
        private static byte[] ExtractHash(Stream RequestStream)
        {

            TElASN1ConstrainedTag tsRequest = new TElASN1ConstrainedTag();
            try
            {
                if (tsRequest.LoadFromStream(RequestStream, RequestStream.Length))
                {
                    TElASN1ConstrainedTag messageImprint = (TElASN1ConstrainedTag)tsRequest.GetField(0);
                    TElASN1ConstrainedTag hashedMessage = (TElASN1ConstrainedTag)messageImprint.GetField(1);
                    TElASN1SimpleTag hash = (TElASN1SimpleTag)hashedMessage.GetField(1);
                    return hash.Content;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }


        /// <summary>
        /// Maps the hash setting to the SB numeric algorithm constant. Any other enum value throws.
        /// </summary>
        public static int GetTElHashAlgorithm(HashAlgorithm hashAlgorithm)
        {
            switch (hashAlgorithm)
            {
                case HashAlgorithm.SHA1:
                    return 28929;
                case HashAlgorithm.SHA256:
                    return 28932;
                case HashAlgorithm.SHA384:
                    return 28933;
                case HashAlgorithm.SHA512:
                    return 28934;
                default:
                    throw new Exception("Unsupported hash algorithm used.");
            }
        }

        /// <summary>
        /// Default settings: a visible widget on the last page, SHA-256, form filling and comments
        /// not allowed, and the signed PDF not saved separately.
        /// </summary>
        public static PDFSignatureConfig GetConfig()
        {
            return new PDFSignatureConfig {
            AllowComment = false,
            AllowFillInForms = false,
            HashAlgorithm = HashAlgorithm.SHA256,
            InnerSignature = true,
            PDFSignatureType = PDFSignatureType.Visible,
            SaveSignedPDF = false,
            SignatureReason = "test",
            SigWidgetOnFirstPage = false
            };
        }



    }
}
