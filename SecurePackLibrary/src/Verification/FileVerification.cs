/*
 * Gathers signature and timestamp verification results for one saved file, choosing the format by
 * extension. A .p7s file goes to a single SigVerification, each non-timestamp PDF signature gets
 * its own SigVerification, and each XML Signature element is loaded into SignedXml and verified.
 * Results collect in genVerifications, which Verify fills, the three-argument constructor receives
 * ready-made, and VerifyDetached extends. For a received list, the object answers CertRequest by
 * re-verifying and filling certificates, and FileContentRequest by supplying the file stream. The
 * properties expose the list either unchanged or filtered by type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.Xml;

using SBUtils;
using SBPDF;
using SBPDFCore;
using System.Xml;

namespace SecurePackLibrary.Verification
{
    public class FileVerification : SavedFile
    {
        #region attributes

        /// <summary>
        /// PDF signatures of this SignatureType count as timestamps and are skipped both in Verify
        /// and in CertRequestHandler, so they never get a SigVerification entry.
        /// </summary>
        private const int TimestampSignatureType = 3;

        /// <summary>
        /// Verify, the event handlers and VerifyDetached all use this list. Its order matters
        /// because CertRequestHandler matches the file's signatures to entries by position.
        /// </summary>
        protected List<GeneralVerification> genVerifications;

        #endregion

        #region constructors

        /// <summary>
        /// Passes a null path to the base class and leaves genVerifications null.
        /// </summary>
        public FileVerification()
            : base((string)null)
        {
        }

        public FileVerification(string cipherFilePath, string fileName, List<GeneralVerification> genVerifications)
            :
            base(cipherFilePath, fileName)
        {
            // The list is kept by reference, so entries VerifyDetached adds later are visible to
            // whoever passed it in. A null list is stored and no handlers are attached.
            this.genVerifications = genVerifications;

            if (genVerifications != null)
            {
                foreach (GeneralVerification genVerification in genVerifications)
                {
                    genVerification.CertRequest += new EventHandler(CertRequestHandler);
                    genVerification.FileContentRequest += new GeneralVerification.FileContentRequestEventHandler(FileContentRequestHandler);
                }
            }
        }

        public FileVerification(string filePath)
            : base(filePath)
        {
            // Starts with an empty list and attaches no handlers; Verify fills the list for this
            // file.
            genVerifications = new List<GeneralVerification>();
        }

        #endregion

        #region methods

        /// <summary>
        /// Every request gets a new stream from GetFileStream, and this handler does not close it.
        /// </summary>
        private void FileContentRequestHandler(object sender, GeneralVerification.FileContentRequestEventArgs eventArgs)
        {
            eventArgs.FileStream = GetFileStream();
        }

        /// <summary>
        /// Handler nastavujici certifikaty jednotlivym cms objektum.
        /// </summary>
        private void CertRequestHandler(object sender, EventArgs eventArgs)
        {
            // Prvni signature, string encoding:
            int firstSigIndex = -1;
            // Finds the first non-detached SigVerification, then matches the file's signatures to
            // consecutive entries from that index. The list must hold them in file order with
            // nothing in between: for a PDF with signature, timestamp, signature and firstSigIndex
            // 2, entries 2 and 3 are updated.
            for (int i = 0; i < genVerifications.Count; i++)
            {
                if (!genVerifications[i].Detached && (genVerifications[i] is SigVerification))
                {
                    firstSigIndex = i;
                    break;
                }
            }

            // PKCS7 signature
            if (Path.GetExtension(fileName).ToLower() == ".p7s")
            {
                // A .p7s file carries one signature, so only the entry at firstSigIndex is
                // re-verified and given its certificates.
                SigVerification genSigVerification = (SigVerification)genVerifications[firstSigIndex];
                genSigVerification.VerifyAndSetResult(false);

                // Doplneni dalsich certu ze SpecID...
                genSigVerification.AdditionallySetCerts();
            }
            // PDF signature
            else if (Path.GetExtension(fileName).ToLower() == ".pdf")
            {
                FileStream inputFileStream = null;
                TElPDFDocument document = null;
                try
                {
                    inputFileStream = GetFileStream();
                    document = new TElPDFDocument();
                    document.Open(inputFileStream);
                    if (document.Encrypted)
                    {
                        // An encrypted PDF is rejected before any signature is read, and the
                        // finally block still closes the document and stream.
                        throw new Exception("Document encrypted");
                    }

                    int SIGVctr = 0;    // Number of processed signatures on PDF
                    for (int i = 0; i < document.SignatureCount; i++)
                    {
                        TElPDFSignature pdfSignature = document.get_Signatures(i);

                        // Timestamps are skipped without advancing SIGVctr, which keeps the entry
                        // index in step with the real signatures.
                        if (pdfSignature.SignatureType != TimestampSignatureType)
                        {
                            SigVerification genSigVerification = (SigVerification)genVerifications[firstSigIndex + SIGVctr];
                            genSigVerification.SetPDFSig(pdfSignature);
                            genSigVerification.VerifyAndSetResult(false);

                            // Doplneni dalsich certu ze SpecID...
                            genSigVerification.AdditionallySetCerts();

                            SIGVctr++;
                        }
                    }
                }
                finally
                {
                    if (document != null && document.Opened)
                        document.Close(false);
                    if (inputFileStream != null)
                        inputFileStream.Close();
                }
            }
            // XML signature
            else if (Path.GetExtension(fileName).ToLower() == ".xml")
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;
                // With no resolver, external DTDs and entities are not fetched during loading.
                // Whitespace is preserved because changing it would change the digest of the
                // signed content.
                xmlDoc.XmlResolver = null;
                using (FileStream inputFileStream = GetFileStream())
                {
                    xmlDoc.Load(inputFileStream);
                    XmlNodeList nodes = xmlDoc.GetElementsByTagName("Signature");
                    SignedXml signedXml = new SignedXml(xmlDoc);
                    
                    int XMLVctr = 0;    // Number of processed signatures on XML
                    foreach (XmlElement sig in nodes)
                    {
                        // One SignedXml object is reused: LoadXml replaces its signature with the
                        // current element before the entry at firstSigIndex + XMLVctr receives it.
                        signedXml.LoadXml(sig);

                        SigVerification genSigVerification = (SigVerification)genVerifications[firstSigIndex + XMLVctr];
                        genSigVerification.SetXMLSig(signedXml);
                        genSigVerification.VerifyAndSetResult(false);

                        // Doplneni dalsich certu ze SpecID...
                        genSigVerification.AdditionallySetCerts();

                        XMLVctr++;
                    }
                }
            }
        }

        private static void AdditionallySetVerifiedCreationTime(GeneralVerification tmsVerification,
                                                        GeneralVerification sigVerification)
        {
            // Acts only when the first argument is a timestamp and the second is a signature. A
            // null signature, passed when checking against this file's own stream, makes the call
            // do nothing.
            if (tmsVerification is TmsVerification && sigVerification is SigVerification)
            {
                ((SigVerification)sigVerification).SetSmallerVerifiedCreationTime(tmsVerification.VerifiedCreationTime);
            }
        }

        private void VerifyDetached(List<GeneralVerification> detachedVerifications, 
                                    Stream signedStream,
                                    GeneralVerification genVerification)
        {
            for (int i = 0; i < detachedVerifications.Count; i++)
            {
                // Rewinds before each candidate so that every detached verification reads the
                // signed content from the start.
                signedStream.Position = 0;

                bool valid;
                bool failed = detachedVerifications[i].VerifyDetached(signedStream, out valid);

                // An entry leaves the pending list when its check reports failed or valid. Only
                // failed entries are added to genVerifications and given genVerification's
                // creation time. Entries with neither flag stay pending and are tried against the
                // next stream.
                if (failed || valid)
                {
                    if (failed)
                    {
                        AdditionallySetVerifiedCreationTime(detachedVerifications[i], genVerification);
                        genVerifications.Add(detachedVerifications[i]);
                    }

                    detachedVerifications.RemoveAt(i);
                    // Stepping back after RemoveAt stops the next entry, which has moved into slot
                    // i, from being skipped.
                    i--;
                }
            }
        }

        /// <summary>
        /// With verifyDetached true, each entry's own file content is offered to the pending
        /// detached verifications. The loop reads Count on every pass, so entries added during the
        /// loop are visited too. Otherwise the pending ones are checked only against this file's
        /// stream, and each stream is disposed after use.
        /// </summary>
        public void VerifyDetached(List<GeneralVerification> detachedVerifications, bool verifyDetached)
        {
            if (verifyDetached)
            {
                for (int i = 0; i < genVerifications.Count; i++)
                {
                    using (Stream signedStream = genVerifications[i].GetFileStream())
                    {
                        VerifyDetached(detachedVerifications, signedStream, genVerifications[i]);
                    }
                }
            }
            else
            {
                using (Stream signedStream = GetFileStream())
                {
                    VerifyDetached(detachedVerifications, signedStream, null);
                }
            }
        }

        #endregion

        #region external interface

        /// <summary>
        /// Returns false for any extension other than .p7s, .pdf or .xml, and for a PDF or XML
        /// without signatures. A true result only means the file was processed; the outcomes sit in
        /// the added entries. Each call appends, so calling twice duplicates entries.
        /// </summary>
        public bool Verify()
        {
            if (Path.GetExtension(fileName).ToLower() == ".p7s")
            {
                // Passes the whole .p7s file by path, and the new entry verifies it by itself.
                SigVerification genSigVerification = new SigVerification(filePath);
                genSigVerification.Verify();
                genVerifications.Add(genSigVerification);
                return true;

            }
            else if (Path.GetExtension(fileName).ToLower() == ".pdf")
            {
                FileStream inputFileStream = null;
                TElPDFDocument document = null;

                try
                {
                    inputFileStream = GetFileStream();
                    document = new TElPDFDocument();

                    document.Open(inputFileStream);
                    if (document.Encrypted)
                    {
                        throw new Exception("Document encrypted");
                    }

                    // An unsigned PDF returns false, and the finally block still closes it.
                    if (!document.Signed)
                    {
                        // Document not signed.
                        return false;
                    }
                    
                    for (int i = 0; i < document.SignatureCount; i++)
                    {
                        TElPDFSignature pdfSignature = document.get_Signatures(i);

                        if (pdfSignature.SignatureType != TimestampSignatureType)
                        {
                            SigVerification genSigVerification = new SigVerification(pdfSignature, filePath);
                            genSigVerification.Verify();
                            genVerifications.Add(genSigVerification);
                        }
                    }
                }
                catch (EElPDFParseError X)
                {
                    // Wraps parse errors in a FileVerificationException that names the file, so
                    // callers handle one exception type for malformed PDFs.
                    throw new FileVerificationException("Nesprávný formát PDF souboru " + filePath + ".", X);
                }
                finally
                {
                    if (document != null && document.Opened)
                        document.Close(false);
                    if (inputFileStream != null)
                        inputFileStream.Close();
                }

                return true;
            }
            else if (Path.GetExtension(fileName).ToLower() == ".xml")
            {
                Stream inputFileStream = null;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.XmlResolver = null;

                try // xmlDoc.Load may throw exception System.Xml.XmlException.
                {
                    inputFileStream = GetFileStream();
                    xmlDoc.Load(inputFileStream);
                    XmlNodeList nodes = xmlDoc.GetElementsByTagName("Signature");
                    // No element tagged Signature anywhere in the document means unsigned, which
                    // gives false.
                    if (nodes.Count == 0)
                    {
                        // Document not signed.
                        return false;
                    }
                    SignedXml signedXml = new SignedXml(xmlDoc);

                    foreach (XmlElement sig in nodes)
                    {
                        signedXml.LoadXml(sig);

                        SigVerification genSigVerification = new SigVerification(signedXml, filePath);
                        genSigVerification.Verify();
                        genVerifications.Add(genSigVerification);
                    }
                }
                catch (XmlException X)
                {
                    // A malformed XML file surfaces as FileVerificationException with the path,
                    // the same as for PDF parse errors.
                    throw new FileVerificationException("Nesprávný formát XML souboru " + filePath + ".", X);
                }
                finally
                {
                    if (inputFileStream != null)
                        inputFileStream.Close();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it affect this object.
        /// </summary>
        public List<GeneralVerification> GeneralVerifications
        {
            get
            {
                return genVerifications;
            }
        }

        public List<SigVerification> SignaturesVerifications
        {
            get
            {
                // Builds a new list on every access, keeping only SigVerification entries in their
                // original order; genVerifications must not be null at this point.
                List<SigVerification> sigs = new List<SigVerification>();
                foreach (GeneralVerification verification in genVerifications)
                {
                    SigVerification sigVerification = verification as SigVerification;
                    if (sigVerification != null)
                    {
                        sigs.Add(sigVerification);
                    }
                }

                return sigs;
            }
        }

        public List<TmsVerification> TimestampsVerifications
        {
            get
            {
                // Filters the same way as SignaturesVerifications, but for TmsVerification
                // entries.
                List<TmsVerification> sigs = new List<TmsVerification>();
                foreach (GeneralVerification verification in genVerifications)
                {
                    TmsVerification tmsVerification = verification as TmsVerification;
                    if (tmsVerification != null)
                    {
                        sigs.Add(tmsVerification);
                    }
                }

                return sigs;
            }
        }

        #endregion

    }
}
