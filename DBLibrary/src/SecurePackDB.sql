-- Schema of the signing and verification history SecurePackDB.mdb. The file keeps its Access name
-- but is a SQLite database; the build makes it from this script (DBLibrary.csproj) and puts it
-- beside SecurePack.exe, which copies it to the global database folder on first run.
-- Text that Access compared case-insensitively is COLLATE NOCASE.
CREATE TABLE SavedFile (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  FileGuid TEXT NOT NULL,
  Hash TEXT NOT NULL COLLATE NOCASE
);
CREATE INDEX IX_SavedFile_Hash ON SavedFile (Hash);
CREATE TABLE MultipleSigning (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  Time DATETIME NOT NULL,
  Description TEXT,
  ConvertToPDF BIT NOT NULL,
  TimeType INT NOT NULL,
  UserGuid TEXT NOT NULL COLLATE NOCASE,
  Signer TEXT
);
CREATE TABLE FileToSign (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  OriginalFileID INT REFERENCES SavedFile (ID),
  SignedFileID INT REFERENCES SavedFile (ID),
  IsDeleted BIT NOT NULL DEFAULT 0,
  OriginalFileName TEXT,
  SignedFileName TEXT,
  ConvertionResult TEXT
);
CREATE TABLE MultipleSigning_FileToSign (
  MultipleSigningID INT NOT NULL REFERENCES MultipleSigning (ID),
  FileToSignID INT NOT NULL REFERENCES FileToSign (ID),
  PRIMARY KEY (MultipleSigningID, FileToSignID)
);
CREATE TABLE CreatedSignature (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  SavedFileID INT REFERENCES SavedFile (ID),
  FileToSignID INT NOT NULL REFERENCES FileToSign (ID),
  IsSignatureNotTimestamp BIT NOT NULL,
  SigningResult INT NOT NULL,
  MultipleSigningID INT NOT NULL REFERENCES MultipleSigning (ID),
  FileName TEXT
);
CREATE TABLE MultipleVerification (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentID INT REFERENCES MultipleVerification (ID),
  Time DATETIME NOT NULL,
  Description TEXT,
  TimeType INT NOT NULL,
  UserGuid TEXT NOT NULL COLLATE NOCASE
);
CREATE TABLE VerifiedFile (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  MultipleVerificationID INT NOT NULL REFERENCES MultipleVerification (ID),
  SavedFileID INT REFERENCES SavedFile (ID),
  FileName TEXT,
  IsUnpaired BIT NOT NULL,
  Position INT NOT NULL DEFAULT 0
);
CREATE TABLE VerifiedSignature (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  SavedFileID INT REFERENCES SavedFile (ID),
  VerifiedFileID INT NOT NULL REFERENCES VerifiedFile (ID),
  IsSignatureNotTimestamp BIT NOT NULL,
  IsIntegrity BIT NOT NULL,
  VerificationResult INT NOT NULL,
  NextVerificationTime DATETIME,
  FileName TEXT,
  InnerSignatureID INT REFERENCES VerifiedSignature (ID),
  VerifiedCreationTime DATETIME NOT NULL,
  Detached BIT NOT NULL
);
CREATE TABLE VerifiedCert (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  VerifiedSignatureID INT NOT NULL REFERENCES VerifiedSignature (ID),
  SavedFileID INT REFERENCES SavedFile (ID),
  ReliableCRLUpdateTime DATETIME,
  IsNotRevoked BIT NOT NULL,
  IsIntegrity BIT NOT NULL,
  IsTimeValid BIT NOT NULL,
  IsTrusted BIT NOT NULL,
  IsQualified BIT NOT NULL,
  Thumbprint TEXT NOT NULL COLLATE NOCASE,
  CRLValidationResult INT,
  CRLSignerCertThumbprint TEXT COLLATE NOCASE,
  IsSignerCert BIT NOT NULL,
  CertResult INT NOT NULL
);
CREATE TABLE CustomCACert (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserLogin TEXT NOT NULL COLLATE NOCASE,
  Thumbprint TEXT NOT NULL COLLATE NOCASE,
  Cert TEXT NOT NULL,
  Qualified BIT NOT NULL
);
-- One row per created signature or timestamp of a signed file.
CREATE VIEW EncapsulatedMultipleSigning AS
SELECT ms.ID AS MultipleSigningID, fts.ID AS FileToSignID, ms.UserGuid AS UserGuid, ms.Signer AS Signer,
  ms.Time AS Time, ms.TimeType AS TimeType, ms.Description AS Description, ms.ConvertToPDF AS ConvertToPDF,
  osf.FileGuid AS OriginalFileGuid, ssf.FileGuid AS SignedFileGuid, fts.OriginalFileName AS OriginalFileName,
  fts.SignedFileName AS SignedFileName, fts.ConvertionResult AS ConvertionResult,
  cs.ID AS CreatedSignatureID, cs.IsSignatureNotTimestamp AS IsSignatureNotTimestamp,
  csf.FileGuid AS SavedSignatureFileGuid, cs.FileName AS CreatedSignatureFileName, cs.SigningResult AS SigningResult
