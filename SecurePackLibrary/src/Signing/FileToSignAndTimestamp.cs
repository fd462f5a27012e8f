/*
 * Signs one file and can also timestamp it, leaving the result as plain files in an output or temp
 * directory. A source file is either plain under outDirectoryName or encrypted in storage, which
 * GetFilePath decrypts to a temp copy. SignAndTimestamp can first convert the file to PDF, then
 * produces one of three outputs: a PDF with an embedded signature, an enveloping XML signature, or
 * a PKCS#7 .p7s file. It may then fetch a separate timestamp token over those bytes. Each step
 * records its outcome in signingResult and timestampingResult, and the message properties turn
 * these into Czech text. Library error codes and exception messages are mapped onto these enums by
 * the SetSigningResult and SetTimestampingResult overloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using SBHashFunction;
using SBMessages;
using SBPKCS12;
using SBX509;
using SBTSPClient;
using SBHTTPTSPClient;
using SBCustomCertStorage;
using SecurePack;
using SBHTTPSClient;
using SBClient;
using SBPDF;
using SBPDFSecurity;
using SBUtils;
using SBSimpleSSL;
using Crypto2 = AutorizovanaKonverze.Global.Utils.Crypto2;

namespace SecurePackLibrary.Signing
{
    /// <summary>
    /// Holds one file's names, its signing configuration and its results. The path and stream
    /// getters for the signature and timestamp only return something once SignAndTimestamp has
    /// filled those names in, or once the restoring constructor has supplied them.
    /// </summary>
    public class FileToSignAndTimestamp
    {
        /// <summary>
        /// Fixed width and height of a visible PDF signature widget, and the gap kept around it.
        /// SetSigWidget uses all three, and the Rectangle constructor uses widgetMargin.
        /// </summary>
        private const int widgetHeight = 36;
        private const int widgetWidth = 100;
        private const int widgetMargin = 12;

        /// <summary>
        /// Value written to TElPDFSignature.SignatureType when the configured PDF signature type is
        /// MDP.
        /// </summary>
        private const short MDPSignatureType = 2;

        /// <summary>
        /// signedFileName starts equal to originalFileName and switches to the converted PDF's name
        /// only when conversion succeeds. OriginalFileIsSignedFile compares the two names.
        /// </summary>
        protected string originalFileName;
        protected string signedFileName;
        protected string outDirectoryName;

        /// <summary>
        /// When a cipher path is set, the file is read from that encrypted storage file instead of
        /// from outDirectoryName. SignAndTimestamp clears the signature and timestamp cipher paths
        /// so its own plain outputs are used.
        /// </summary>
        protected string cipherOriginalFilePath;
        protected string cipherSignedFilePath;

        protected bool convertToPDF;
        /// <summary>
        /// Null means no conversion was tried. Otherwise it holds "OK" or the conversion error
        /// text, so ConvertedToPDF is true after any attempt, whether or not it succeeded.
        /// </summary>
        protected string conversionResultMsg;

        /// <summary>
        /// Set at the start of SignAndTimestamp. Used as the PDF signing time and as the source of
        /// the XML object id.
        /// </summary>
        protected DateTime signingTime;

        /// <summary>
        /// cert is the library form used for PDF and PKCS#7 signing and for the widget text. cert2
        /// supplies the private key and certificate data for XML signing. chainCerts is replaced on
        /// every SignAndTimestamp call.
        /// </summary>
        protected TElX509Certificate cert;
        protected X509Certificate2 cert2;
        protected TElX509Certificate[] chainCerts;
        protected CommonSignatureConfig commonSignatureSettings;
        protected XmlSignatureConfig XMLSignatureConfig;
        protected ZfoSignatureConfig ZFOSignatureConfig;
        protected FileSignatureConfig signatureConfig;
        protected PDFSignatureConfig PDFSignatureConfig;
        /// <summary>
        /// Null means no timestamping at all. With External true, a separate token is requested
        /// over the finished signature bytes. With External false, a TSP client is attached to the
        /// PDF or PKCS#7 signer instead.
        /// </summary>
        protected TimestampConfig? timestampConfig;
        protected PDFConversionType PDFConversionType;

        /// <summary>
        /// Results start as Ok and None. The creation methods and the SetSigningResult and
        /// SetTimestampingResult helpers overwrite them. The two message fields are used only for
        /// the Other values.
        /// </summary>
        protected SigningResultEnum signingResult = SigningResultEnum.Ok;
        protected TimestampingResultEnum timestampingResult = TimestampingResultEnum.None;
        protected string signingResultMsg;
        protected string timestampingResultMsg;
        
        /// <summary>
        /// signatureFileIsTemp is set only for a signed PDF kept outside the output directory. It
        /// makes GetSignaturePath, GetSignatureStream and the finalizer look in the temp directory
        /// rather than in outDirectoryName.
        /// </summary>
        protected string signatureFileName;
        protected string cipherSignaturePath;
        protected string timestampFileName;
        protected string cipherTimestampPath;
        protected bool signatureFileIsTemp;

        /// <summary>
        /// Shared by the public constructors: it copies the settings and makes the signed name
        /// equal to the original name, so the file signs as-is until a conversion changes it.
        /// </summary>
        protected FileToSignAndTimestamp(string originalFileName, string outDirectoryName, bool convertToPDF, TElX509Certificate cert, X509Certificate2 cert2, CommonSignatureConfig commonSignatureSettings, XmlSignatureConfig XMLSignatureConfig, ZfoSignatureConfig ZFOSignatureConfig, FileSignatureConfig signatureConfig, PDFSignatureConfig PDFSignatureConfig, TimestampConfig? timestampConfig, PDFConversionType PDFConversionType)
        {
            this.originalFileName = signedFileName = originalFileName;
            this.outDirectoryName = outDirectoryName;

            this.convertToPDF = convertToPDF;
            this.cert = cert;
            this.cert2 = cert2;
            this.commonSignatureSettings = commonSignatureSettings;
            this.XMLSignatureConfig = XMLSignatureConfig;
            this.ZFOSignatureConfig = ZFOSignatureConfig;
            this.signatureConfig = signatureConfig;
            this.PDFSignatureConfig = PDFSignatureConfig;
            this.timestampConfig = timestampConfig;
            this.PDFConversionType = PDFConversionType;
        }

        /// <summary>
        /// Splits a full path into a file name and a directory. Example: a path "dir/a.txt" gives
        /// originalFileName "a.txt" and outDirectoryName "dir".
        /// </summary>
        public FileToSignAndTimestamp(string originalFilePath, bool convertToPDF, TElX509Certificate cert, X509Certificate2 cert2, CommonSignatureConfig commonSignatureSettings, XmlSignatureConfig XMLSignatureConfig, ZfoSignatureConfig ZFOSignatureConfig, FileSignatureConfig signatureConfig, PDFSignatureConfig PDFSignatureConfig, TimestampConfig? timestampConfig, PDFConversionType PDFConversionType)
            : this(Path.GetFileName(originalFilePath), Path.GetDirectoryName(originalFilePath), convertToPDF, cert, cert2, commonSignatureSettings, XMLSignatureConfig, ZFOSignatureConfig, signatureConfig, PDFSignatureConfig, timestampConfig, PDFConversionType)
        { }

        /// <summary>
        /// Rebuilds an object from previously saved state, including the encrypted storage paths
        /// and result codes, without touching any file. signatureFileIsTemp stays false here.
        /// </summary>
        public FileToSignAndTimestamp(string originalFileName,
                                      string signedFileName,
                                      string outDirectoryName,

                                      string cipherOriginalFilePath,
                                      string cipherSignedFilePath,

                                      string signatureFileName,
                                      string cipherSignaturePath,
                                      string timestampFileName,
                                      string cipherTimestampPath,

                                      bool convertToPDF,
                                      string conversionResultMsg,

                                      SigningResultEnum signingResult,
                                      TimestampingResultEnum timestampingResult,

                                      TElX509Certificate cert,
                                      X509Certificate2 cert2,
                                      CommonSignatureConfig commonSignatureSettings,
                                      XmlSignatureConfig XMLSignatureConfig,
                                      ZfoSignatureConfig ZFOSignatureConfig,
                                      FileSignatureConfig signatureConfig,
                                      PDFSignatureConfig PDFSignatureConfig,
                                      TimestampConfig? timestampConfig,
                                      PDFConversionType PDFConversionType)
            :
            this(originalFileName, outDirectoryName, convertToPDF, cert, cert2, commonSignatureSettings, XMLSignatureConfig, ZFOSignatureConfig, signatureConfig, PDFSignatureConfig, timestampConfig, PDFConversionType)
        {
            // Overwrites the signedFileName that the chained constructor set equal to the original
            // name.
            this.signedFileName = signedFileName;

            this.cipherOriginalFilePath = cipherOriginalFilePath;
            this.cipherSignedFilePath = cipherSignedFilePath;

            this.cipherSignaturePath = cipherSignaturePath;
            this.cipherTimestampPath = cipherTimestampPath;

            this.signatureFileName = signatureFileName;
            this.timestampFileName = timestampFileName;

            this.conversionResultMsg = conversionResultMsg;

            this.signingResult = signingResult;
            this.timestampingResult = timestampingResult;
        }

        public string OriginalFileName
        {
            get { return originalFileName; }
        }

        public string OutDirectoryName
        {
            get { return outDirectoryName; }
        }

        public string SignedFileName
        {
            get { return signedFileName; }
        }

        /// <summary>
        /// Reports whether a conversion was attempted. It does not check whether that attempt
        /// succeeded; compare ConversionResultMsg with "OK" for that.
        /// </summary>
        public bool ConvertedToPDF
        {
            get { return !string.IsNullOrEmpty(conversionResultMsg); }
        }

        /// <summary>
        /// Resolves a readable path for one file. A cipher path takes precedence: the storage file
        /// is decrypted into a new temp file, named randomly or derived from fileName. Without a
        /// cipher path, fileName is combined with outDirectoryName or the temp directory. With both
        /// null it returns null.
        /// </summary>
        protected string GetFilePath(string fileName, bool useOutDirectory, string cipherFilePath, bool useRandomTempFileName)
        {
            string filePath = null;
            if (cipherFilePath != null)
            {
                try
                {
                    // The outer catch reports failures to open the storage file as
                    // StoreFileIOException. The inner catch sees temp-file errors first and
                    // reports them as TempFileIOException.
                    using (FileStream fsCipherFile = new FileStream(cipherFilePath, FileMode.Open, FileAccess.Read))
                    {
                        try
                        {
                            filePath = useRandomTempFileName ? Path.GetTempFileName() : Utils.GetNotExistedFilePath(fileName, Path.GetTempPath());
                            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                                Crypto2.DecryptAndWriteToStreamOneOff(fsCipherFile, fs);
                        }
                        catch (IOException ex)
                        {
                            signingResult = SigningResultEnum.TempFileIOException;
                            // filePath is still null when creating the temp name itself failed,
                            // which picks the first message over the one naming the temp file.
                            throw new FileToSignAndTimestampException(
                                string.IsNullOrEmpty(filePath) ? "Chyba při vytváření dočasného souboru." : "Chyba při práci s dočasným souborem " + filePath + ".",
                                ex);
                        }
                    }
                }
                catch (IOException ex)
                {
                    signingResult = SigningResultEnum.StoreFileIOException;
                    throw new FileToSignAndTimestampException("Chyba při práci se souborem v úložišti " + cipherFilePath + ".", ex);
                }
            }
            else if (fileName != null)
                filePath = Path.Combine(useOutDirectory ? outDirectoryName : Path.GetTempPath(), fileName);
            // For a plain file this is only a combined path; whether the file exists is not
            // checked here.
            return filePath;
        }

        public string GetOriginalFilePath()
        {
            return GetFilePath(originalFileName, true, cipherOriginalFilePath, false);
        }

        public string GetSignedFilePath()
        {
            return GetFilePath(signedFileName, true, cipherSignedFilePath, false);
        }

        public string GetSignaturePath()
        {
            // The signature location depends on signatureFileIsTemp: a temp signed PDF is looked
            // up in the temp directory, and every other signature file in outDirectoryName.
            return GetFilePath(signatureFileName, !signatureFileIsTemp, cipherSignaturePath, false);
        }

        public string GetTimestampPath()
        {
            return GetFilePath(timestampFileName, true, cipherTimestampPath, false);
        }

        /// <summary>
        /// Like GetFilePath, but decrypted copies always get a random temp name. The stream is
        /// opened read-only with FileShare.ReadWrite. The last TempFileStream argument tells it
        /// whether the path is a decrypted copy. An open failure sets SourceFileIOException before
        /// throwing.
        /// </summary>
        protected FileStream GetFileStream(string fileName, bool useOutDirectory, string cipherFilePath)
        {
            string filePath = GetFilePath(fileName, useOutDirectory, cipherFilePath, true);
            try
            {
                return new TempFileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, cipherFilePath != null);
            }
            catch (IOException ex)
            {
                signingResult = SigningResultEnum.SourceFileIOException;
                throw new FileToSignAndTimestampException("Problém při práci se souborem " + filePath + ".", ex);
            }
        }

        public FileStream GetOriginalFileStream()
        {
            return GetFileStream(originalFileName, true, cipherOriginalFilePath);
        }

        public FileStream GetSignedFileStream()
        {
            return GetFileStream(signedFileName, true, cipherSignedFilePath);
        }

        /// <summary>
        /// Returns null rather than a stream when no signature file name has been recorded yet.
        /// </summary>
        public Stream GetSignatureStream()
        {
            if (signatureFileName == null)
                return null;
            return GetFileStream(signatureFileName, !signatureFileIsTemp, cipherSignaturePath);
        }

        /// <summary>
        /// Returns null when no external timestamp token has been written or supplied.
        /// </summary>
        public Stream GetTimestampStream()
        {
            if (timestampFileName == null)
                return null;
            return GetFileStream(timestampFileName, true, cipherTimestampPath);
        }

        /// <summary>
        /// Runs the whole pipeline in order: optional conversion, choice of signature format,
        /// writing the signature file, then an optional external timestamp over the written bytes.
        /// An exception from signing propagates after the source stream is closed, leaving the
        /// result enums as the failing step set them.
        /// </summary>
        public void SignAndTimestamp(DateTime signingTime, TElX509Certificate[] ChainCerts)
        {
            chainCerts = ChainCerts;

            // After this call the signature and timestamp are plain files, so any encrypted copies
            // from the restoring constructor must no longer be preferred by GetFilePath.
            cipherSignaturePath = cipherTimestampPath = null;

            conversionResultMsg = null;
            this.signingTime = signingTime;
            List<string> supportedFileTypes;

            string signatureFilePath = null;
            byte[] resultBuffer = null;

            // Conversion runs only if the lowercased extension, dot included, is in the supported
            // list for PDFConversionType. Example: "Report.DOCX" is checked as ".docx".
            if (convertToPDF)
            {
                supportedFileTypes = ConversionToPdfLogic.GetSupportedFileTypes(PDFConversionType);
                if (supportedFileTypes.Contains(Path.GetExtension(originalFileName).ToLower()))
                {
                    // signatureFilePath temporarily holds the converted PDF path, e.g.
                    // "report_CONVERTED.pdf" in the output directory. It is reassigned once the
                    // signature is created.
                    signatureFilePath = Utils.GetNotExistedFilePath(Path.GetFileNameWithoutExtension(originalFileName) + "_CONVERTED.pdf", outDirectoryName);
                    try
                    {
                        // Reads the original from outDirectoryName directly, not through the
                        // encrypted storage path.
                        ConversionToPdfLogic.ConvertToPdf(PDFConversionType, Path.Combine(outDirectoryName, originalFileName), signatureFilePath);
                        // From here on the converted PDF is the file that gets signed, and
                        // OriginalFileIsSignedFile becomes false.
                        signedFileName = Path.GetFileName(signatureFilePath);
                        conversionResultMsg = "OK";
                    }
                    catch (Exception e)
                    {
                        // Conversion failure is not fatal: the original file is signed and the
                        // message kept, taken from InnerException when there is one.
                        conversionResultMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                    }
                }
            }

            FileStream signedFileStream = null;
            try
            {
                // May be a decrypted temp copy when a signed-file cipher path was supplied; it is
                // closed in the finally block below.
                signedFileStream = GetSignedFileStream();
                // The branch is chosen by the signed file's extension, compared
                // case-insensitively. A successfully converted file therefore takes the PDF branch
                // when InnerSignature is on. Any file not matched by the PDF or XML branch gets a
                // PKCS#7 signature.
                if (PDFSignatureConfig.InnerSignature && Path.GetExtension(signedFileName).ToLower() == ".pdf")
                {
                    resultBuffer = CreateSignedPDF(PDFSignatureConfig, signedFileStream);
                    if (resultBuffer != null)
                    {
                        string tempFileName = Path.GetFileNameWithoutExtension(signedFileName) + "_SIGNED.pdf";
                        // Without SaveSignedPDF the signed PDF goes to the temp directory, and the
                        // finalizer deletes it later.
                        signatureFileIsTemp = !PDFSignatureConfig.SaveSignedPDF;
                        signatureFilePath = signatureFileIsTemp ? Utils.GetTempFilePath(tempFileName) : Utils.GetNotExistedFilePath(tempFileName, outDirectoryName);
                    }

                }
                else if (XMLSignatureConfig.InnerSignature && Path.GetExtension(signedFileName).ToLower() == ".xml")
                {
                    resultBuffer = CreateSignedXML(signedFileStream);
                    if (resultBuffer != null)
                    {
                        signatureFilePath = Utils.GetNotExistedFilePath(Path.GetFileNameWithoutExtension(signedFileName) + "_SIGNED.xml", outDirectoryName);
                    }
                }
                else
                {
                    // The .p7s name keeps the full signed file name, extension included. Example:
                    // "a.txt" gives "a.txt_SIGNATURE.p7s".
                    resultBuffer = CreateP7SSignature(signedFileStream);
                    if (resultBuffer != null)
                    {
                        signatureFilePath = Utils.GetNotExistedFilePath(Path.GetFileName(signedFileName) + "_SIGNATURE.p7s", outDirectoryName);
                    }
                }

                // A null buffer means the creation method recorded a failure in signingResult and
                // returned quietly, so nothing is written.
                if (resultBuffer != null && signatureFilePath != null)
                    using (FileStream outStream = new FileStream(signatureFilePath, FileMode.Create, FileAccess.Write))
                        Utils.CopyBufferToStream(resultBuffer, outStream);
                    
                // signatureFileName is recorded only for a file actually written. The external
                // timestamp covers the exact bytes just written, whichever format they are.
                if (resultBuffer != null && signatureFilePath != null)
                {
                    signatureFileName = Path.GetFileName(signatureFilePath);
                    if (timestampConfig != null && ((TimestampConfig)timestampConfig).External)
                    {
                        // resultBuffer now holds the timestamp token, e.g. "a.txt_TIMESTAMP.p7s".
                        // On a non-zero TSP status CreateExternalTimestamp records the
                        // timestamping result and returns null, so no token file is written.
                        if((resultBuffer = CreateExternalTimestamp((TimestampConfig)timestampConfig, resultBuffer)) != null)
                        {
                            signatureFilePath = Utils.GetNotExistedFilePath(Path.GetFileName(signedFileName) + "_TIMESTAMP.p7s", outDirectoryName);
                            File.WriteAllBytes(signatureFilePath, resultBuffer);
                            timestampFileName = Path.GetFileName(signatureFilePath);
                        }
                    }
                }                
            }
            finally
            {
                // Closing here also releases a decrypted temp copy when signing threw.
                if (signedFileStream != null) signedFileStream.Close();
            }
        }

        /// <summary>
        /// True until a conversion succeeds in SignAndTimestamp, or when the restoring constructor
        /// received equal names.
        /// </summary>
        public bool OriginalFileIsSignedFile
        {
            get { return signedFileName == originalFileName; }
        }

        /// <summary>
        /// The input is copied into a read-write temp file because the PDF document is opened and
        /// changed in place. When setup completes, the document is closed with saving, the whole
        /// temp file is read back as the result, and the temp file is deleted. It returns null
        /// after a failure it could classify.
        /// </summary>
        protected byte[] CreateSignedPDF(PDFSignatureConfig PDFSignatureConfig, Stream fileToSignStream)
        {
            bool success = false;
            byte[] signatureBuffer = null;

            string tempFilePath = null;
            FileStream tempFileStream = null;

            TElPDFDocument document = new TElPDFDocument();
            TElPDFPublicKeySecurityHandler securityHandler = null;

            try
            {
                // GetTempFileName already creates an empty file, which is why FileMode.Open
                // succeeds on the next line.
                tempFilePath = Path.GetTempFileName();
                tempFileStream = new FileStream(tempFilePath, FileMode.Open, FileAccess.ReadWrite);
                Utils.CopyStream(fileToSignStream, tempFileStream);
                tempFileStream.Position = 0;
                document.Open(tempFileStream);

                try
                {
                    // The message text is matched in SetSigningResult, so this ends up as
                    // EncryptedPDFdocument with a null result instead of an exception reaching the
                    // caller.
                    if (document.Encrypted)
                        throw new Exception("Document encrypted");

                    // AddSignature returns the new signature's index. SetSigWidget relies on the
                    // new signature being the last one in the list.
                    TElPDFSignature signature = document.get_Signatures(document.AddSignature());

                    securityHandler = new TElPDFPublicKeySecurityHandler();
                    
                    signature.Handler = securityHandler;

                    signature.SigningTime = signingTime;
                    signature.Reason = PDFSignatureConfig.SignatureReason;
                        
                    // The two options are OR-ed into AllowedChanges, so both can be enabled
                    // together.
                    if (PDFSignatureConfig.AllowFillInForms)
                        signature.AllowedChanges |= 1;
                    if (PDFSignatureConfig.AllowComment)
                        signature.AllowedChanges |= 2;

                    // MDP differs from Visible only by its SignatureType value; both get a widget.
                    switch (PDFSignatureConfig.PDFSignatureType)
                    {
                        case PDFSignatureType.Invisible:
                            signature.Invisible = true;
                            break;
                        case PDFSignatureType.Visible:
                            signature.Invisible = false;
                            break;
                        case PDFSignatureType.MDP:
                            signature.Invisible = false;
                            signature.SignatureType = MDPSignatureType;
                            break;
                    }

                    if (!signature.Invisible)
                        SetSigWidget(PDFSignatureConfig, signature, document);

                    // The signing certificate is added with true and the chain certificates with
                    // false, in the same order as in CreateP7SSignature.
                    TElMemoryCertStorage CertStorage = new TElMemoryCertStorage();
                    CertStorage.Add(cert, true);
                    AddCACerts(CertStorage);
                    securityHandler.CertStorage = CertStorage;
                    securityHandler.SignatureType = TSBPDFPublicKeySignatureType.pstX509RSASHA1;
                    securityHandler.CustomName = "Adobe.PPKMS";
                    securityHandler.HashAlgorithm = Utils.GetTElHashAlgorithm(commonSignatureSettings.HashAlgorithm);

                    // Only internal timestamping attaches a TSP client here. External timestamps
                    // are requested later by SignAndTimestamp over the saved PDF bytes.
                    if (timestampConfig != null && !((TimestampConfig)timestampConfig).External)
                        securityHandler.TSPClient = CreateHTTPTSPClient((TimestampConfig)timestampConfig);

                    // success becomes true only after every setting above is applied, and only
                    // then is the document closed with saving. Any exception from Close, including
                    // timestamp connection failures, reaches the catch blocks below.
                    success = true;
                }
                finally
                {
                    document.Close(success);
                }
            }
            catch (SocketException Ex)
            {
                // Connection failures are rethrown as FileToSignAndTimestampException after the
                // result fields are set. The finally block below still cleans up the temp file.
                SetAndThrowTimestampException(Ex);
            }
            catch (EElSimpleSSLClientError Ex)
            {
                SetAndThrowTimestampException(Ex);
            }
            catch (IOException ex)
            {
                signingResult = SigningResultEnum.TempFileIOException;
                throw new FileToSignAndTimestampException("Chyba při práci s kopií PDF dokumentu.", ex);
            }
            catch (Exception Ex)
            {
                // Known exception messages and parsable TSP error codes are recorded without
                // rethrowing, and the method then returns null. Anything else is recorded as Other
                // and rethrown.
                SetSigningResult(Ex);
            }
            finally
            {
                // Bytes are read back only when the saving close succeeded and left the document
                // closed. An open document is closed without saving. Either way the temp copy is
                // closed and deleted.
                if (success && !document.Opened)
                {
                    tempFileStream.Position = 0;
                    signatureBuffer = new byte[tempFileStream.Length];
                    tempFileStream.Read(signatureBuffer, 0, (int)tempFileStream.Length);
                    // Reaching this point with a TSP client attached means the embedded timestamp
                    // was obtained, so it counts as Ok.
                    timestampingResult = securityHandler.TSPClient != null ? TimestampingResultEnum.Ok : TimestampingResultEnum.None;
                }
                else if (document.Opened) document.Close(false);
                if (tempFileStream != null) tempFileStream.Close();
                if (tempFilePath != null) File.Delete(tempFilePath);
            }
            return signatureBuffer;
        }

        /// <summary>
        /// Places a visible widget on the first or last page without overlapping earlier visible
        /// widgets. It first sets a start position from coordinates or a page corner. On each
        /// collision it moves the widget sideways past the obstacle and, when the sideways move
        /// runs past the page margins, moves it to another row. Then it fills in the signer text
        /// and font.
        /// </summary>
        private void SetSigWidget(PDFSignatureConfig PDFSignatureConfig, TElPDFSignature sig, TElPDFDocument document)
        {
            // pozice widgetu
            List<Rectangle> widgetRectangles = new List<Rectangle>(document.SignatureCount - 1);
            // Every signature except the last is treated as already present. Their rectangles are
            // widened by widgetMargin, so a new widget must keep that gap.
            for (int i = 0; i < document.SignatureCount - 1; i++)
            {
                TElPDFSignature signature = document.get_Signatures(i);
                if (!signature.Invisible)
                     widgetRectangles.Add(new Rectangle(signature.WidgetProps, true));
            }

            // Automatic text, size, font size and position are turned off so the fixed size and
            // computed offsets below take effect.
            sig.WidgetProps.AutoText = sig.WidgetProps.AutoSize = sig.WidgetProps.AutoFontSize = sig.WidgetProps.AutoPos = false;

            sig.WidgetProps.Height = widgetHeight;
            sig.WidgetProps.Width = widgetWidth;

            sig.WidgetProps.BackgroundStyle = TSBPDFWidgetBackgroundStyle.pbsNoBackground;

            PDFWidgetSettings widgetSettings = PDFSignatureConfig.WidgetSettings;
            // Page index 0 is the first page, and PageInfoCount - 1 is the last.
            sig.Page = widgetSettings.WidgetOnFirstPageNotLastPage ? 0 : document.PageInfoCount - 1;
            TElPDFPageInfo pageInfo = document.get_PageInfos(sig.Page);

            if (widgetSettings.UseCoordinatesNotPagePos)
            {
                // Coordinates are kept only when the widget fits inside the page; otherwise it is
                // pushed against the far edge. Example: width 595 and CoorX 520 gives 620 ≥ 595,
                // so OffsetX becomes 495.
                sig.WidgetProps.OffsetX = widgetSettings.CoorX + widgetWidth < pageInfo.Width ? widgetSettings.CoorX : pageInfo.Width - widgetWidth;
                sig.WidgetProps.OffsetY = widgetSettings.CoorY + widgetHeight < pageInfo.Height ? widgetSettings.CoorY : pageInfo.Height - widgetHeight;
            }
            else
            {
                // Corner placement keeps widgetMargin from the edges. On a 595×842 page, left
                // gives X 12 and right gives X 483. UpperPagePosNotLower gives Y 794, otherwise Y
                // 12.
                sig.WidgetProps.OffsetX = widgetSettings.LeftPagePosNotRight ? widgetMargin : pageInfo.Width - widgetWidth - widgetMargin;
                sig.WidgetProps.OffsetY = widgetSettings.UpperPagePosNotLower ? pageInfo.Height - widgetHeight - widgetMargin : widgetMargin;
            }

            // The start half fixes the direction of all later moves. widgetsOffsetXwhenNoSpace is
            // the X position each new row starts from: 12 on the left, width - 112 on the right.
            bool startOutLeft = sig.WidgetProps.OffsetX <= pageInfo.Width / 2;
            bool startOutUpper = sig.WidgetProps.OffsetY <= pageInfo.Height / 2;
            int widgetsOffsetXwhenNoSpace = startOutLeft ? widgetMargin : pageInfo.Width - widgetWidth - widgetMargin;

            Rectangle[] rectangles = widgetRectangles.ToArray();
            Rectangle? surfaceJointRectangle;
            // The new widget is tested without margin against widened existing widgets. Example:
            // an existing widget at X 12..111 widens to 0..123; a new one at 12 overlaps, and from
            // the left it moves to 123 + 1 = 124.
            while ((surfaceJointRectangle = new Rectangle(sig.WidgetProps, false).FindFirstSurfaceJointRectangle(rectangles)) != null)
            {
                Rectangle rectangle = surfaceJointRectangle.Value;
                sig.WidgetProps.OffsetX = startOutLeft ? rectangle.X2 + 1 : rectangle.X1 - widgetWidth;

                // The sideways move has left the area inside the side margins, so the widget
                // changes row by widgetHeight + widgetMargin = 48. With startOutUpper false, Y
                // decreases, clamped at 0. Otherwise Y increases, clamped at height - 36.
                if (sig.WidgetProps.OffsetX - widgetMargin < 0 || sig.WidgetProps.OffsetX + widgetWidth + widgetMargin > pageInfo.Width)
                {
                    if (!startOutUpper)
                    {
                        // No lower row remains, so the loop stops with the widget at X 0, even if
                        // it still overlaps.
                        if (sig.WidgetProps.OffsetY <= 0)
                        {
                            sig.WidgetProps.OffsetX = 0;
                            break;
                        }
                        sig.WidgetProps.OffsetY -= widgetHeight + widgetMargin;
                        if (sig.WidgetProps.OffsetY < 0) sig.WidgetProps.OffsetY = 0;
                    }
                    else
                    {
                        // No higher row remains, so the loop stops with the widget against the
                        // right edge.
                        if (sig.WidgetProps.OffsetY + widgetHeight >= pageInfo.Height)
                        {
                            sig.WidgetProps.OffsetX = pageInfo.Width - widgetWidth;
                            break;
                        }
                        sig.WidgetProps.OffsetY += widgetHeight + widgetMargin;
                        if (sig.WidgetProps.OffsetY + widgetHeight > pageInfo.Height) sig.WidgetProps.OffsetY = pageInfo.Height - widgetHeight;
                    }
                    sig.WidgetProps.OffsetX = widgetsOffsetXwhenNoSpace;
                }
            }

            // Titles, header and caption are blanked so only the signer lines appear in the
            // fixed-size widget.
            sig.WidgetProps.SectionTitleFontSize = sig.WidgetProps.TitleFontSize = 0;

            sig.WidgetProps.Header = string.Empty;
            sig.WidgetProps.SignerCaption = string.Empty;

            // Empty subject fields and their separators are skipped. The email goes on a new line
            // when there is no OU, and after ", " when there is one. Example: CN and O only gives
            // "CN=…, O=…", then serialNumber and ISSUER lines.
            sig.WidgetProps.SignerInfo = "CN=" + cert.SubjectName.CommonName +
                    (string.IsNullOrEmpty(cert.SubjectName.Organization) ? string.Empty : ", " + "O=" + cert.SubjectName.Organization) +
                    (string.IsNullOrEmpty(cert.SubjectName.OrganizationUnit) ? string.Empty : "\r\n" + "OU=" + cert.SubjectName.OrganizationUnit) +
                    (string.IsNullOrEmpty(cert.SubjectName.EMailAddress) ? string.Empty : (string.IsNullOrEmpty(cert.SubjectName.OrganizationUnit) ? "\r\n" : ", ") + "emailAddress=" + cert.SubjectName.EMailAddress) +
                    "\r\n" + "serialNumber=" + Cert.SerialNumToHexadecimalString(cert.SerialNumber) +
                    "\r\n" + "ISSUER " + "CN=" + cert.IssuerName.CommonName;
            sig.WidgetProps.AlgorithmCaption = sig.WidgetProps.AlgorithmInfo = string.Empty;

            // The widget text is drawn with an embedded TrueType font loaded from disk on every
            // call.
            AddTrueTypeFont(sig.WidgetProps);
        }
        
        /// <summary>
        /// Builds a composite Identity-H font from three files named FreeSerif in the Fonts folder
        /// under the application base directory: the .ttf bytes, a .w glyph-width list and a .ctg
        /// CID-to-glyph map. Any missing file makes its FileStream or StreamReader throw. The
        /// descriptor metrics are fixed values, not read from the font file.
        /// </summary>
        private static void AddTrueTypeFont(TElPDFSignatureWidgetProps Wid)
        {
            TElPDFCompositeFont compFont = new TElPDFCompositeFont();
            TElPDFCIDFont ttFont = new TElPDFCIDFont();
            TElPDFCIDSystemInfo cidInfo = new TElPDFCIDSystemInfo();
            TElPDFCIDFontDescriptor ttFontDescr = new TElPDFCIDFontDescriptor();

            string fontsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fonts");
            string fontName = "FreeSerif";

            byte[] contents;
            using (FileStream fStream = new FileStream(Path.Combine(fontsFolder, fontName + ".ttf"), FileMode.Open, FileAccess.Read))
            {
                contents = new byte[fStream.Length];
                fStream.Read(contents, 0, contents.Length);
            }
            ttFontDescr.FontFile2 = contents;
            ttFontDescr.FontName = fontName;
            ttFontDescr.Ascent = 1166;
            ttFontDescr.Descent = -446;
            ttFontDescr.CapHeight = 1166;
            ttFontDescr.Flags = 32;
            ttFontDescr.FontBBoxX1 = -672;
            ttFontDescr.FontBBoxY1 = -446;
            ttFontDescr.FontBBoxX2 = 1588;
            ttFontDescr.FontBBoxY2 = 1166;
            ttFontDescr.ItalicAngle = 0;
            ttFontDescr.StemV = 70;
            ttFontDescr.MissingWidth = 700;

            ttFont.DW = 700;
            // Each non-empty .w line is either "code width" or "first last width". Example: "32
            // 250" calls Add(32, 250), and "33 40 600" calls AddRange(33, 40, 600). Lines without
            // a space are skipped, and non-numeric fields make int.Parse throw.
            StreamReader sr = new StreamReader(Path.Combine(fontsFolder, fontName + ".w"));
            while (true)
            {
                string line = sr.ReadLine();
                if (line == null) break;
                line = line.Trim();
                if (line == "") continue;
                int spacePos = line.IndexOf(' ');
                if (spacePos < 0) continue;
                int code = int.Parse(line.Substring(0, spacePos));
                line = line.Substring(spacePos + 1).Trim();
                spacePos = line.IndexOf(' ');
                if (spacePos >= 0)
                {
                    int code2 = int.Parse(line.Substring(0, spacePos));
                    int wid = int.Parse(line.Substring(spacePos + 1));
                    ttFont.W.AddRange(code, code2, wid);
                }
                else
                {
                    int wid = int.Parse(line);
                    ttFont.W.Add(code, wid);
                }
            }
            sr.Close();

            using (FileStream fStream = new FileStream(Path.Combine(fontsFolder, fontName + ".ctg"), FileMode.Open, FileAccess.Read))
            {
                contents = new byte[fStream.Length];
                fStream.Read(contents, 0, contents.Length);
            }
            ttFont.CIDToGIDMapData = contents;

            // The composite font points at the CID font through DescendantFonts, and the CID font
            // in turn points at its system info and descriptor.
            compFont.BaseFont = ttFontDescr.FontName;
            compFont.Encoding = "Identity-H";
            compFont.ResourceName = "T1_0";
            compFont.DescendantFonts = ttFont;

            cidInfo.Registry = "Adobe";
            cidInfo.Ordering = "UCS";

            ttFont.Subtype = "CIDFontType2";
            ttFont.BaseFont = ttFontDescr.FontName;
            ttFont.CIDSystemInfo = cidInfo;
            ttFont.FontDescriptor = ttFontDescr;

            // Both font dictionaries and the two supporting objects are registered on the widget.
            Wid.AddFont(compFont);
            Wid.AddFont(ttFont);

            Wid.AddFontObject(cidInfo);
            Wid.AddFontObject(ttFontDescr);

        }

        /// <summary>
        /// Creates a PKCS#7 signature with the signing certificate and chain, the configured hash
        /// and optional internal timestamping. It returns the encoded bytes, or null when the
        /// signer reports an error code, which SetSigningResult then classifies.
        /// </summary>
        protected byte[] CreateP7SSignature(Stream fileToSignStream)
        {
            TElMessageSigner signer = new TElMessageSigner();
            TElMemoryCertStorage mStor = new TElMemoryCertStorage();
            mStor.Add(cert, true);
            AddCACerts(mStor);
            signer.CertStorage = mStor;
            signer.SignatureType = TSBMessageSignatureType.mstPublicKey;
            signer.IncludeCertificates = signatureConfig.IncludeCertificates;
            signer.HashAlgorithm = Utils.GetTElHashAlgorithm(commonSignatureSettings.HashAlgorithm);

            if (timestampConfig != null && !((TimestampConfig)timestampConfig).External)
                signer.TSPClient = CreateHTTPTSPClient((TimestampConfig)timestampConfig);

            MemoryStream outStream = new MemoryStream();
            int SBMessageError = 0;
            try
            {
                // IsDetached controls whether the file content is included in the output. A
                // non-zero return value is an error code rather than an exception.
                SBMessageError = signer.Sign(fileToSignStream, outStream, signatureConfig.IsDetached, 0);
            }
            catch(SocketException Ex)
            {
                SetAndThrowTimestampException(Ex);
            }
            catch (EElSimpleSSLClientError Ex)
            {
                SetAndThrowTimestampException(Ex);
            }
            finally
            {
                // The stream is closed before ToArray is called below; MemoryStream.ToArray still
                // returns the written data after Close.
                outStream.Close();
            }
                        
            // 0 means success, and the timestamp counts as Ok only when a TSP client was attached.
            if(SBMessageError == 0)
            {
                timestampingResult = (signer.TSPClient != null) ? TimestampingResultEnum.Ok : TimestampingResultEnum.None;
                return outStream.ToArray();
            }
            else
            {
                SetSigningResult(SBMessageError);
                return null;
            }            
        }

        /// <summary>
        /// Both overloads set both result fields and then always throw. A socket failure is
        /// reported as NoReply, while an SSL client error is reported as ConnectionError10013 with
        /// a firewall or antivirus hint.
        /// </summary>
        private void SetAndThrowTimestampException(SocketException ex)
        {
            signingResult = SigningResultEnum.TimestampError;
            timestampingResult = TimestampingResultEnum.NoReply;
            throw new FileToSignAndTimestampException("Nepodařilo se navázat spojení se službou časového razítka.", ex);
        }

        private void SetAndThrowTimestampException(EElSimpleSSLClientError ex)
        {
            signingResult = SigningResultEnum.TimestampError;
            timestampingResult = TimestampingResultEnum.ConnectionError10013;
            throw new FileToSignAndTimestampException("Nepodařilo se navázat spojení se službou časového razítka. Chyba může být způsobena použitým firewallem nebo antivirovým softwarem.", ex);
        }

        /// <summary>
        /// Adds nothing when SignAndTimestamp was given a null chain.
        /// </summary>
        protected void AddCACerts(TElMemoryCertStorage certStorage)
        {
            if (chainCerts != null)
                foreach (TElX509Certificate CACert in chainCerts)
                    certStorage.Add(CACert, false);
        }

        protected byte[] CreateSignedZFO(Stream fileToSignStream)
        {
            throw new NotImplementedException("Podepisování ZFO není implementováno.");
        }

        /// <summary>
        /// Creates an enveloping XML signature. The document's last top-level node is wrapped in a
        /// ds:Object whose id is the last eight digits of signingTime.Ticks, and a reference "#id"
        /// points at it. Example: ticks ending in …12345678 give id "12345678". The result is only
        /// the serialized Signature element, which carries the data inside it.
        /// </summary>
        protected byte[] CreateSignedXML(Stream fileToSignStream)
        {
            string objectId = signingTime.Ticks.ToString();
            objectId = objectId.Substring(objectId.Length - 8, 8);

            XmlDocument doc = new XmlDocument();

            try
            {
                XmlTextReader xmlReader = new XmlTextReader(fileToSignStream);
                // Clearing both resolvers stops external entities or DTDs from being fetched while
                // the input is parsed.
                xmlReader.XmlResolver = null;
                doc.XmlResolver = null;
                doc.Load(xmlReader);
            }
            catch (XmlException ex)
            {
                signingResult = SigningResultEnum.IrregularXMLFormat;
                throw new FileToSignAndTimestampException("Nesprávný formát XML.", ex);
            }

            XmlDocument xmlChildDoc = new XmlDocument();
            // The last child is re-parsed into its own document so its node list can serve as the
            // DataObject's data.
            xmlChildDoc.LoadXml(doc.LastChild.OuterXml);

            var dataObject = new DataObject();
            dataObject.Data = xmlChildDoc.ChildNodes;
            dataObject.Id = objectId;

            Reference reference = new Reference();
            reference.Uri = "#" + objectId;

            SignedXml signedXml = new SignedXml();
            RSACryptoServiceProvider rSA = cert2.PrivateKey as RSACryptoServiceProvider;
            signedXml.SigningKey = rSA;

            signedXml.AddObject(dataObject);
            signedXml.AddReference(reference);

            KeyInfo keyInfo = new KeyInfo();
            // KeyInfo carries the RSA public key, the issuer and serial of cert2, cert2 itself and
            // every chain certificate. Chain certificates are converted through their encoded
            // buffers into X509Certificate2.
            keyInfo.AddClause(new RSAKeyValue(rSA));

            KeyInfoX509Data certs = new KeyInfoX509Data();
            certs.AddIssuerSerial(cert2.Issuer, cert2.GetSerialNumberString());
            certs.AddCertificate(cert2);
            if (chainCerts != null)
                foreach (TElX509Certificate CACert in chainCerts)
                {
                    byte[] CACertBuffer = null;
                    CACert.SaveToBuffer(out CACertBuffer);
                    certs.AddCertificate(new X509Certificate2(CACertBuffer));
                }
            keyInfo.AddClause(certs);

            signedXml.KeyInfo = keyInfo;

            try
            {
                // Only a CryptographicException from computing or writing the signature is mapped,
                // to CryptographicException. The output is UTF-8 without a byte-order mark.
                signedXml.ComputeSignature();

                byte[] signature;
                using (MemoryStream signatureStream = new MemoryStream())
                using (XmlTextWriter xmlTextWriter = new XmlTextWriter(signatureStream, new UTF8Encoding(false)))
                {
                    signedXml.GetXml().WriteTo(xmlTextWriter);
                    xmlTextWriter.Flush();
                    signature = signatureStream.ToArray();
                }
                return signature;
            }
            catch (CryptographicException ex)
            {
                signingResult = SigningResultEnum.CryptographicException;
                throw new FileToSignAndTimestampException("Nepodařilo se podepsat soubor XML.", ex);
            }
        }

        /// <summary>
        /// Hashes the given bytes with the timestamp configuration's own algorithm and sends only
        /// that hash to the timestamp authority. It returns the token bytes on status 0. Connection
        /// exceptions are thrown through SetAndThrowTimestampException. Other statuses set
        /// timestampingResult, leave signingResult untouched and return null.
        /// </summary>
        protected byte[] CreateExternalTimestamp(TimestampConfig timestampConfig, byte[] bufferToTimestamp)
        {
            TElHTTPTSPClient tspClient = CreateHTTPTSPClient(timestampConfig);

            TElHashFunction hashFunction = new TElHashFunction(Utils.GetTElHashAlgorithm(timestampConfig.HashAlgorithm));
            hashFunction.Update(bufferToTimestamp, 0, bufferToTimestamp.Length);
            byte[] bufferHash = hashFunction.Finish();

            int seconds, fraction;
            byte[] TSTokenBuf = null;

            int SBTimestampingError = 0;
            try
            {
                SBTimestampingError = tspClient.Timestamp(bufferHash, out seconds, out fraction, out TSTokenBuf);
            }
            catch (SocketException Ex)
            {
                SetAndThrowTimestampException(Ex);
            }
            catch (EElSimpleSSLClientError Ex)
            {
                SetAndThrowTimestampException(Ex);
            }

            if (SBTimestampingError == 0)
            {
                timestampingResult = TimestampingResultEnum.Ok;
                return TSTokenBuf;
            }
            else
            {                
                SetTimestampingResult(SBTimestampingError);
                return null;
            }
            
        }
        
        /// <summary>
        /// Builds an HTTPS-based TSP client for the configured URL and hash algorithm. Every server
        /// certificate goes through HTTPClient_OnCertificateValidate. Client authentication is
        /// either a certificate supplied through an event or a user name and password in the
        /// request parameters.
        /// </summary>
        protected TElHTTPTSPClient CreateHTTPTSPClient(TimestampConfig timestampConfig)
        {
            TElHTTPSClient httpCli = new TElHTTPSClient();
            httpCli.SSLEnabled = true;
            httpCli.OnCertificateValidate += HTTPClient_OnCertificateValidate;
            if (timestampConfig.AuthType == AuthentificationMode.certificate)
            {
                // The client certificate is kept in a field because the event handler below
                // receives only the sender.
                neededCert = timestampConfig.Cert;
                httpCli.OnCertificateNeededEx += HTTPClient_OnCertificateNeededEx;
            }
            else if (timestampConfig.AuthType == AuthentificationMode.nameAndPassword)
            {
                httpCli.RequestParameters.Username = timestampConfig.Name;
                httpCli.RequestParameters.Password = timestampConfig.Password;
            }
            TElHTTPTSPClient tspCli = new TElHTTPTSPClient();
            tspCli.HTTPClient = httpCli;
            tspCli.HashAlgorithm = Utils.GetTElHashAlgorithm(timestampConfig.HashAlgorithm);
            tspCli.URL = timestampConfig.TimestampAuthorityServerURL;
            return tspCli;
        }

        /// <summary>
        /// Handed out on the first certificate request and then cleared, so any later request gets
        /// null until CreateHTTPTSPClient sets it again.
        /// </summary>
        private TElX509Certificate neededCert = null;
        private void HTTPClient_OnCertificateNeededEx(object Sender, ref TElX509Certificate Certificate)
        {
            Certificate = neededCert;
            neededCert = null;
        }

        /// <summary>
        /// Accepts the server certificate only if X509Chain.Build succeeds with the default chain
        /// policy, which includes online revocation checking. Subclasses can override this.
        /// </summary>
        protected virtual void HTTPClient_OnCertificateValidate(object Sender, TElX509Certificate X509Certificate, ref bool Validate)
        {
            byte[] certBuffer = null;
            X509Certificate.SaveToBuffer(out certBuffer);
            X509Chain chain = new X509Chain();
            Validate = chain.Build(new X509Certificate2(certBuffer));
        }

        /// <summary>
        /// Looks for the first " 83" in a message and parses the five characters after the space.
        /// Codes 0x14801..0x14808 are 83969..83976 in decimal, so "error 83970" yields 0x14802. It
        /// returns -1 when there is no match, the text is not a number or the number is out of
        /// range.
        /// </summary>
        private static int TryToParseTimestampingErrorNum(string str)
        {
            int errorPos;
            if ((errorPos = str.IndexOf(" 83")) > -1)
            {
                int TSPerrorCode;
                // Substring throws ArgumentOutOfRangeException when fewer than five characters
                // follow the space.
                if (int.TryParse(str.Substring(++errorPos, 5), out TSPerrorCode))
                    if (IsTSPerrorCode(TSPerrorCode)) 
                        return TSPerrorCode;
            }
            return -1;
        }

        /// <summary>
        /// The eight TSP error codes handled by SetTimestampingResult(int).
        /// </summary>
        protected static bool IsTSPerrorCode(int TSPerrorCode)
        {
            return TSPerrorCode >= 0x14801 && TSPerrorCode <= 0x14808;
        }

        public string TimestampFileName
        {
            get { return timestampFileName; }
        }

        public string SignatureFileName
        {
            get { return signatureFileName; }
        }

        public SigningResultEnum SigningResult
        {
            get { return signingResult; }
        }

        public string ConversionResultMsg
        {
            // Never null, even before any conversion attempt.
            get { return conversionResultMsg ?? string.Empty; }
        }

        /// <summary>
        /// Maps signingResult to Czech text. TimestampError appends the timestamping detail, and
        /// Other uses the stored message when there is one. A value with no case here throws.
        /// </summary>
        public string SigningResultMsg
        {
            get 
            { 
                switch (signingResult)
                {
                    case SigningResultEnum.Ok: return "OK";
                    case SigningResultEnum.NoCertificate: return "Nebyl nalezen žádný certifikát.";
                    case SigningResultEnum.NoRecipients: return "Certifikát nebyl nalezen nebo není validní.";
                    case SigningResultEnum.TSPClientNotFound: return "Chyba časového razítka.";
                    case SigningResultEnum.KeyFailedRSA: return "Operace s RSA klíčem selhala.";
                    case SigningResultEnum.KeyFailedDSA: return "Operace s DSA klíčem selhala.";
                    case SigningResultEnum.KeyFailedRSAPSS: return "Operace s RSA PSS klíčem selhala.";
                    
                    case SigningResultEnum.IrregularPDFformat: return "Nesprávný formát PDF dokumentu.";
                    case SigningResultEnum.EncryptedPDFdocument: return "PDF dokument je šifrován (" + originalFileName + ")";
                    case SigningResultEnum.MDPsignatureExist: return "Je povolen pouze jeden MDP podpis.";
                    case SigningResultEnum.BadDocumentTrailer: return "Špatný náhled dokumentu";

                    case SigningResultEnum.TimestampError: return "Chyba časového razítka: " + TimestampingResultMsg;
                    
                    case SigningResultEnum.IrregularXMLFormat: return "Nesprávný formát XML.";
                    case SigningResultEnum.CryptographicException: return "Kryptografická výjimka";

                    case SigningResultEnum.SourceFileIOException: return "Chyba při práci se vstupním souborem.";
                    case SigningResultEnum.StoreFileIOException: return "Chyba při práci se souborem v úložišti.";
                    case SigningResultEnum.TempFileIOException: return "Chyba při práci s dočasným souborem.";
                    case SigningResultEnum.Other: return string.IsNullOrEmpty(signingResultMsg) ? "Neznámá chyba podepisování" : signingResultMsg;
                    default: throw new Exception("Neznámá chyba podepisování");
                }
            }
        }

        public TimestampingResultEnum TimestampingResult
        {
            get { return timestampingResult; }
        }

        /// <summary>
        /// None gives an empty string, so it adds nothing when appended after a signing message.
        /// </summary>
        public string TimestampingResultMsg
        {
            get
            {
                switch (timestampingResult)
                {
                    case TimestampingResultEnum.None: return string.Empty;
                    case TimestampingResultEnum.Ok: return "OK";
                    case TimestampingResultEnum.Aborted: return "Razítkování přerušeno";
                    case TimestampingResultEnum.NoReply: return "Žádná odpověď";
                    case TimestampingResultEnum.NoParameters: return "Žádné parametry";
                    case TimestampingResultEnum.NoCertificates: return "Žádné certifikáty";
                    case TimestampingResultEnum.WrongData: return "Nevalidní vrácená data";
                    case TimestampingResultEnum.WrongImprint: return "Nesprávný otisk zprávy";
                    case TimestampingResultEnum.WrongNonce: return "Nesprávná náhodná data ze serveru";
                    case TimestampingResultEnum.UnexpectedCerts: return "Neočekávané certifikáty";
                    case TimestampingResultEnum.ConnectionError10013: return "Chyba spojení (může být způsobena použitým firewallem nebo antivirovým softwarem)";
                    case TimestampingResultEnum.Other: return string.IsNullOrEmpty(timestampingResultMsg) ? "Neznámá chyba razítkování" : timestampingResultMsg;
                    default: throw new Exception("Neznámá chyba razítkování");
                }                
            }
        }

        /// <summary>
        /// Classifies an exception from PDF signing. Exact known messages map to specific results,
        /// and a parsable TSP code in the message maps to TimestampError; in both cases the method
        /// returns without throwing. Anything else is stored as Other with its message and rethrown
        /// wrapped.
        /// </summary>
        protected void SetSigningResult(Exception ex)
        {
            signingResultMsg = null;            
            switch (ex.Message)
            {
                case "No signing certificate found": signingResult = SigningResultEnum.NoCertificate; return;

                case "Unexpected character": signingResult = SigningResultEnum.IrregularPDFformat; return;
                case "Document encrypted": signingResult = SigningResultEnum.EncryptedPDFdocument; return;
                case "There is only one MDP signature allowed (it should be a first signature over a document)":
                    signingResult = SigningResultEnum.MDPsignatureExist; return;
                case "Bad document trailer": signingResult = SigningResultEnum.BadDocumentTrailer; return;
            }

            // timestampingResult changes here only if a TSP code was found in the message.
            SetTimestampingResult(ex);
            if(timestampingResult != TimestampingResultEnum.None)
            {
                signingResult = SigningResultEnum.TimestampError;
                return;
            }                                          

            signingResult = SigningResultEnum.Other;
            signingResultMsg = ex.Message;

            throw new FileToSignAndTimestampException("Unknown sign exception", ex);
        }

        /// <summary>
        /// Classifies a non-zero signer error code. The TSP range becomes TimestampError and also
        /// sets the timestamping detail. Five known library codes map to their own results, and any
        /// other code becomes Other with a generic message. Unlike the exception overload, this one
        /// never throws.
        /// </summary>
        protected void SetSigningResult(int SBMessageError)
        {
            signingResultMsg = null;
            if (IsTSPerrorCode(SBMessageError))
            {
                signingResult = SigningResultEnum.TimestampError;
                SetTimestampingResult(SBMessageError);
                return;
            }
            switch (SBMessageError)
            {
                case 0x2002: signingResult = SigningResultEnum.NoCertificate; return;
                case 0x2007: signingResult = SigningResultEnum.NoRecipients; return;
                case 0x201B: signingResult = SigningResultEnum.KeyFailedRSA; return;
                case 0x201C: signingResult = SigningResultEnum.KeyFailedDSA; return;
                case 0x201D: signingResult = SigningResultEnum.KeyFailedRSAPSS; return;
                case 0x2019: signingResult = SigningResultEnum.TSPClientNotFound; return;
            }
            signingResult = SigningResultEnum.Other;
            signingResultMsg = "Neznámá chyba podepisování";            
        }

        /// <summary>
        /// Leaves timestampingResult unchanged when the message contains no recognised code.
        /// </summary>
        protected void SetTimestampingResult(Exception ex)
        {
            timestampingResultMsg = null;
            int TSPerrorCode;
            if ((TSPerrorCode = TryToParseTimestampingErrorNum(ex.Message)) > -1)
                SetTimestampingResult(TSPerrorCode);
        }

        /// <summary>
        /// Each of the eight TSP codes maps to its own value. Any other code, including ones from
        /// CreateExternalTimestamp's status, becomes Other with a generic Czech message.
        /// </summary>
        protected void SetTimestampingResult(int TSPerrorCode)
        {            
            timestampingResultMsg = null;
            switch (TSPerrorCode)
            {
                case 0x14801: timestampingResult = TimestampingResultEnum.Aborted; return;
                case 0x14802: timestampingResult = TimestampingResultEnum.NoReply; return;
                case 0x14803: timestampingResult = TimestampingResultEnum.NoParameters; return;
                case 0x14804: timestampingResult = TimestampingResultEnum.NoCertificates; return;
                case 0x14805: timestampingResult = TimestampingResultEnum.WrongData; return;
                case 0x14806: timestampingResult = TimestampingResultEnum.WrongImprint; return;
                case 0x14807: timestampingResult = TimestampingResultEnum.WrongNonce; return;
                case 0x14808: timestampingResult = TimestampingResultEnum.UnexpectedCerts; return;

            }
            timestampingResult = TimestampingResultEnum.Other;
            timestampingResultMsg = "Neznámá chyba razítkování";
        }

        /// <summary>
        /// Signing outcome. Ok is the default, and every other value is a failure whose text comes
        /// from SigningResultMsg.
        /// </summary>
        public enum SigningResultEnum
        {
			Ok, 
            NoCertificate,
            NoRecipients,
            TSPClientNotFound,
            KeyFailedRSA,
            KeyFailedDSA,
            KeyFailedRSAPSS,
            IrregularPDFformat,
            EncryptedPDFdocument,
            MDPsignatureExist,
            BadDocumentTrailer,
            TimestampError,
            IrregularXMLFormat,
            CryptographicException,
            SourceFileIOException,
            StoreFileIOException,
            TempFileIOException,
            Other
        }

        /// <summary>
        /// Timestamping outcome. None means no timestamp was requested or no detail is known.
        /// </summary>
        public enum TimestampingResultEnum
        {
            None,
            Ok, 
            Aborted,
            NoReply,
            NoParameters,
            NoCertificates,
            WrongData,
            WrongImprint,
            WrongNonce,
            UnexpectedCerts,
            ConnectionError10013,
            Other = 1000
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the object. It deletes a signed PDF that
        /// was kept in the temp directory, looking it up by name there.
        /// </summary>
        ~FileToSignAndTimestamp()
        {
            if (signatureFileIsTemp && !string.IsNullOrEmpty(signatureFileName))
                File.Delete(Path.Combine(Path.GetTempPath(), signatureFileName));
        }

        /// <summary>
        /// Inclusive integer bounds of a widget, used for overlap tests. Example: OffsetX 12 and
        /// Width 100 give x1 12 and x2 111; with the margin added they become 0 and 123.
        /// </summary>
        private struct Rectangle
        {
            private readonly int x1;
            private readonly int y1;
            private readonly int x2;
            private readonly int y2;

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
                get { return x1; }
            }

            public int Y1
            {
                get { return y1; }
            }

            public int X2
            {
                get { return x2; }
            }

            public int Y2
            {
                get { return y2; }
            }

            /// <summary>
            /// Returns the first rectangle that overlaps this one on both axes, counting a shared
            /// edge as overlap, or null when none does or the array is empty.
            /// </summary>
            public Rectangle? FindFirstSurfaceJointRectangle(Rectangle[] rectangles)
            {
                foreach (var rectangle in rectangles)
                {
                    if (x2 >= rectangle.x1 && x1 <= rectangle.x2 && y2 >= rectangle.y1 && y1 <= rectangle.y2)
                        return rectangle;
                }
                return null;
            }
        }
    }    
}
