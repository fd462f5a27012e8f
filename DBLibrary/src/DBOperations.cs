/*
 * Saves signing and verification sessions to a database through typed table adapters, and rebuilds
 * them as SecurePackLibrary objects. Each file body is stored encrypted in a directory under a
 * fresh GUID name, and its hash is recorded so identical content can be reused. The insert methods
 * write parent rows before child rows, and the RowUpdated handlers copy each new identity into
 * column 0 of the inserted row, so children created afterwards reference the real key. The select
 * methods read one flat query result per user and regroup consecutive rows into nested objects by
 * watching for ID changes. The adapters and FileStoreDirectoryName are static and shared by every
 * call, and the directory must be set before any method saves or resolves a file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using SecurePack;
using DBLibrary.SecurePackDataSetTableAdapters;
using SecurePackLibrary;
using SecurePackLibrary.Signing;
using SecurePackLibrary.Verification;
using SBX509;
using SBTSPClient;
using Crypto2 = AutorizovanaKonverze.Global.Utils.Crypto2;

namespace DBLibrary
{
	public static class DBOperations
	{
		/// <summary>
		/// Path.Combine throws ArgumentNullException while this is still null, so every file save
		/// and every path built by the select methods needs the property set first.
		/// </summary>
		private static string fileStoreDirectoryName;
		public static string FileStoreDirectoryName
		{
			get
			{
				return fileStoreDirectoryName;
			}
			set
			{
				fileStoreDirectoryName = value;
				// Setting the property creates the directory when it is missing, so the
				// FileMode.CreateNew writes in SaveFileToDBAndToStore find an existing folder; an
				// existing directory is left untouched.
				if (!Directory.Exists(value))
				{
					Directory.CreateDirectory(value);
				}
			}
		}
		/// <summary>
		/// One adapter per table, created once in the static constructor and reused by every call
		/// of every method.
		/// </summary>
		private static MultipleSigningTableAdapter mulSigTA;
		private static MultipleSigning_FileToSignTableAdapter mulSigFileToSignTA;
		private static FileToSignTableAdapter fileToSignTA;
		private static CreatedSignatureTableAdapter createdSigTA;
		private static SavedFileTableAdapter savedFileTA;
		private static EncapsulatedMultipleSigningTableAdapter encMulSigTA;
		private static MultipleVerificationTableAdapter mulVerTA;
		private static VerifiedFileTableAdapter verFileTA;
		private static VerifiedSignatureTableAdapter verSigTA;
		private static VerifiedCertTableAdapter verCertTA;
		private static EncapsulatedMultipleVerificationTableAdapter encMulVerTA;
		/// <summary>
		/// Creates the adapters and hooks identity handlers on the eight adapters whose inserted
		/// rows are later referenced or returned. The join-table adapter and the two adapters used
		/// only for GetDataByUserGuid get no handler.
		/// </summary>
		static DBOperations()
		{
			mulSigTA = new MultipleSigningTableAdapter();
			mulSigFileToSignTA = new MultipleSigning_FileToSignTableAdapter();
			fileToSignTA = new FileToSignTableAdapter();
			createdSigTA = new CreatedSignatureTableAdapter();
			savedFileTA = new SavedFileTableAdapter();
			encMulSigTA = new EncapsulatedMultipleSigningTableAdapter();
			mulVerTA = new MultipleVerificationTableAdapter();
			verFileTA = new VerifiedFileTableAdapter();
			verSigTA = new VerifiedSignatureTableAdapter();
			verCertTA = new VerifiedCertTableAdapter();
			encMulVerTA = new EncapsulatedMultipleVerificationTableAdapter();
			mulSigTA.Adapter.RowUpdated += mulSigTA_RowUpdated;
			fileToSignTA.Adapter.RowUpdated += fileToSignTA_RowUpdated;
			createdSigTA.Adapter.RowUpdated += createdSigTA_RowUpdated;
			savedFileTA.Adapter.RowUpdated += savedFileTA_RowUpdated;
			mulVerTA.Adapter.RowUpdated += mulVerTA_RowUpdated;
			verFileTA.Adapter.RowUpdated += verFileTA_RowUpdated;
			verSigTA.Adapter.RowUpdated += verSigTA_RowUpdated;
			verCertTA.Adapter.RowUpdated += verCertTA_RowUpdated;
		}

		/// <summary>
		/// Regroups the flat rows from GetDataByUserGuid into MultipleSigning objects, each holding
		/// its FileToSignAndTimestamp list; the certificates and configs passed in are handed
		/// unchanged to every object built. Grouping relies on the rows of one signing and of one
		/// file being consecutive. A change of FileToSignID closes a file and a change of
		/// MultipleSigningID closes a signing. A group whose IDs reappear after other rows becomes
		/// a second object.
		/// </summary>
		public static MultipleSigning[] SelectMultipleSigning(string userGuid, TElX509Certificate cert, X509Certificate2 cert2, TimeConfig timeConfig, XmlSignatureConfig XMLSignatureConfig, ZfoSignatureConfig ZFOSignatureConfig, CommonSignatureConfig commonSignatureConfig, FileSignatureConfig signatureSettings, PDFSignatureConfig PDFSignatureSettings, TimestampConfig? timestampSettings, PDFConversionType PDFConversionType, string outDirectoryName)
		{
			List<MultipleSigning> multipleSigningList = new List<MultipleSigning>();
			string signer;
			DateTime time;
			TimeType timeType;
			string description = null;
			bool convToPDF = false;
			string createSignFN = null, createTmsFN = null;
			FileToSignAndTimestamp.SigningResultEnum signingResult = new FileToSignAndTimestamp.SigningResultEnum();
			FileToSignAndTimestamp.TimestampingResultEnum tmsResult = new FileToSignAndTimestamp.TimestampingResultEnum();
			string newOrigFileN = null, newSignedFileN = null, origFP = null, signedFP = null, signFP = null, tmsFP = null, convResult = null;
			List<FileToSignAndTimestamp> fileToSignList = new List<FileToSignAndTimestamp>();
			SecurePackDataSet.EncapsulatedMultipleSigningDataTable tbl = encMulSigTA.GetDataByUserGuid(userGuid);
			// With no rows, an empty array is returned before tbl[0] is read below.
			if (tbl.Count == 0) return multipleSigningList.ToArray();
			// The current group is seeded from the first row so that the boundary tests at i == 0
			// do not fire and emit an empty file or signing.
			int currentMulID = tbl[0].MultipleSigningID;
			int currentFTSID = tbl[0].FileToSignID;
			signer = tbl[0].Signer; time = tbl[0].Time; timeType = (TimeType)tbl[0].TimeType; description = tbl[0].Description;
			convToPDF = tbl[0].ConvertToPDF;
			origFP = Path.Combine(fileStoreDirectoryName, tbl[0].OriginalFileGuid);
			signedFP = Path.Combine(fileStoreDirectoryName, tbl[0].SignedFileGuid);
			newOrigFileN = tbl[0].OriginalFileName; newSignedFileN = tbl[0].SignedFileName;
			convResult = tbl[0].ConvertionResult;
			// The loop runs one step past the last row: at i == tbl.Count no row is read, and both
			// boundary blocks fire to flush the last file and the last signing. Example: rows
			// (M1,F1,signature), (M1,F1,timestamp), (M1,F2,signature), (M2,F3,signature) close F1
			// with both parts at i = 2. At i = 3 they close F2 and then M1 with [F1, F2]. At i = 4
			// they close F3 and M2.
			for (int i = 0; i < tbl.Count + 1; i++)
			{
				// The file boundary is tested before the current row is read, so the finished file
				// is built only from rows that belong to it.
				if (tbl.Count == i || currentFTSID != tbl[i].FileToSignID)
				{
					fileToSignList.Add(new FileToSignAndTimestamp(newOrigFileN, newSignedFileN, outDirectoryName,
						origFP, signedFP, createSignFN, signFP, createTmsFN, tmsFP,
						convToPDF, convResult,
						signingResult, tmsResult,
						cert, cert2,
						commonSignatureConfig, XMLSignatureConfig, ZFOSignatureConfig, signatureSettings, PDFSignatureSettings, timestampSettings, PDFConversionType));
					// Starting a new file clears the signature and timestamp fields and results,
					// so a file stored without a timestamp row does not inherit the previous
					// file's timestamp path, name or result.
					if (tbl.Count > i)
					{
						tmsFP = null;
						signFP = null;
						createTmsFN = null;
						createSignFN = null;
						signingResult = new FileToSignAndTimestamp.SigningResultEnum();
						tmsResult = new FileToSignAndTimestamp.TimestampingResultEnum();
						origFP = Path.Combine(fileStoreDirectoryName, tbl[i].OriginalFileGuid);
						signedFP = Path.Combine(fileStoreDirectoryName, tbl[i].SignedFileGuid);
						newOrigFileN = tbl[i].OriginalFileName; newSignedFileN = tbl[i].SignedFileName;
						convResult = tbl[i].ConvertionResult;
						currentFTSID = tbl[i].FileToSignID;
					}
				}
				if (tbl.Count > i)
				{
					// Each row is either the created signature or the timestamp of the current
					// file, told apart by IsSignatureNotTimestamp; a missing saved-file guid gives
					// a null path.
					if (tbl[i].IsSignatureNotTimestamp)
					{
						signFP = tbl[i].IsSavedSignatureFileGuidNull() ? null : Path.Combine(fileStoreDirectoryName, tbl[i].SavedSignatureFileGuid);
						createSignFN = tbl[i].IsCreatedSignatureFileNameNull() ? null : tbl[i].CreatedSignatureFileName;
						signingResult = (FileToSignAndTimestamp.SigningResultEnum)tbl[i].SigningResult;
					}
					else
					{
						tmsFP = tbl[i].IsSavedSignatureFileGuidNull() ? null : Path.Combine(fileStoreDirectoryName, tbl[i].SavedSignatureFileGuid);
						createTmsFN = tbl[i].IsCreatedSignatureFileNameNull() ? null : tbl[i].CreatedSignatureFileName;
						tmsResult = (FileToSignAndTimestamp.TimestampingResultEnum)tbl[i].SigningResult;
					}
				}
				// The signing boundary comes after the file boundary and the row read. When both
				// IDs change on one row, the previous file has therefore already joined
				// fileToSignList before that list closes the previous signing.
				if (tbl.Count == i || currentMulID != tbl[i].MultipleSigningID)
				{
					multipleSigningList.Add(new MultipleSigning(signer, userGuid, time, description, convToPDF, timeType,
						fileToSignList.ToArray(), cert, cert2, timeConfig,
						XMLSignatureConfig, ZFOSignatureConfig, commonSignatureConfig, signatureSettings, PDFSignatureSettings, timestampSettings, PDFConversionType)
						);
					// Signer, time and conversion flag of the new signing are loaded here, so the
					// next file built, which is closed later, is also given this signing's
					// convToPDF.
					if (tbl.Count > i)
					{
						fileToSignList = new List<FileToSignAndTimestamp>();
						signer = tbl[i].Signer; time = tbl[i].Time; timeType = (TimeType)tbl[i].TimeType; description = tbl[i].Description;
						convToPDF = tbl[i].ConvertToPDF;
						currentMulID = tbl[i].MultipleSigningID;
					}
				}
			}

			return multipleSigningList.ToArray();
		}

		/// <summary>
		/// Rebuilds MultipleVerification objects from flat rows. Each row carries a verification, a
		/// verified file, an optional verified signature and an optional verified certificate; a
		/// signature row with an InnerSignatureID is a timestamp on a signature. Four blocks run
		/// per row, from the innermost level out: certificate, signature, file and verification.
		/// Each block first turns the state left by earlier rows into an object and then loads the
		/// current row. The extra step at i == tbl.Count flushes whatever is still open.
		/// </summary>
		public static MultipleVerification[] SelectMultipleVerifications(string userGuid, TimeConfig timeConfig)
		{
			SecurePackDataSet.EncapsulatedMultipleVerificationDataTable tbl = encMulVerTA.GetDataByUserGuid(userGuid);
			// An empty result returns early, because tbl[0] is read below.
			if (tbl.Count == 0) return new MultipleVerification[0];
			List<MultipleVerification> mulVerList = new List<MultipleVerification>();
			List<FileVerification> fileVerList = new List<FileVerification>();
			List<SavedFile> unpairedFileList = new List<SavedFile>();
			List<GeneralVerification> genVerList = new List<GeneralVerification>();
			List<TmsVerification> tmsVerList = new List<TmsVerification>();
			List<CertValidation> certList = new List<CertValidation>();
			List<CertValidation> chainCertList = new List<CertValidation>();
			CertValidation signCert = null;
			CertValidation tmsSignCert = null;
			// Starting the IDs at -1 makes the first row open a file and a verification, while the
			// i > 0 tests keep those blocks from flushing empty state at i == 0.
			int currentMulID = -1, currentFileID = -1, currentGenVerID = -1, currentTmsVerID = -1;
			string description = null;
			DateTime time = DateTime.MinValue; TimeType timeType = TimeType.LocalMachine;
			bool isUnPairFile = false; string unpairFileN = null, unpairFileGuid = null;
			bool isSigNotTms = false, sigStatReceived = false;
			bool sigCertIsSigner = false, isSignerCert = false;
			string sigCertThumbrint = null;
			bool sigCertIsNotRevoked = false, sigCertIsTrusted = false, sigCertIsQualified = false, sigCertIsTimeValid = false, sigCertIsIntegrity = false;
			DateTime? sigCertCRLupdated = new DateTime();
			SecurePackLibrary.Verification.CertValidation.CertResultEnum sigCertResult = new CertValidation.CertResultEnum();
			bool isSignaturIntegrity = false, isTmsIntegrity = false, isSignDetached = false;
			SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum sigVerifRes = new GeneralVerification.VerificationResultEnum();
			SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum tmsVerifRes = new GeneralVerification.VerificationResultEnum();
			DateTime? sigNextVerTime = null, tmsNextVerTime = null;
			string verGenFileN = null, verGenFileGuid = null;
			DateTime verGenCreateTime = DateTime.MinValue, tmsVerTime = DateTime.MinValue;
			bool isChainCert = false;
			string chainCertThumbint = null;
			bool chaincertIsNotRevoked = false, cachainCertIsTrusted = false, chainCertIsQualified = false, chainCertIsTimeValid = false, chainCertIsIntegrity = false;
			DateTime? chainCertCRLupdated = new DateTime();
			SecurePackLibrary.Verification.CertValidation.CertResultEnum chainCertResult = new CertValidation.CertResultEnum();
			// Seeded from the first row and overwritten whenever a top-level signature row is
			// loaded; the certificate block reads it to decide where a signer certificate goes.
			isSigNotTms = tbl[0].IsSignatureNotTimestamp;
			for (int i = 0; i < tbl.Count + 1; i++)
			{
				// Certificate block: the previous row's certificate becomes a CertValidation only
				// if that row had a certificate ID and its file is not unpaired, since unpaired
				// files get no verification objects.
				if (tbl.Count == i || tbl[i].IsVerifiedCertIDNull() || currentGenVerID != tbl[i].VerifiedCertID)
				{
					if (i > 0 && !isUnPairFile && !tbl[i - 1].IsVerifiedCertIDNull())
					{
						// isChainCert marks a certificate read from an inner-signature row and
						// stays true until the enclosing general verification is flushed. Within
						// one signature, its own certificate rows must therefore come before those
						// of its timestamps to be classed correctly. An inner signer certificate
						// becomes tmsSignCert, and any other inner certificate goes to
						// chainCertList.
						if (isChainCert)
						{
							CertValidation chainCert = new CertValidation(chainCertThumbint, chaincertIsNotRevoked, cachainCertIsTrusted, chainCertIsQualified, chainCertIsTimeValid, chainCertIsIntegrity, chainCertCRLupdated, isSignerCert, chainCertResult);
							if (isSignerCert)
								tmsSignCert = chainCert;
							else
								chainCertList.Add(chainCert);
						}
						else
						{
							CertValidation sigCert = new CertValidation(sigCertThumbrint, sigCertIsNotRevoked, sigCertIsTrusted, sigCertIsQualified, sigCertIsTimeValid, sigCertIsIntegrity, sigCertCRLupdated, sigCertIsSigner, sigCertResult);
							// The signer certificate of a top-level timestamp is kept apart as
							// signCert; every other top-level certificate, a signature's signer
							// included, goes to certList.
							if (sigCertIsSigner && !isSigNotTms)
								signCert = sigCert;
							else
								certList.Add(sigCert);
						}
					}
					if (i < tbl.Count)
					{
						if (!tbl[i].IsVerifiedCertIDNull())
						{
							// Rows with an InnerSignatureID load the chain variables and other
							// rows load the signature-certificate variables, so each kind keeps
							// its pending values until it is flushed.
							if (!tbl[i].IsInnerSignatureIDNull())
							{
								isSignerCert = tbl[i].IsSignerCert;
								chainCertThumbint = tbl[i].CertThumbprint;
								chaincertIsNotRevoked = tbl[i].CertIsNotRevoked;
								cachainCertIsTrusted = tbl[i].CertIsTrusted;
								chainCertIsQualified = tbl[i].CertIsQualified;
								chainCertIsTimeValid = tbl[i].CertIsTimeValid;
								chainCertIsIntegrity = tbl[i].CertIsIntegrity;
								chainCertCRLupdated = tbl[i].IsCertReliableCRLUpdateTimeNull() ? null : (DateTime?)tbl[i].CertReliableCRLUpdateTime;
								chainCertResult = (SecurePackLibrary.Verification.CertValidation.CertResultEnum)tbl[i].CertResult;
								isChainCert = true;
							}
							else
							{
								sigCertIsSigner = tbl[i].IsSignerCert;
								sigCertThumbrint = tbl[i].CertThumbprint;
								sigCertIsNotRevoked = tbl[i].CertIsNotRevoked;
								sigCertIsTrusted = tbl[i].CertIsTrusted;
								sigCertIsQualified = tbl[i].CertIsQualified;
								sigCertIsTimeValid = tbl[i].CertIsTimeValid;
								sigCertIsIntegrity = tbl[i].CertIsIntegrity;
								sigCertCRLupdated = tbl[i].IsCertReliableCRLUpdateTimeNull() ? null : (DateTime?)tbl[i].CertReliableCRLUpdateTime;
								sigCertResult = (SecurePackLibrary.Verification.CertValidation.CertResultEnum)tbl[i].CertResult;
							}
						}
						else
						{
							// A row without a certificate only clears both thumbprints; its flags
							// are never flushed, because the next step's test on tbl[i - 1] sees
							// no certificate ID.
							chainCertThumbint = null;
							sigCertThumbrint = null;
						}
					}
				}
				// Signature block: it fires at the end, on a row without a signature, or when
				// VerifiedSignatureID changes.
				if (tbl.Count == i || tbl[i].IsVerifiedSignatureIDNull() || currentTmsVerID != tbl[i].VerifiedSignatureID)
				{
					if (i > 0 && !isUnPairFile)
					{
						// A pending inner timestamp (sigStatReceived) is closed first, taking the
						// chain certificates and tmsSignCert gathered since it was loaded.
						if (sigStatReceived)
						{
							tmsVerList.Add(new TmsVerification(isTmsIntegrity, null, null, tmsVerTime, false, tmsVerifRes, tmsNextVerTime, chainCertList, tmsSignCert));
							chainCertList = new List<CertValidation>();
						}
						// The top-level verification is emitted only when the current row is not
						// an inner signature, so consecutive timestamp rows of one signature all
						// collect in tmsVerList first. Example: rows (S1, signer cert C1) and (T1
						// inner of S1, signer cert C2). At i = 1, C1 goes to certList and T1 is
						// loaded. At i = 2, C2 becomes tmsSignCert, T1 a TmsVerification, and S1 a
						// SigVerification with certList [C1] and timestamps [T1].
						if (tbl.Count == i || tbl[i].IsInnerSignatureIDNull())
						{
							if (isSigNotTms)
							{
								genVerList.Add(new SigVerification(isSignaturIntegrity, verGenFileGuid != null ? Path.Combine(fileStoreDirectoryName, verGenFileGuid) : null,
									verGenFileN, verGenCreateTime, isSignDetached, sigVerifRes, sigNextVerTime, certList, tmsVerList.ToArray()));
							}
							else
							{
								// This branch, like the signature branch above, passes a null path
								// when no file guid is stored.
								genVerList.Add(new TmsVerification(isSignaturIntegrity, verGenFileGuid != null ? Path.Combine(fileStoreDirectoryName, verGenFileGuid) : null,
									verGenFileN, verGenCreateTime, isSignDetached, sigVerifRes, sigNextVerTime, certList, signCert));
							}
							// Reset after each general verification, so certificates and
							// timestamps never carry over into the next signature.
							tmsVerList = new List<TmsVerification>();
							certList = new List<CertValidation>();
							sigStatReceived = isChainCert = false;
						}
					}
					if (i < tbl.Count && !tbl[i].IsVerifiedSignatureIDNull())
					{
						// A top-level row fills the general-verification fields. An inner row
						// fills the timestamp fields and sets sigStatReceived, so the next flush
						// builds its TmsVerification.
						if (tbl[i].IsInnerSignatureIDNull())
						{
							isSigNotTms = tbl[i].IsSignatureNotTimestamp;
							isSignDetached = tbl[i].SignatureIsDetached;
							isSignaturIntegrity = tbl[i].SignatureIsIntegrity;
							sigVerifRes = (SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum)tbl[i].SignatureVerificationResult;
							sigNextVerTime = tbl[i].IsSignatureNextVerificationTimeNull() ? null : (DateTime?)tbl[i].SignatureNextVerificationTime;
							verGenFileN = tbl[i].IsSignatureFileNameNull() ? null : tbl[i].SignatureFileName;
							verGenCreateTime = tbl[i].SignatureVerifiedCreationTime;
							verGenFileGuid = tbl[i].IsSignatureFileGuidNull() ? null : tbl[i].SignatureFileGuid;
						}
						else
						{
							isTmsIntegrity = tbl[i].SignatureIsIntegrity;
							tmsVerifRes = (SecurePackLibrary.Verification.GeneralVerification.VerificationResultEnum)tbl[i].SignatureVerificationResult;
							tmsNextVerTime = tbl[i].IsSignatureNextVerificationTimeNull() ? null : (DateTime?)tbl[i].SignatureNextVerificationTime;
							tmsVerTime = tbl[i].SignatureVerifiedCreationTime;
							sigStatReceived = true;
						}
						currentTmsVerID = tbl[i].VerifiedSignatureID;
					}
				}
				// File block: at each VerifiedFileID change, the previous file becomes either a
				// SavedFile in the unpaired list or a FileVerification holding genVerList. Both
				// resolve the stored file guid in the store directory.
				if (tbl.Count == i || currentFileID != tbl[i].VerifiedFileID)
				{
					if (i > 0)
					{
						if (isUnPairFile)
						{
							unpairedFileList.Add(new SavedFile(Path.Combine(fileStoreDirectoryName, unpairFileGuid), unpairFileN));
						}
						else
						{
							fileVerList.Add(new FileVerification(Path.Combine(fileStoreDirectoryName, unpairFileGuid), unpairFileN, genVerList
								));
							genVerList = new List<GeneralVerification>();
						}
					}
					if (i < tbl.Count)
					{
						unpairFileN = tbl[i].VerifiedFileName;
						unpairFileGuid = tbl[i].VerifiedFileGuid;
						isUnPairFile = tbl[i].VerifiedFileIsUnpaired;
						currentFileID = tbl[i].VerifiedFileID;
					}
				}
				// Verification block: closes the previous MultipleVerification with its two file
				// lists, then reads the description and time of the next one.
				if (tbl.Count == i || currentMulID != tbl[i].MultipleVerificationID)
				{
					if (i > 0)
					{
						mulVerList.Add(new SecurePackLibrary.Verification.MultipleVerification(userGuid, description, time, timeType, timeConfig
																							   , fileVerList, unpairedFileList
																							   )
						);
						fileVerList = new List<FileVerification>();
						unpairedFileList = new List<SavedFile>();
					}
					if (i < tbl.Count)
					{
						description = tbl[i].Description;
						time = tbl[i].Time; timeType = (TimeType)tbl[i].TimeType;
						currentMulID = tbl[i].MultipleVerificationID;
					}
				}

			}
			return mulVerList.ToArray();
		}

		/// <summary>
		/// Appends every certificate held in the TSP info and then its signer certificate; the
		/// signer is appended even when it is also among Certificates, so the list can hold it
		/// twice.
		/// </summary>
		private static void AddCertificatesFromTSPInfo(TElClientTSPInfo TSPInfo, List<TElX509Certificate> certs)
		{
			for (int j = 0; j < TSPInfo.Certificates.Count; j++)
				certs.Add(TSPInfo.Certificates.get_Certificates(j));
			certs.Add(TSPInfo.GetSignerCertificate());
		}

		/// <summary>
		/// Builds all of the user's verifications and returns the last in query order; Last throws
		/// InvalidOperationException when the user has none.
		/// </summary>
		public static MultipleVerification GetLastMultipleVerification(string userGuid, TimeConfig timeConfig)
		{
			return SelectMultipleVerifications(userGuid, timeConfig).Last();
		}

		/// <summary>
		/// Writes one signing: the MultipleSigning row, then for each item its original and signed
		/// files, the FileToSign row, the join row, the created signature and, if present, the
		/// timestamp. Each parent is updated before a child row referencing it is created, so the
		/// RowUpdated handlers have already put the real identity into the parent.
		/// </summary>
		public static void InsertMultipleSigning(MultipleSigning mulSig)
		{
			SecurePackDataSet.MultipleSigningDataTable multipleSigningDT = new SecurePackDataSet.MultipleSigningDataTable();
			SecurePackDataSet.MultipleSigning_FileToSignDataTable multipleSigningFileToSignDT = new SecurePackDataSet.MultipleSigning_FileToSignDataTable();
			SecurePackDataSet.FileToSignDataTable fileToSignDT = new SecurePackDataSet.FileToSignDataTable();
			SecurePackDataSet.CreatedSignatureDataTable createdSignatureDT = new SecurePackDataSet.CreatedSignatureDataTable();
			SecurePackDataSet.MultipleSigningRow multipleSigningRow = multipleSigningDT.AddMultipleSigningRow(mulSig.SigningTime, mulSig.Description, mulSig.ConvertToPDF, (int)mulSig.TimeType, mulSig.UserGuid, mulSig.SignerCN);
			// Must run before the loop, because the join rows and CreatedSignature rows point at
			// this row and need its identity.
			mulSigTA.Update(multipleSigningRow);
			// FillByHash then empties its target table before filling. SaveFileToDBAndToStore
			// passes a fresh table on each call, so a hash match is always at index 0.
			savedFileTA.ClearBeforeFill = true;
			foreach (var item in mulSig.FilesToSignAndTimestamp)
			{
				// Each Update sends its row at once. When a FileToSignAndTimestampException stops
				// one item, the rows already written for it stay in the database and the loop
				// continues with the next item.
				try
				{
					SecurePackDataSet.FileToSignRow fileToSignRow = null;
					using (Stream signedFileStream = item.GetSignedFileStream())
					{
						using (Stream originalFileStream = item.GetOriginalFileStream())
						{
							// Original and signed content are matched by hash, so identical bytes
							// across items share one SavedFile row and one stored file.
							SecurePackDataSet.SavedFileRow originalFileRow = SaveFileToDBAndToStore(originalFileStream, true);
							SecurePackDataSet.SavedFileRow signedFileRow = SaveFileToDBAndToStore(signedFileStream, true);
							fileToSignRow = fileToSignDT.AddFileToSignRow(originalFileRow, signedFileRow, false, item.OriginalFileName,
								item.SignedFileName, item.ConversionResultMsg);
							fileToSignTA.Update(fileToSignRow);
							SecurePackDataSet.MultipleSigning_FileToSignRow multipleSigningFileToSignRow = multipleSigningFileToSignDT.AddMultipleSigning_FileToSignRow(multipleSigningRow, fileToSignRow);
							mulSigFileToSignTA.Update(multipleSigningFileToSignRow);
						}
					}
					using (Stream sigStream = item.GetSignatureStream())
					{
						SecurePackDataSet.SavedFileRow signFileRow = SaveFileToDBAndToStore(sigStream, true);
						SecurePackDataSet.CreatedSignatureRow sigRow = createdSignatureDT.AddCreatedSignatureRow(signFileRow, fileToSignRow, true,
							(int)item.SigningResult, multipleSigningRow, item.SignatureFileName);
						// A missing signature stream makes SaveFileToDBAndToStore return null, so
						// SavedFileID is explicitly set to null; a null file name is handled the
						// same way.
						if (signFileRow == null) sigRow.SetSavedFileIDNull();
						if (item.SignatureFileName == null) sigRow.SetFileNameNull();
						createdSigTA.Update(sigRow);
					}
					using (Stream tmsStream = item.GetTimestampStream())
					{
						// A timestamp row is written when there is a timestamp stream or a
						// non-zero result. A non-zero result without a stream is still recorded,
						// with a null SavedFileID; no stream and a zero result write nothing.
						// Timestamps are saved with checkHash false, so each one gets its own
						// stored copy.
						if (tmsStream != null || item.TimestampingResult != 0)
						{
							SecurePackDataSet.SavedFileRow tmsFileRow = SaveFileToDBAndToStore(tmsStream, false);
							SecurePackDataSet.CreatedSignatureRow tmsRow = createdSignatureDT.AddCreatedSignatureRow(tmsFileRow, fileToSignRow, false,
								(int)item.TimestampingResult, multipleSigningRow, item.TimestampFileName);
							if (tmsFileRow == null) tmsRow.SetSavedFileIDNull();
							if (item.TimestampFileName == null) tmsRow.SetFileNameNull();
							createdSigTA.Update(tmsRow);
						}
					}
				}
				catch (FileToSignAndTimestampException)
				{
				}
			}
		}

		/// <summary>
		/// Writes one verification: the MultipleVerification row, each unpaired file as a
		/// VerifiedFile flagged unpaired, then each verified file with its general verifications,
		/// their timestamps and certificate results. Timestamps on a signature are written with
		/// that signature's row as an extra parent reference.
		/// </summary>
		public static void InsertMultipleVerification(SecurePackLibrary.Verification.MultipleVerification mulVer)
		{
			SecurePackDataSet.MultipleVerificationDataTable multipleVerificationDT = new SecurePackDataSet.MultipleVerificationDataTable();
			SecurePackDataSet.VerifiedFileDataTable verifiedFileDT = new SecurePackDataSet.VerifiedFileDataTable();
			SecurePackDataSet.VerifiedSignatureDataTable verSigDT = new SecurePackDataSet.VerifiedSignatureDataTable();
			SecurePackDataSet.VerifiedCertDataTable verCertDT = new SecurePackDataSet.VerifiedCertDataTable();
			SecurePackDataSet.MultipleVerificationRow multipleVerificationRow = multipleVerificationDT.AddMultipleVerificationRow(
			  null
			, mulVer.VerificationTime, mulVer.Description, (int)mulVer.TimeType
			, mulVer.UserGuid);
			// Inserted first so its identity is in place before any VerifiedFile row references
			// it.
			mulVerTA.Update(multipleVerificationRow);
			savedFileTA.ClearBeforeFill = true;
			foreach (SavedFile item in mulVer.UnpairedFiles)
			{
				SecurePackDataSet.VerifiedFileRow verifiedFileRow = null;
				SecurePackDataSet.SavedFileRow savedFileRow = null;
				using (Stream fs = item.GetFileStream())
				{
					savedFileRow = SaveFileToDBAndToStore(fs, true);
				}

				verifiedFileRow = verifiedFileDT.AddVerifiedFileRow(multipleVerificationRow, savedFileRow,
					item.FileName, true, 0);
				verFileTA.Update(verifiedFileRow);
			}
			foreach (FileVerification fileVer in mulVer.FilesVerifications)
			{
				SecurePackDataSet.VerifiedFileRow verifiedFileRow = null;
				SecurePackDataSet.SavedFileRow savedFileRow = null;
				using (Stream fs = fileVer.GetFileStream())
				{
					savedFileRow = SaveFileToDBAndToStore(fs, true);
				}
				verifiedFileRow = verifiedFileDT.AddVerifiedFileRow(multipleVerificationRow, savedFileRow,
					fileVer.FileName, false, 0);
				verFileTA.Update(verifiedFileRow);

				foreach (var item in fileVer.GeneralVerifications)
				{
					SigVerification sigVer = item as SigVerification;
					TmsVerification tmsVer = item as TmsVerification;

					SecurePackDataSet.SavedFileRow savedFileRow2 = null;
					using (Stream fs = item.GetFileStream())
					{
						// A general verification whose GetFileStream returns null is stored with
						// no SavedFile reference.
						if (fs != null)
							savedFileRow2 = SaveFileToDBAndToStore(fs, true);
					}
					// The typed Add method takes a plain DateTime, so a missing
					// NextVerificationTime is passed as DateTime.MinValue and replaced by null
					// before Update. The certificate rows below use the same placeholder pattern
					// for their CRL fields.
					SecurePackDataSet.VerifiedSignatureRow verSigRow = verSigDT.AddVerifiedSignatureRow(savedFileRow2, verifiedFileRow, sigVer != null, item.IsIntegrity, (int)item.VerificationResult, item.NextVerificationTime.HasValue ? item.NextVerificationTime.Value : DateTime.MinValue, item.FileName, null, item.VerifiedCreationTime, item.Detached);
					if (!item.NextVerificationTime.HasValue)
						verSigRow.SetNextVerificationTimeNull();
					verSigTA.Update(verSigRow);
					// For a top-level timestamp, one certificate row records its signer
					// certificate with IsSignerCert true; its CRL columns are set to null because
					// no CRL data is written for it.
					if (tmsVer != null)
					{
						SecurePackDataSet.VerifiedCertRow verCertRow = verCertDT.AddVerifiedCertRow(verSigRow, (SecurePackDataSet.SavedFileRow)null, DateTime.MinValue, true, tmsVer.SignerCertValidation.IsIntegrity, tmsVer.SignerCertValidation.IsTimeValid, tmsVer.SignerCertValidation.IsTrusted, tmsVer.SignerCertValidation.IsQualified, Cert.GetCertThumbprint(tmsVer.SignerCertValidation.Cert), -1, null, true, (int)tmsVer.SignerCertValidation.CertResult);
						verCertRow.SetSavedFileIDNull();
						verCertRow.SetReliableCRLUpdateTimeNull();
						verCertRow.SetCRLSignerCertThumbprintNull();
						verCertRow.SetCRLValidationResultNull();
						verCertTA.Update(verCertRow);
					}
					// Each timestamp on a signature gets its own VerifiedSignature row linked to
					// verSigRow. It is followed by its chain certificates with IsSignerCert false
					// and finally its signer certificate with true. On reading, that flag decides
					// between chainCertList and tmsSignCert.
					if (sigVer != null && sigVer.TimestampsVerifications != null)
					{
						foreach (TmsVerification item2 in sigVer.TimestampsVerifications)
						{
							SecurePackDataSet.VerifiedSignatureRow verSigRow2 = verSigDT.AddVerifiedSignatureRow(null, verifiedFileRow, false, item2.IsIntegrity, (int)item2.VerificationResult, item2.NextVerificationTime.HasValue ? ( DateTime)item2.NextVerificationTime : DateTime.MinValue, null, verSigRow, item2.VerifiedCreationTime, item2.Detached);
														if (!item2.NextVerificationTime.HasValue)
								verSigRow2.SetNextVerificationTimeNull();
							verSigTA.Update(verSigRow2);
							foreach (var item3 in item2.SigningCertValidations)
							{
								SecurePackDataSet.VerifiedCertRow verCertRow2 = verCertDT.AddVerifiedCertRow(verSigRow2, (SecurePackDataSet.SavedFileRow)null, DateTime.MinValue,
														   true, item3.IsIntegrity, item3.IsTimeValid, item3.IsTrusted, item3.IsQualified,
														   Cert.GetCertThumbprint(item3.Cert),
														   -1, null, false, (int)item3.CertResult);
								verCertRow2.SetSavedFileIDNull();
								verCertRow2.SetReliableCRLUpdateTimeNull();
								verCertRow2.SetCRLSignerCertThumbprintNull();
								verCertRow2.SetCRLValidationResultNull();
								verCertTA.Update(verCertRow2);
							}
							SecurePackDataSet.VerifiedCertRow verCertRow3 = verCertDT.AddVerifiedCertRow(verSigRow2, (SecurePackDataSet.SavedFileRow)null, DateTime.MinValue, true, item2.SignerCertValidation.IsIntegrity, item2.SignerCertValidation.IsTimeValid, item2.SignerCertValidation.IsTrusted, item2.SignerCertValidation.IsQualified, Cert.GetCertThumbprint(item2.SignerCertValidation.Cert), -1, null, true, (int)item2.SignerCertValidation.CertResult);
							verCertRow3.SetSavedFileIDNull();
							verCertRow3.SetReliableCRLUpdateTimeNull();
							verCertRow3.SetCRLValidationResultNull();
							verCertRow3.SetCRLSignerCertThumbprintNull();
							verCertTA.Update(verCertRow3);
						}
					}
					// Certificates of the general verification keep their CRL outcome. With no
					// CRLinfo, the certificate is recorded as not revoked. A missing reliable
					// update time stays at the MinValue placeholder and is then stored as null.
					foreach (var item4 in item.SigningCertValidations)
					{
						DateTime reliabeCRLupdate = DateTime.MinValue;
						if (item4.CRLinfo != null && item4.CRLinfo.Value.reliableCRLUpdateTime != null)
							reliabeCRLupdate = (DateTime)item4.CRLinfo.Value.reliableCRLUpdateTime;
						SecurePackDataSet.VerifiedCertRow verCertRow4 = verCertDT.AddVerifiedCertRow(verSigRow, (SecurePackDataSet.SavedFileRow)null, reliabeCRLupdate,
										   item4.CRLinfo != null ? item4.CRLinfo.Value.isNotRevoked : true,
										   item4.IsIntegrity, item4.IsTimeValid, item4.IsTrusted, item4.IsQualified,
										   Cert.GetCertThumbprint(item4.Cert),
										   -1, null, item4.IsSignerCert, (int)item4.CertResult);
						verCertRow4.SetSavedFileIDNull();
						verCertRow4.SetCRLSignerCertThumbprintNull();
						verCertRow4.SetCRLValidationResultNull();
						if (reliabeCRLupdate == DateTime.MinValue)
							verCertRow4.SetReliableCRLUpdateTimeNull();
						verCertTA.Update(verCertRow4);
					}

				}

			}
		}

		/// <summary>
		/// Returns null for a null stream; otherwise it returns a SavedFile row carrying its
		/// identity. The stream is hashed and rewound, so it must be seekable. With checkHash, an
		/// existing row with the same hash is returned without writing anything. Otherwise the
		/// content is encrypted into a new file named by a fresh GUID, and the GUID and hash are
		/// inserted.
		/// </summary>
		private static SecurePackDataSet.SavedFileRow SaveFileToDBAndToStore(Stream fileStream, bool checkHash)
		{
			if (fileStream == null) return null;
			SecurePackDataSet.SavedFileDataTable savedFileDT = new SecurePackDataSet.SavedFileDataTable();
			string hash = Crypto.GetSHA1Hash(fileStream);
			fileStream.Position = 0;
			if (checkHash)
			{
				int countBeforeHashFilling = savedFileDT.Count;
				savedFileTA.FillByHash(savedFileDT, hash);
				if (savedFileDT.Count > countBeforeHashFilling)
					return savedFileDT[countBeforeHashFilling];
			}
			Guid fileGuid = Guid.NewGuid();
			// CreateNew throws IOException if a file with that name already exists, so a stored
			// file is never overwritten.
			using (var fs = new FileStream(Path.Combine(fileStoreDirectoryName, fileGuid.ToString()), FileMode.CreateNew, FileAccess.Write))
			{
				Crypto2.EncryptAndWriteToStreamOneOff(fileStream, fs);
			}
			SecurePackDataSet.SavedFileRow newSavedFileRow = savedFileDT.AddSavedFileRow(fileGuid.ToString(), hash);
			// The RowUpdated handler fills column 0 with the new identity, which callers need
			// before they reference this row.
			savedFileTA.Update(newSavedFileRow);
			return newSavedFileRow;
		}
		/// <summary>
		/// Loads the CA certificates saved for a login and qualified flag. Each stored value is
		/// Base64 text of encrypted certificate bytes, which is decoded, decrypted with one Crypto2
		/// instance shared by the loop and loaded into a TElX509Certificate. The array has one
		/// entry per row and is empty when none match.
		/// </summary>
		public static TElX509Certificate[] SelectCACerts(string userLogin, bool qualified)
		{
			var CACertTA = new DBLibrary.SecurePackDataSetTableAdapters.CustomCACertTableAdapter();
			var CACertDT = CACertTA.GetDataByUserLogin(userLogin,qualified);
			TElX509Certificate[] result = new TElX509Certificate[CACertDT.Count];
			using (var crypto = new Crypto2())
			{
				int i = 0;
				foreach (var certRow in CACertDT)
				{
					using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(certRow.Cert)))
					{
						TElX509Certificate caCert = new TElX509Certificate();
						caCert.LoadFromBuffer(crypto.DecryptAndWriteToBuffer(ms));
						result[i++] = caCert;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// add CACert
		/// </summary>
		/// <param name="cert"></param>
		/// <returns>true if cert is added</returns>
		public static bool AddCACert(string userLogin, bool qualified, TElX509Certificate cert)
		{
			var CACertTA = new DBLibrary.SecurePackDataSetTableAdapters.CustomCACertTableAdapter();
			string thumbprint = Cert.GetCertThumbprint(cert);
			int? thumbprintNum = CACertTA.GetThumbprintNum(userLogin, thumbprint, qualified);
			if (thumbprintNum != null && thumbprintNum > 0) return false;

			using (var ms = new MemoryStream())
			{
				cert.SaveToStream(ms);
				ms.Position = 0;
				CACertTA.Insert(userLogin, thumbprint, Convert.ToBase64String(Crypto2.EncryptAndWriteToBufferOneOff(ms)), qualified);
			}
			return true;
		}

		/// <summary>
		/// Computes the thumbprint with the same Cert.GetCertThumbprint call that AddCACert uses
		/// when storing, so the values match.
		/// </summary>
		public static bool RemoveCACert(string userLogin, TElX509Certificate cert, bool qualified)
		{
			return RemoveCACert(userLogin, Cert.GetCertThumbprint(cert), qualified);
		}


		/// <summary>
		/// removes CACert
		/// </summary>
		/// <param name="certThumbprint"></param>
		/// <returns>true if specified cert was found</returns>
		public static bool RemoveCACert(string userLogin, string certThumbprint, bool qualified)
		{
			var CACertTA = new DBLibrary.SecurePackDataSetTableAdapters.CustomCACertTableAdapter();
			int resultCount = CACertTA.DeleteCert(userLogin, certThumbprint, qualified);
			return resultCount > 0;
		}

		#region EventHandlers
		/// <summary>
		/// After a successful insert, writes the adapter's Identity() value into column 0 of the
		/// row, so rows created afterwards with this row as parent carry the database key; updates
		/// and statements with another status are left alone. The handlers below do the same for
		/// their own adapters.
		/// </summary>
		private static void mulSigTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = mulSigTA.Identity();
		}
		private static void fileToSignTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = fileToSignTA.Identity();
		}
		private static void createdSigTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = createdSigTA.Identity();
		}
		private static void savedFileTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = savedFileTA.Identity();
		}
		private static void mulVerTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = mulVerTA.Identity();
		}
		private static void verFileTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = verFileTA.Identity();
		}
		private static void verSigTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = verSigTA.Identity();
		}
		private static void verCertTA_RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert && e.Status == UpdateStatus.Continue)
				e.Row[0] = verCertTA.Identity();
		}
		#endregion EventHandlers
	}
}
