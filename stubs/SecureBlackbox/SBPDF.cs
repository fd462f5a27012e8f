// Stands in for SecureBlackbox's SBPDF unit (PDF document, signatures, signature widget), written from the
// project's calls, on iTextSharp (LGPL): signatures are written as incremental PKCS#7 detached signatures
// and existing ones are read and verified with BouncyCastle (see SBInternal.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SBPDFCore;
using SBPDFSecurity;
using SBTSPClient;
using SBX509;
using SecureBlackboxStandIn;

namespace SBPDF
{
    public static class __Global
    {
        /// <summary>Nothing needs to be set up in this stand-in.</summary>
        public static void Initialize()
        {
        }
    }

    /// <summary>Base of the signature handlers.</summary>
    public class TElPDFSecurityHandler
    {
    }

    public enum TSBPDFWidgetBackgroundStyle
    {
        pbsDefault,
        pbsNoBackground,
        pbsCustom
    }

    public class TElPDFPageInfo
    {
        internal TElPDFPageInfo(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    #region font data (kept as set; the widget is drawn with a standard font)

    public class TElPDFFontObject
    {
    }

    public class TElPDFCustomFont : TElPDFFontObject
    {
        public string BaseFont { get; set; }
        public string ResourceName { get; set; }
    }

    public class TElPDFCompositeFont : TElPDFCustomFont
    {
        public string Encoding { get; set; }
        public TElPDFCIDFont DescendantFonts { get; set; }
    }

    public class TElPDFCIDWidths
    {
        internal readonly List<int[]> Entries = new List<int[]>();

        public void Add(int CID, int Width)
        {
            Entries.Add(new[] { CID, CID, Width });
        }

        public void AddRange(int FirstCID, int LastCID, int Width)
        {
            Entries.Add(new[] { FirstCID, LastCID, Width });
        }
    }

    public class TElPDFCIDFont : TElPDFCustomFont
    {
        public TElPDFCIDFont()
        {
            W = new TElPDFCIDWidths();
        }

        public string Subtype { get; set; }
        public int DW { get; set; }
        public TElPDFCIDWidths W { get; private set; }
        public byte[] CIDToGIDMapData { get; set; }
        public TElPDFCIDSystemInfo CIDSystemInfo { get; set; }
        public TElPDFCIDFontDescriptor FontDescriptor { get; set; }
    }

    public class TElPDFCIDSystemInfo : TElPDFFontObject
    {
        public string Registry { get; set; }
        public string Ordering { get; set; }
    }

    public class TElPDFCIDFontDescriptor : TElPDFFontObject
    {
        public byte[] FontFile2 { get; set; }
        public string FontName { get; set; }
        public int Ascent { get; set; }
        public int Descent { get; set; }
        public int CapHeight { get; set; }
        public int Flags { get; set; }
        public int FontBBoxX1 { get; set; }
        public int FontBBoxY1 { get; set; }
        public int FontBBoxX2 { get; set; }
        public int FontBBoxY2 { get; set; }
        public int ItalicAngle { get; set; }
        public int StemV { get; set; }
        public int MissingWidth { get; set; }
    }

    #endregion

    /// <summary>Appearance of a visible signature: position and size in points and the texts shown.</summary>
    public class TElPDFSignatureWidgetProps
    {
        internal readonly List<TElPDFFontObject> Fonts = new List<TElPDFFontObject>();

        public TElPDFSignatureWidgetProps()
        {
            AutoText = AutoSize = AutoFontSize = AutoPos = true;
            Width = 200;
            Height = 60;
            OffsetX = OffsetY = 10;
        }

        /// <summary>
        /// This stub never reads AutoText except for the signer line, and never reads AutoSize,
        /// AutoFontSize or AutoPos: the widget is always placed at OffsetX/OffsetY with
        /// Width/Height, and its font size is always computed from that box. SecureBlackbox uses
        /// these flags to decide whether it works out the text, size, font size and position
        /// itself.
        /// </summary>
        public bool AutoText { get; set; }
        public bool AutoSize { get; set; }
        public bool AutoFontSize { get; set; }
        public bool AutoPos { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        /// <summary>
        /// Never read in this stub, so every style gives the same widget (text only, no
        /// background), unlike SecureBlackbox, where this style chooses the widget's background.
        /// </summary>
        public TSBPDFWidgetBackgroundStyle BackgroundStyle { get; set; }
        /// <summary>
        /// Both title sizes are ignored in this stub: all lines are drawn in one Helvetica size of
        /// at most 12 points, fitted to the widget. SecureBlackbox applies these sizes to the
        /// widget's title and section titles.
        /// </summary>
        public int SectionTitleFontSize { get; set; }
        public int TitleFontSize { get; set; }
        public bool ShowTimestamp { get; set; }
        public string Header { get; set; }
        public string SignerCaption { get; set; }
        public string SignerInfo { get; set; }
        public string AlgorithmCaption { get; set; }
        public string AlgorithmInfo { get; set; }

        public void AddFont(TElPDFCustomFont Font)
        {
            Fonts.Add(Font);
        }

        public void AddFontObject(TElPDFFontObject Obj)
        {
            Fonts.Add(Obj);
        }
    }

    public class TElPDFSignature
    {
        /// <summary>Signature types: 1 ordinary, 2 certification (MDP), 3 document timestamp.</summary>
        internal const short TypeOrdinary = 1, TypeMDP = 2, TypeTimestamp = 3;

        internal bool IsNew;
        internal byte[] Contents;
        internal int[] ByteRange;
        internal byte[] DocumentBytes;

        internal TElPDFSignature(bool isNew)
        {
            IsNew = isNew;
            SignatureType = TypeOrdinary;
            WidgetProps = new TElPDFSignatureWidgetProps();
            SigningTime = DateTime.UtcNow;
        }

        public TElPDFSecurityHandler Handler { get; set; }
        public DateTime SigningTime { get; set; }
        public string Reason { get; set; }
        /// <summary>Bits of the changes a certification (MDP) signature allows: 1 form filling, 2 comments.</summary>
        public int AllowedChanges { get; set; }
        public bool Invisible { get; set; }
        public short SignatureType { get; set; }
        /// <summary>Zero-based page of the widget.</summary>
        public int Page { get; set; }
        public TElPDFSignatureWidgetProps WidgetProps { get; private set; }

        /// <summary>Verifies an existing signature over the bytes its ByteRange covers.</summary>
        public bool Validate(bool ValidateAll)
        {
            if (IsNew || Contents == null || ByteRange == null) return false;
            var covered = new MemoryStream();
            for (int i = 0; i + 1 < ByteRange.Length; i += 2)
            {
                if (ByteRange[i] < 0 || ByteRange[i + 1] < 0 || ByteRange[i] + ByteRange[i + 1] > DocumentBytes.Length) return false;
                covered.Write(DocumentBytes, ByteRange[i], ByteRange[i + 1]);
            }
            byte[] content = covered.ToArray();
            if (SignatureType == TypeTimestamp)
            {
                var tsp = new TElClientTSPInfo();
                if (tsp.ParseCMS(Contents) != 0) return false;
                int alg = HashIds.FromOid(tsp.ImprintAlgorithmOid);
                return alg != 0 && TElCustomTSPClient.SameImprint(tsp.MessageImprint, alg, HashIds.Hash(alg, content));
            }
            var handler = Handler as TElPDFPublicKeySecurityHandler;
            CmsInfo info = Cms.Parse(Contents, content, true);
            if (handler != null) handler.Info = info;
            return info.Result == 0;
        }
    }

    public class TElPDFDocument
    {
        private static readonly PdfName SubFilterName = new PdfName("SubFilter");
        private static readonly PdfName ByteRangeName = new PdfName("ByteRange");
        private static readonly PdfName TransformMethodName = new PdfName("TransformMethod");
        private static readonly PdfName DocMDPName = new PdfName("DocMDP");

        private Stream stream;
        private long startPosition;
        private byte[] data;
        private readonly List<TElPDFSignature> signatures = new List<TElPDFSignature>();
        private readonly List<TElPDFPageInfo> pages = new List<TElPDFPageInfo>();

        public bool Opened { get; private set; }
        public bool Encrypted { get; private set; }

        public bool Signed
        {
            get { return signatures.Exists(s => !s.IsNew); }
        }

        public int SignatureCount
        {
            get { return signatures.Count; }
        }

        public TElPDFSignature get_Signatures(int Index)
        {
            return signatures[Index];
        }

        public int PageInfoCount
        {
            get { return pages.Count; }
        }

        public TElPDFPageInfo get_PageInfos(int Index)
        {
            return pages[Index];
        }

        /// <summary>Reads the document from the stream's current position; Close(true) writes it back there.</summary>
        public void Open(Stream Stream)
        {
            stream = Stream;
            startPosition = Stream.CanSeek ? Stream.Position : 0;
            data = TElX509Certificate.ReadStream(Stream, 0);
            signatures.Clear();
            pages.Clear();
            Encrypted = false;

            PdfReader reader;
            try
            {
                reader = new PdfReader(data);
            }
            catch (iTextSharp.text.exceptions.BadPasswordException)
            {
                Encrypted = true;
                Opened = true;
                return;
            }
            catch (Exception e)
            {
                throw new EElPDFParseError(e.Message.IndexOf("trailer", StringComparison.OrdinalIgnoreCase) >= 0 ? "Bad document trailer" : "Unexpected character", e);
            }
            try
            {
                Encrypted = reader.IsEncrypted();
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    Rectangle size = reader.GetPageSize(i);
                    pages.Add(new TElPDFPageInfo((int)Math.Round(size.Width), (int)Math.Round(size.Height)));
                }
                AcroFields fields = reader.AcroFields;
                foreach (string name in fields.GetSignatureNames())
                    signatures.Add(ReadSignature(fields, name));
            }
            finally
            {
                reader.Close();
            }
            Opened = true;
        }

        private TElPDFSignature ReadSignature(AcroFields fields, string name)
        {
            var sig = new TElPDFSignature(false);
            PdfDictionary dict = fields.GetSignatureDictionary(name);
            PdfString reason = dict.GetAsString(PdfName.Reason);
            sig.Reason = reason == null ? null : reason.ToUnicodeString();
            PdfString m = dict.GetAsString(PdfName.M);
            if (m != null)
            {
                try { sig.SigningTime = PdfDate.Decode(m.ToString()).ToUniversalTime(); } catch (Exception) { }
            }
            PdfName subFilter = dict.GetAsName(SubFilterName);
            if (subFilter != null && subFilter.ToString() == "/ETSI.RFC3161")
                sig.SignatureType = TElPDFSignature.TypeTimestamp;
            else
            {
                PdfArray refs = dict.GetAsArray(PdfName.Reference);
                if (refs != null)
                    for (int i = 0; i < refs.Size; i++)
                    {
                        PdfDictionary r = refs.GetAsDict(i);
                        if (r != null && DocMDPName.Equals(r.GetAsName(TransformMethodName)))
                            sig.SignatureType = TElPDFSignature.TypeMDP;
                    }
            }

            float[] pos = fields.GetFieldPositions(name);
            if (pos == null || pos.Length < 5 || pos[3] - pos[1] <= 0 || pos[4] - pos[2] <= 0)
                sig.Invisible = true;
            else
            {
                sig.Page = (int)pos[0] - 1;
                sig.WidgetProps.OffsetX = (int)pos[1];
                sig.WidgetProps.OffsetY = (int)pos[2];
                sig.WidgetProps.Width = (int)Math.Round(pos[3] - pos[1]);
                sig.WidgetProps.Height = (int)Math.Round(pos[4] - pos[2]);
            }

            PdfString contents = dict.GetAsString(PdfName.Contents);
            sig.Contents = contents == null ? null : contents.GetOriginalBytes();
            PdfArray range = dict.GetAsArray(ByteRangeName);
            if (range != null)
            {
                sig.ByteRange = new int[range.Size];
                for (int i = 0; i < range.Size; i++) sig.ByteRange[i] = range.GetAsNumber(i).IntValue;
            }
            sig.DocumentBytes = data;
            var handler = new TElPDFPublicKeySecurityHandler();
            if (sig.Contents != null && sig.SignatureType != TElPDFSignature.TypeTimestamp)
                handler.Info = Cms.Parse(sig.Contents, null, false);
            sig.Handler = handler;
            return sig;
        }

        /// <summary>Adds a new signature, written when the document is closed with saving; returns its index.</summary>
        public int AddSignature()
        {
            signatures.Add(new TElPDFSignature(true));
            return signatures.Count - 1;
        }

        /// <summary>Closes the document; with Save the new signatures are computed and the signed document
        /// replaces the stream's content from where it was opened.</summary>
        public void Close(bool Save)
        {
            if (!Opened) return;
            if (Save)
            {
                byte[] result = data;
                bool changed = false;
                foreach (TElPDFSignature sig in signatures)
                {
                    if (!sig.IsNew) continue;
                    if (sig.SignatureType == TElPDFSignature.TypeMDP && signatures.Exists(s => !s.IsNew))
                        throw new Exception("There is only one MDP signature allowed (it should be a first signature over a document)");
                    result = SignOne(result, sig);
                    changed = true;
                }
                if (changed)
                {
                    stream.Position = startPosition;
                    stream.Write(result, 0, result.Length);
                    stream.SetLength(startPosition + result.Length);
                    stream.Flush();
                }
            }
            Opened = false;
        }

        private static byte[] SignOne(byte[] document, TElPDFSignature sig)
        {
            var handler = sig.Handler as TElPDFPublicKeySecurityHandler;
            if (handler == null) throw new InvalidOperationException("The signature has no public key security handler");
            TElX509Certificate signer = null;
            int certBytes = 0;
            for (int i = 0; handler.CertStorage != null && i < handler.CertStorage.Count; i++)
            {
                var c = handler.CertStorage.get_Certificates(i);
                if (signer == null && c.PrivateKeyExists) signer = c;
                certBytes += c.Bc.GetEncoded().Length;
            }
            if (signer == null) throw new Exception("No signing certificate found");

            var reader = new PdfReader(document);
            var output = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
            PdfSignatureAppearance app = stamper.SignatureAppearance;
            app.Reason = sig.Reason;
            app.SignDate = sig.SigningTime.ToLocalTime();
            if (!sig.Invisible)
            {
                TElPDFSignatureWidgetProps w = sig.WidgetProps;
                app.SetVisibleSignature(new Rectangle(w.OffsetX, w.OffsetY, w.OffsetX + w.Width, w.OffsetY + w.Height), sig.Page + 1, null);
                // the text is drawn into layer 2 over the whole widget, the font size chosen so that every line fits
                string text = WidgetText(sig, signer);
                BaseFont font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1250, BaseFont.NOT_EMBEDDED);
                string[] lines = text.Split('\n');
                float widest = 1;
                foreach (string l in lines) widest = Math.Max(widest, font.GetWidthPoint(l, 1));
                float size = Math.Max(1f, Math.Min(12f, Math.Min((w.Height - 4) / (lines.Length * 1.15f + 0.2f), (w.Width - 4) / widest)));
                var column = new ColumnText(app.GetLayer(2));
                column.SetSimpleColumn(new Phrase(text, new Font(font, size)), 2, 2, w.Width - 2, w.Height - 2, size * 1.15f, Element.ALIGN_LEFT);
                column.Go();
                app.Acro6Layers = true;
            }
            if (sig.SignatureType == TElPDFSignature.TypeMDP)
                app.CertificationLevel = (sig.AllowedChanges & 2) != 0 ? 3 : (sig.AllowedChanges & 1) != 0 ? 2 : 1;

            var dic = new PdfSignature(new PdfName(string.IsNullOrEmpty(handler.CustomName) ? "Adobe.PPKLite" : handler.CustomName), PdfName.AdbePkcs7Detached);
            dic.Reason = sig.Reason;
            dic.Date = new PdfDate(app.SignDate);
            dic.Name = signer.SubjectName.CommonName;
            app.CryptoDictionary = dic;

            int reserve = 8192 + 2 * certBytes + (handler.TSPClient != null ? 12288 : 0);
            var exclusion = new System.util.NullValueDictionary<PdfName, int>();
            exclusion[PdfName.Contents] = reserve * 2 + 2;
            app.PreClose(exclusion);

            // the range stream reports its end with -1, so it is read by hand
            var coveredStream = new MemoryStream();
            Stream range = app.RangeStream;
            byte[] buffer = new byte[65536];
            int n;
            while ((n = range.Read(buffer, 0, buffer.Length)) > 0)
                coveredStream.Write(buffer, 0, n);
            byte[] covered = coveredStream.ToArray();
            byte[] cms;
            int code = Cms.Sign(covered, true, handler.CertStorage, true, handler.HashAlgorithm, handler.TSPClient, sig.SigningTime, out cms);
            if (code == Codes.NoCertificate) throw new Exception("No signing certificate found");
            if (code >= Codes.TspAborted && code <= 0x14808) throw new Exception("Timestamping failed, error " + code);
            if (code != 0) throw new Exception("Signing failed, error " + code);
            if (cms.Length > reserve) throw new Exception("Signature too large for the reserved space");

            byte[] padded = new byte[reserve];
            Array.Copy(cms, padded, cms.Length);
            var update = new PdfDictionary();
            update.Put(PdfName.Contents, new PdfString(padded).SetHexWriting(true));
            app.Close(update);
            return output.ToArray();
        }

        private static string WidgetText(TElPDFSignature sig, TElX509Certificate signer)
        {
            TElPDFSignatureWidgetProps w = sig.WidgetProps;
            var sb = new StringBuilder();
            Action<string> line = s => { if (!string.IsNullOrEmpty(s)) sb.Append(s.Replace("\r\n", "\n")).Append('\n'); };
            line(w.Header);
            line(w.SignerCaption);
            line(w.AutoText || string.IsNullOrEmpty(w.SignerInfo) ? "CN=" + signer.SubjectName.CommonName : w.SignerInfo);
            line(w.AlgorithmCaption);
            line(w.AlgorithmInfo);
            if (w.ShowTimestamp) line(sig.SigningTime.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss"));
            return sb.ToString().TrimEnd('\n');
        }
    }
}