FROM MultipleSigning ms
  JOIN MultipleSigning_FileToSign msfts ON msfts.MultipleSigningID = ms.ID
  JOIN FileToSign fts ON fts.ID = msfts.FileToSignID
  JOIN SavedFile osf ON osf.ID = fts.OriginalFileID
  JOIN SavedFile ssf ON ssf.ID = fts.SignedFileID
  JOIN CreatedSignature cs ON cs.FileToSignID = fts.ID
  LEFT JOIN SavedFile csf ON csf.ID = cs.SavedFileID;
-- One row per verified certificate, or per signature or file that has none.
CREATE VIEW EncapsulatedMultipleVerification AS
SELECT mv.ID AS MultipleVerificationID, mv.UserGuid AS UserGuid, mv.Description AS Description, mv.Time AS Time,
  mv.TimeType AS TimeType, vf.ID AS VerifiedFileID, vf.FileName AS VerifiedFileName, vff.FileGuid AS VerifiedFileGuid,
  vf.IsUnpaired AS VerifiedFileIsUnpaired, vs.ID AS VerifiedSignatureID, vs.InnerSignatureID AS InnerSignatureID,
  COALESCE(vs.IsSignatureNotTimestamp, 0) AS IsSignatureNotTimestamp, vs.Detached AS SignatureIsDetached,
  vs.IsIntegrity AS SignatureIsIntegrity, vs.VerificationResult AS SignatureVerificationResult,
  vs.NextVerificationTime AS SignatureNextVerificationTime, vs.FileName AS SignatureFileName,
  vs.VerifiedCreationTime AS SignatureVerifiedCreationTime, vsf.FileGuid AS SignatureFileGuid,
  vc.ID AS VerifiedCertID, vc.IsSignerCert AS IsSignerCert, vc.Thumbprint AS CertThumbprint,
  vc.IsNotRevoked AS CertIsNotRevoked, vc.IsTrusted AS CertIsTrusted, vc.IsQualified AS CertIsQualified,
  vc.IsTimeValid AS CertIsTimeValid, vc.IsIntegrity AS CertIsIntegrity,
  vc.ReliableCRLUpdateTime AS CertReliableCRLUpdateTime, vc.CertResult AS CertResult
FROM MultipleVerification mv
  JOIN VerifiedFile vf ON vf.MultipleVerificationID = mv.ID
  LEFT JOIN SavedFile vff ON vff.ID = vf.SavedFileID
  LEFT JOIN VerifiedSignature vs ON vs.VerifiedFileID = vf.ID
  LEFT JOIN SavedFile vsf ON vsf.ID = vs.SavedFileID
  LEFT JOIN VerifiedCert vc ON vc.VerifiedSignatureID = vs.ID;
