/*
 * Verifies one electronic signature, held as a CMS signature file, a PDF signature or an XML
 * signature, and derives its certificate and timestamp checks. Verify runs VerifyAndSetResult,
 * which checks integrity and sets the result; for a signature file it also leaves a
 * TElMessageVerifier in the verifier field. VerifyDetached does the same for detached content.
 * AdditionallySetProperties or AdditionallySetCerts then takes the first non-null source among
 * verifier, PDFsig and XMLsig, builds signer certificate and timestamp results, and nulls that
 * source. The stored-results constructor builds an object with no source, which reloads
 * certificates on demand through CertRequestHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

using SBUtils;
using SBX509;
using SBTSPClient;
using SBTSPCommon;
using SBPKCS7;
using SBMessages;
using SBPDFSecurity;
using SBPDF;

using SecurePack;

using SecurePackLibrary;
using SBCustomCertStorage;


namespace SecurePackLibrary.Verification
{
	public sealed class SigVerification : GeneralVerification
	{
		/// <summary>
		/// Used by both places that build a TElMessageVerifier, so they adjust VerificationOptions
		/// the same way.
		/// </summary>
		private const int ExcludedVerificationOption = 2;
		/// <summary>
		/// Compared with the PDF signature's SignatureType, cast to int, to set isMDPSig.
		/// </summary>
		private const int MDPSignatureType = 2;

		private TmsVerification[] timestampsVerifications;
		/// <summary>
		/// Together with PDFsig and XMLsig, this holds the signature source between verification
		/// and the later AdditionallySet step, which clears it after use.
		/// </summary>
		private TElMessageVerifier verifier;
		private TElPDFSignature PDFsig;
		private SignedXml XMLsig;
		private bool isMDPSig = false;
		/// <summary>
		/// Signature constructor for Secure Blackbox functions.
		/// </summary>
		/// <param name="filePath">Full signature path.</param>
		public SigVerification(string filePath) : base(filePath)
		{
			// Opened read-only with FileShare.ReadWrite, so the check works while another handle
			// has the file open. The stream is closed right after, and only the detached flag is
			// kept.
			using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				this.detached = TElMessageVerifier.IsSignatureDetached(fs, 0);
			}
		}
		/// <summary>
		/// Signature constructor for PDF.
		/// </summary>
		public SigVerification(TElPDFSignature PDFsig, string filePath) : base(filePath)
		{
			this.PDFsig = PDFsig;
		}
		public SigVerification(SignedXml XMLsig, string filePath) : base(filePath)
		{
			this.XMLsig = XMLsig;
		}
		/// <summary>
		/// Rebuilds a verification from stored results, with no signature source. Each timestamp's
		/// CertRequest is routed to CertRequestHandler, so a timestamp that needs certificates
		/// makes this object reload its own signature.
		/// </summary>
		public SigVerification(bool isIntegrity, string cipherFilePath, string fileName
			, DateTime verifiedCreationTime, bool detached
			, VerificationResultEnum verificationResult
			, DateTime? nextVerificationTime, List<CertValidation> signingCertValidations
			, TmsVerification[] timestampsVerifications) : base(isIntegrity, cipherFilePath, fileName
				, verifiedCreationTime, detached, verificationResult, nextVerificationTime, signingCertValidations)
		{
			this.timestampsVerifications = timestampsVerifications;

			foreach (TmsVerification tmsVerification in timestampsVerifications)
			{
				tmsVerification.CertRequest += new EventHandler(CertRequestHandler);
			}
		}
		public string SignatureFilePath
		{
			get
			{
				return filePath;
			}
		}
		public TmsVerification[] TimestampsVerifications
		{
			get
			{
				return timestampsVerifications;
			}
		}
		/// <summary>
		/// True if signature is signed with MDP(bypass)
		/// </summary>
		public bool IsMDPSig
		{
			get
			{
				return isMDPSig;
			}
		}
		/// <summary>
		/// If we have not any signing with smaller time of checking, we have to set it.
		/// </summary>
		/// <param name="time"></param>
		public void SetSmallerVerifiedCreationTime(DateTime time)
		{
			// Keeps the earliest time seen: with 10:00 stored, 09:30 replaces it and 11:00 is
			// ignored.
			if (time < verifiedCreationTime)
			{
				verifiedCreationTime = time;
			}
		}
		/// <summary>
		/// Reattaches the PDF's timestamps, in order, to the existing TmsVerification objects and
		/// reloads their certificates without verifying again. timestampsVerifications must already
		/// hold at least TimestampCount entries.
		/// </summary>
		private void SetUpInnerTimestampCerts(TElPDFSignature PDFsig)
		{
			int timestampCount = ((TElPDFPublicKeySecurityHandler)PDFsig.Handler).TimestampCount;

			for (int i = 0; i < timestampCount; i++)
			{
				TElClientTSPInfo TSP = ((TElPDFPublicKeySecurityHandler)PDFsig.Handler).get_Timestamps(i);

				timestampsVerifications[i].TSPInfo = TSP;
				timestampsVerifications[i].AdditionallySetCerts();
			}
		}
		/// <summary>
		/// Same as the PDF overload, but reads the timestamps from a CMS verifier.
		/// </summary>
		private void SetUpInnerTimestampCerts(TElMessageVerifier verifier)
		{
			for (int i = 0; i < verifier.TimestampCount; i++)
			{
				TElClientTSPInfo TSP = verifier.get_Timestamps(i);

				timestampsVerifications[i].TSPInfo = TSP;
				timestampsVerifications[i].AdditionallySetCerts();
			}
		}
		/// <summary>
		/// Creates and verifies a fresh TmsVerification for each timestamp. Each timestamp time can
		/// lower verifiedCreationTime, and nextVerificationTime is raised to the latest value any
		/// timestamp reports. With no timestamps, the existing array is left as it is.
		/// </summary>
		private void SetUpInnerTimestampVerifications(TElPDFSignature PDFsig)
		{
			int timestampCount = ((TElPDFPublicKeySecurityHandler)PDFsig.Handler).TimestampCount;

			if (timestampCount > 0)
			{
				timestampsVerifications = new TmsVerification[timestampCount];

				for (int i = 0; i < timestampCount; i++)
				{
					TElClientTSPInfo TSP = ((TElPDFPublicKeySecurityHandler)PDFsig.Handler).get_Timestamps(i);

					SetSmallerVerifiedCreationTime(TSP.Time);

					timestampsVerifications[i] = new TmsVerification(TSP);
				}

				foreach (TmsVerification tms in timestampsVerifications)
				{
					tms.Verify();

					if (tms.NextVerificationTime > this.nextVerificationTime)
					{
						this.nextVerificationTime = tms.NextVerificationTime;
					}
				}
			}
		}
		/// <summary>
		/// CMS counterpart of the PDF overload above, with the same effects on the times and the
		/// array.
		/// </summary>
		private void SetUpInnerTimestampVerifications(TElMessageVerifier verifier)
		{
			if (verifier.TimestampCount > 0)
			{
				timestampsVerifications = new TmsVerification[verifier.TimestampCount];

				for (int i = 0; i < verifier.TimestampCount; i++)
				{
					TElClientTSPInfo TSP = verifier.get_Timestamps(i);

					SetSmallerVerifiedCreationTime(TSP.Time);

					timestampsVerifications[i] = new TmsVerification(TSP);
				}

				foreach (TmsVerification tms in timestampsVerifications)
				{
					tms.Verify();

					if (tms.NextVerificationTime > this.nextVerificationTime)
					{
						this.nextVerificationTime = tms.NextVerificationTime;
					}
				}
			}
		}
		/// <summary>
		/// A detached signature needs its content again. The content is requested through
		/// EventFileContentRequest and verified without touching the stored result, and
		/// AdditionallySetCerts then reads the fresh verifier. The content stream is closed even if
		/// verification throws. An attached signature is passed on through EventCertRequest.
		/// </summary>
		protected override void CertRequestHandler(object sender, EventArgs e)
		{
			if (this.detached)
			{
				bool isCorrupted;
				FileContentRequestEventArgs eventArgs = new FileContentRequestEventArgs();

				this.EventFileContentRequest(eventArgs);

				try
				{
					this.VerifyDetachedAndSetResult(eventArgs.FileStream, out isCorrupted, false);
					this.AdditionallySetCerts();
				}
				finally
				{
					if (eventArgs.FileStream != null)
					{
						eventArgs.FileStream.Close();
					}
				}
			}
			else
			{
				this.EventCertRequest(sender, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Creates a new verifier on each call and keeps it in the field for a later
		/// AdditionallySet step. The caller keeps ownership of streamToVerify; only the stream from
		/// GetFileStream is disposed here. With setResult false, nothing is recorded and true is
		/// returned.
		/// </summary>
		private bool VerifyDetachedAndSetResult(Stream streamToVerify, out bool isCorrupted, bool setResult)
		{
			this.verifier = new TElMessageVerifier();
			// no attached content checking
			this.verifier.VerificationOptions -= ExcludedVerificationOption;
			isCorrupted = false;

			using (Stream fileStream = this.GetFileStream())
			{
				VerificationResultEnum verificationResult = (VerificationResultEnum)this.verifier.VerifyDetached(streamToVerify, fileStream, 0, 0);

				if (setResult)
				{
					this.verificationResult = verificationResult;

					if (this.verificationResult != VerificationResultEnum.Ok)
					{
						// A mismatched digest leaves isCorrupted false; every other non-Ok result
						// sets it true.
						isCorrupted = this.verificationResult != VerificationResultEnum.InvalidDigest;

						return false;
					}
					else
					{
						this.isIntegrity = true;
					}
				}
			}

			return true;
		}
		public override bool VerifyDetached(Stream streamToVerify, out bool isCorrupted)
		{
			return this.VerifyDetachedAndSetResult(streamToVerify, out isCorrupted, true);
		}
		public void SetPDFSig(TElPDFSignature PDFsig)
		{
			this.PDFsig = PDFsig;
		}
		public void SetXMLSig(SignedXml XMLsig)
		{
			this.XMLsig = XMLsig;
		}
		/// <summary>
		/// Loads certificates only, unlike AdditionallySetProperties, which also validates them.
		/// Sources are tried in the order verifier, PDF, XML, and the one used is nulled, so a
		/// repeat call does nothing until a new verification sets a source again.
		/// </summary>
		public override void AdditionallySetCerts()
		{
			if (this.verifier != null)
			{
				SetUpInnerTimestampCerts(this.verifier);
				SetUpSigningCerts(this.verifier.Certificates);
				this.verifier = null;
			}
			else if (this.PDFsig != null)
			{
				this.isMDPSig = (int)PDFsig.SignatureType == MDPSignatureType;
				SetUpInnerTimestampCerts(this.PDFsig);
				SetUpSigningCerts(((TElPDFPublicKeySecurityHandler)this.PDFsig.Handler).Certificates);
				this.PDFsig = null;
			}
			else if (this.XMLsig != null)
			{
				int[] signerCertIDs;

				// Every certificate in KeyInfo is loaded; the signer indices are not needed here.
				SetUpSigningCerts(FillCertStorageAndGetSignerCertIDs(XMLsig, out signerCertIDs));

				this.XMLsig = null;
			}
		}
		/// <summary>
		/// verifiedCreationTime is first capped at now and then lowered by any earlier timestamp.
		/// nextVerificationTime starts at MinValue so the timestamp comparisons begin from the
		/// bottom, and it becomes null at the end if no timestamp raised it.
		/// </summary>
		public override void AdditionallySetProperties()
		{
			SetSmallerVerifiedCreationTime(CertValidation.DateTimeNow);
			this.nextVerificationTime = DateTime.MinValue;

			//zacatek kontroly - začátek ověřování podepisovacích certifikátu
			if (this.verifier != null)
			{
				int[] certIDs = GetSignerCertIDs(this.verifier.Certificates, GetSignerSerialNumbers(this.verifier));

				SetUpInnerTimestampVerifications(this.verifier);
				SetUpSigningCertValidations(this.verifier.Certificates, certIDs);
				this.verifier = null;
			}
			else if (this.PDFsig != null)
			{
				TElPDFPublicKeySecurityHandler handler = this.PDFsig.Handler as TElPDFPublicKeySecurityHandler;

				this.isMDPSig = (int)PDFsig.SignatureType == MDPSignatureType;

				int[] certIDs = GetSignerCertIDs(handler.Certificates, GetSignerSerialNumbers(handler));

				SetUpInnerTimestampVerifications(this.PDFsig);
				SetUpSigningCertValidations(handler.Certificates, certIDs);
				this.PDFsig = null;
			}
			else if (this.XMLsig != null)
			{
				int[] certIDs;
				TElMemoryCertStorage certStorage = FillCertStorageAndGetSignerCertIDs(this.XMLsig, out certIDs);

				SetUpSigningCertValidations(certStorage, certIDs);
				this.XMLsig = null;

				// No embedded certificate verified the signature. SetCertificateValidation returns
				// early for any non-Ok result, so the certificate checks are then skipped.
				if (certIDs.Length == 0)
				{
					verificationResult = VerificationResultEnum.XMLDoesNotContainSigningCert;
				}
			}
			SetCertificateValidation();


			// certifikaty, ktere byly nalezeny v podpise, ale nejsou uvedeny v SignerCertIDs
			// jsou u casovych razitek, nemusi tady byt
			//konec kontroly

			if (this.nextVerificationTime == DateTime.MinValue)
			{
				this.nextVerificationTime = null;
			}
		}
		/// <summary>
		/// Returns list of signing certificate serial numbers.
		/// </summary>
		/// <param name="verifier">TElMessageVerifier to handle.</param>
		/// <returns></returns>
		private static byte[][] GetSignerSerialNumbers(TElMessageVerifier verifier)
		{
			// Signers are matched by serial number alone; no other field of each CertID is
			// compared.
			byte[][] signDNs = new byte[verifier.CertIDCount][];

			for (int i = 0; i < verifier.CertIDCount; i++)
			{
				signDNs[i] = verifier.get_CertIDs(i).SerialNumber;
			}

			return signDNs;
		}
		private static byte[][] GetSignerSerialNumbers(TElPDFPublicKeySecurityHandler handler)
		{
			byte[][] signDNs = new byte[handler.CertIDCount][];

			for (int i = 0; i < handler.CertIDCount; i++)
			{
				signDNs[i] = handler.get_CertIDs(i).SerialNumber;
			}

			return signDNs;
		}
		/// <summary>
		/// Returns signing serial numbers in the storage.
		/// </summary>
		/// <param name="storage">Storage containing serial numbers.</param>
		/// <param name="signerSerialNumbers">Sign serial numbers.</param>
		/// <returns></returns>
		private static int[] GetSignerCertIDs(TElCustomCertStorage storage, byte[][] signerSerialNumbers)
		{
			// Each storage certificate is counted at most once, in storage order. For example,
			// storage [A, B, C] with only C's serial in the list yields 2 as the first entry.
			int[] certIDs = new int[signerSerialNumbers.Length];
			int count = 0;

			for (int i = 0; i < storage.Count; i++)
			{
				byte[] snCheck = storage.get_Certificates(i).SerialNumber;

				for (int j = 0; j < signerSerialNumbers.Length; j++)
				{
					if (Utils.CompareByteArrays(snCheck, signerSerialNumbers[j]))
					{
						certIDs[count++] = i;

						break;
					}
				}
			}

			return certIDs;
		}
		private static TElMemoryCertStorage FillCertStorageAndGetSignerCertIDs(SignedXml XMLsig, out int[] signerCertIDs)
		{
			// Certificates go into the storage in document order, so each index in signerCertIDs
			// is a storage position. CheckSignature with verifySignatureOnly true tests only
			// whether that certificate's key verifies the signature, without chain or validity
			// checks.
			XmlNodeList elems = XMLsig.KeyInfo.GetXml().GetElementsByTagName("X509Certificate");
			List<int> signerCertIDsList = new List<int>(elems.Count);
			TElMemoryCertStorage storage = new TElMemoryCertStorage();
			int index = 0;

			foreach (XmlNode node in elems)
			{
				byte[] certEncoded = Convert.FromBase64String(node.InnerXml);
				TElX509Certificate cert = new TElX509Certificate();

				cert.LoadFromBuffer(certEncoded);
				storage.Add((TElX509Certificate)cert, false);

				if (XMLsig.CheckSignature(new X509Certificate2(certEncoded), true))
				{
					signerCertIDsList.Add(index);
				}

				index++;
			}

			signerCertIDs = signerCertIDsList.ToArray();

			return storage;
		}
		/// <summary>
		/// Verify and set certificates
		/// </summary>
		public void VerifyAndSetResult(bool setResult)
		{
			// With setResult false, the PDF and XML checks still run but their outcome is
			// discarded.
			bool isValidPDF = false;

			if (this.PDFsig != null)
			{
				isValidPDF = PDFsig.Validate(true);

				if (setResult)
				{
					isIntegrity = isValidPDF;

					if (!isIntegrity)
					{
						verificationResult = VerificationResultEnum.InvalidDigest;

						return;
					}
				}
			}
			else if (this.XMLsig != null)
			{
				// Uses the key found in the signature's own KeyInfo.
				bool isValid = this.XMLsig.CheckSignature();

				if (setResult)
				{
					if (!(this.isIntegrity = isValid))
					{
						this.verificationResult = VerificationResultEnum.InvalidDigest;

						return;
					}
				}
			}
			else
			{
				// This verifier stays in the field so the AdditionallySet methods can read its
				// certificates and timestamps afterwards.
				verifier = new TElMessageVerifier();

				//NEbrat content verify
				verifier.VerificationOptions -= ExcludedVerificationOption;

				using (Stream cms = GetFileStream())
				{
					if (setResult)
					{
						// The signed content is extracted to a file in the signature's folder,
						// named after fileName. CreateNew throws rather than overwrite if that
						// path already exists.
						string filePath = Utils.GetNotExistedFilePath(Path.GetFileNameWithoutExtension(fileName), Path.GetDirectoryName(this.filePath));

						using (FileStream dataFile = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
						{
							verificationResult = (VerificationResultEnum)verifier.Verify(cms, dataFile, 0);

							if (verificationResult == VerificationResultEnum.Ok)
							{
								isIntegrity = true;
							}
						}
					}
					else
					{
						// Passing null discards the content; this run fills the verifier without
						// recording a result.
						verifier.Verify(cms, null, 0);
					}
				}
			}
		}
		public override void Verify()
		{
			VerifyAndSetResult(true);
		}
		/// <summary>
		/// Runs only for an Ok result. The first timestamp whose own check gives
		/// NotAllCertificatesAreValid sets that result here and stops the loop. In that case the
		/// base validation of the signing certificates is skipped.
		/// </summary>
		public override void SetCertificateValidation()
		{
			if (verificationResult != VerificationResultEnum.Ok)
			{
				return;
			}
			//нужно проверить не были ли найдены просроченные сертификаты в временных штампах, чтобы усатановить подходящее состояние
			if (this.timestampsVerifications != null)
			{
				foreach (TmsVerification tms in this.timestampsVerifications)
				{
					tms.SetCertificateValidation();

					if(tms.VerificationResult == VerificationResultEnum.NotAllCertificatesAreValid)
					{
						this.verificationResult = VerificationResultEnum.NotAllCertificatesAreValid;

						return;
					}
				}
			}

			base.SetCertificateValidation();
		}
	}
	public class SigVerificationException : GeneralVerificationException
	{
		public SigVerificationException(string message) : base(message)
		{
		}
		public SigVerificationException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
