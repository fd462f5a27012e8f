// Typed DataSet of the signing and verification history (SecurePackDB.mdb), written for the
// members DBOperations uses. The tables stand alone (DBOperations creates each one itself); an
// Add...Row method takes a parent row for its key, as a designer-generated DataSet does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace DBLibrary
{
	public partial class SecurePackDataSet : DataSet
	{
		/// <summary>
		/// Table with columns by name and type; the identity column ID (when there is one) counts
		/// down from -1 until the database's number replaces it after the insert.
		/// </summary>
		public abstract class TypedTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
		{
			/// <summary>
			/// columns alternates name and type; for example ("FileGuid", typeof(string), "Hash",
			/// typeof(string)) adds two columns. An odd count makes columns[i + 1] run past the
			/// end. When there is an ID column it is always column 0, and AddRow relies on that to
			/// read a parent's key.
			/// </summary>
			protected TypedTable(string tableName, bool identity, params object[] columns)
			{
				TableName = tableName;
				if (identity)
				{
					// ID is created before every other column, so its index is 0 in each identity
					// table.
					DataColumn id = Columns.Add("ID", typeof(int));
					id.AutoIncrement = true;
					// A negative seed and step number new local rows -1, -2, -3 and so on, in the
					// order they are created.
					id.AutoIncrementSeed = -1;
					id.AutoIncrementStep = -1;
				}
				for (int i = 0; i < columns.Length; i += 2)
					Columns.Add((string)columns[i], (Type)columns[i + 1]);
			}

			/// <summary>
			/// Row count and typed indexer over Rows. The indexer's cast holds because
			/// NewRowFromBuilder creates every row as TRow.
			/// </summary>
			public int Count
			{
				get { return Rows.Count; }
			}

			public TRow this[int index]
			{
				get { return (TRow)Rows[index]; }
			}

			/// <summary>
			/// Adds a row from the values of the columns after ID; a parent row gives its key and
			/// null leaves the column DBNull.
			/// </summary>
			protected TRow AddRow(params object[] values)
			{
				// values cover only the trailing columns. In an identity table Columns.Count
				// exceeds values.Length by one, so offset is 1 and items[0] stays null, which lets
				// AutoIncrement supply ID. Without identity, offset is 0. For example, SavedFile
				// has 3 columns and 2 values, so FileGuid goes to items[1] and Hash to items[2].
				int offset = Columns.Count - values.Length;
				object[] items = new object[Columns.Count];
				for (int i = 0; i < values.Length; i++)
				{
					// A DataRow argument is a foreign key, and its column 0 is its ID at this
					// moment. The tables have no relations, so the child keeps this number and
					// does not follow a later change of the parent's ID. A null parent is not a
					// DataRow, so it passes through as null and leaves the key DBNull.
					DataRow parent = values[i] as DataRow;
					items[offset + i] = parent != null ? parent[0] : values[i];
				}
				// NewRow goes through NewRowFromBuilder, so this cast to TRow holds.
				TRow row = (TRow)NewRow();
				row.ItemArray = items;
				// The row joins the table in the Added state, which is the state the table
				// adapter's Update writes with its INSERT.
				Rows.Add(row);
				return row;
			}

			/// <summary>
			/// Tells DataTable the row type that NewRowFromBuilder produces.
			/// </summary>
			protected override Type GetRowType()
			{
				return typeof(TRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				// Row constructors are internal, so non-public constructors are searched too.
				// Every TRow needs a constructor taking a single DataRowBuilder, otherwise
				// CreateInstance throws MissingMethodException.
				return (TRow)Activator.CreateInstance(typeof(TRow), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { builder }, null);
			}

			/// <summary>
			/// Yields rows in Rows order, which for a filled table is the order of the SELECT's
			/// ORDER BY.
			/// </summary>
			public IEnumerator<TRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (TRow)row;
			}

			/// <summary>
			/// The non-generic enumerator forwards to the typed one, so both yield the same rows.
			/// </summary>
			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		/// <summary>
		/// Base of every row type. Its Get keeps each typed property to one line.
		/// </summary>
		public abstract class TypedRow : DataRow
		{
			protected TypedRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>DBNull reads as null text; a DBNull number, flag or date throws.</summary>
			protected T Get<T>(string column)
			{
				// Indexing by a name the table lacks throws ArgumentException before the DBNull
				// check.
				object value = this[column];
				if (value != DBNull.Value)
					return (T)value;
				// default(T) is null only for reference and nullable types, string here, so text
				// columns return null. For int, bool and DateTime the default is a value, and the
				// code falls through to the exception.
				if (default(T) == null)
					return default(T);
				throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
			}
		}

		/// <summary>
		/// One signing session: ID plus six value columns, in the order AddMultipleSigningRow
		/// passes them.
		/// </summary>
		public class MultipleSigningDataTable : TypedTable<MultipleSigningRow>
		{
			public MultipleSigningDataTable() : base("MultipleSigning", true, "Time", typeof(DateTime), "Description", typeof(string), "ConvertToPDF", typeof(bool), "TimeType", typeof(int), "UserGuid", typeof(string), "Signer", typeof(string))
			{
			}

			/// <summary>
			/// Arguments must follow the constructor's column order, because AddRow places values
			/// by position and not by name.
			/// </summary>
			public MultipleSigningRow AddMultipleSigningRow(DateTime Time, string Description, bool ConvertToPDF, int TimeType, string UserGuid, string Signer)
			{
				return AddRow(Time, Description, ConvertToPDF, TimeType, UserGuid, Signer);
			}
		}

		public class MultipleSigningRow : TypedRow
		{
			internal MultipleSigningRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		/// <summary>
		/// Link table without identity. offset in AddRow is 0, and each parent's ID fills one of
		/// the two columns.
		/// </summary>
		public class MultipleSigning_FileToSignDataTable : TypedTable<MultipleSigning_FileToSignRow>
		{
			public MultipleSigning_FileToSignDataTable() : base("MultipleSigning_FileToSign", false, "MultipleSigningID", typeof(int), "FileToSignID", typeof(int))
			{
			}

			/// <summary>
			/// Either parent may be null, which leaves that key DBNull.
			/// </summary>
			public MultipleSigning_FileToSignRow AddMultipleSigning_FileToSignRow(MultipleSigningRow parentMultipleSigningRow, FileToSignRow parentFileToSignRow)
			{
				return AddRow(parentMultipleSigningRow, parentFileToSignRow);
			}
		}

		public class MultipleSigning_FileToSignRow : TypedRow
		{
			internal MultipleSigning_FileToSignRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		/// <summary>
		/// OriginalFileID and SignedFileID both hold SavedFile IDs.
		/// </summary>
		public class FileToSignDataTable : TypedTable<FileToSignRow>
		{
			public FileToSignDataTable() : base("FileToSign", true, "OriginalFileID", typeof(int), "SignedFileID", typeof(int), "IsDeleted", typeof(bool), "OriginalFileName", typeof(string), "SignedFileName", typeof(string), "ConvertionResult", typeof(string))
			{
			}

			/// <summary>
			/// The two SavedFileRow parents fill OriginalFileID and SignedFileID in that order, so
			/// swapping the arguments swaps the files.
			/// </summary>
			public FileToSignRow AddFileToSignRow(SavedFileRow parentSavedFileRowByOriginalFile, SavedFileRow parentSavedFileRowBySignedFile, bool IsDeleted, string OriginalFileName, string SignedFileName, string ConvertionResult)
			{
				return AddRow(parentSavedFileRowByOriginalFile, parentSavedFileRowBySignedFile, IsDeleted, OriginalFileName, SignedFileName, ConvertionResult);
			}
		}

		public class FileToSignRow : TypedRow
		{
			internal FileToSignRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		public class CreatedSignatureDataTable : TypedTable<CreatedSignatureRow>
		{
			public CreatedSignatureDataTable() : base("CreatedSignature", true, "SavedFileID", typeof(int), "FileToSignID", typeof(int), "IsSignatureNotTimestamp", typeof(bool), "SigningResult", typeof(int), "MultipleSigningID", typeof(int), "FileName", typeof(string))
			{
			}

			/// <summary>
			/// Parents and plain values are interleaved: the MultipleSigningRow in fifth place
			/// becomes MultipleSigningID. This works because AddRow tests each argument for being a
			/// DataRow, whatever its position.
			/// </summary>
			public CreatedSignatureRow AddCreatedSignatureRow(SavedFileRow parentSavedFileRow, FileToSignRow parentFileToSignRow, bool IsSignatureNotTimestamp, int SigningResult, MultipleSigningRow parentMultipleSigningRow, string FileName)
			{
				return AddRow(parentSavedFileRow, parentFileToSignRow, IsSignatureNotTimestamp, SigningResult, parentMultipleSigningRow, FileName);
			}
		}

		public class CreatedSignatureRow : TypedRow
		{
			internal CreatedSignatureRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Clears the file key on an existing row. A null parent passed to
			/// AddCreatedSignatureRow gives the same DBNull when the row is created.
			/// </summary>
			public void SetSavedFileIDNull()
			{
				this["SavedFileID"] = DBNull.Value;
			}

			public void SetFileNameNull()
			{
				this["FileName"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Its ID is the key that every SavedFileRow parent argument hands to the other tables.
		/// </summary>
		public class SavedFileDataTable : TypedTable<SavedFileRow>
		{
			public SavedFileDataTable() : base("SavedFile", true, "FileGuid", typeof(string), "Hash", typeof(string))
			{
			}

			public SavedFileRow AddSavedFileRow(string FileGuid, string Hash)
			{
				return AddRow(FileGuid, Hash);
			}
		}

		public class SavedFileRow : TypedRow
		{
			internal SavedFileRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		/// <summary>
		/// Flattened read view: no identity and no Add method, so rows come only from the adapter's
		/// Fill, which matches result columns to these by name.
		/// </summary>
		public class EncapsulatedMultipleSigningDataTable : TypedTable<EncapsulatedMultipleSigningRow>
		{
			public EncapsulatedMultipleSigningDataTable() : base("EncapsulatedMultipleSigning", false, "MultipleSigningID", typeof(int), "FileToSignID", typeof(int), "Signer", typeof(string), "Time", typeof(DateTime), "TimeType", typeof(int), "Description", typeof(string), "ConvertToPDF", typeof(bool), "OriginalFileGuid", typeof(string), "SignedFileGuid", typeof(string), "OriginalFileName", typeof(string), "SignedFileName", typeof(string), "ConvertionResult", typeof(string), "IsSignatureNotTimestamp", typeof(bool), "SavedSignatureFileGuid", typeof(string), "CreatedSignatureFileName", typeof(string), "SigningResult", typeof(int))
			{
			}
		}

		/// <summary>
		/// Text getters return null on DBNull. The int, bool and DateTime getters throw on DBNull
		/// instead.
		/// </summary>
		public class EncapsulatedMultipleSigningRow : TypedRow
		{
			internal EncapsulatedMultipleSigningRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int MultipleSigningID
			{
				get { return Get<int>("MultipleSigningID"); }
			}

			public int FileToSignID
			{
				get { return Get<int>("FileToSignID"); }
			}

			public string Signer
			{
				get { return Get<string>("Signer"); }
			}

			public DateTime Time
			{
				get { return Get<DateTime>("Time"); }
			}

			public int TimeType
			{
				get { return Get<int>("TimeType"); }
			}

			public string Description
			{
				get { return Get<string>("Description"); }
			}

			public bool ConvertToPDF
			{
				get { return Get<bool>("ConvertToPDF"); }
			}

			public string OriginalFileGuid
			{
				get { return Get<string>("OriginalFileGuid"); }
			}

			public string SignedFileGuid
			{
				get { return Get<string>("SignedFileGuid"); }
			}

			public string OriginalFileName
			{
				get { return Get<string>("OriginalFileName"); }
			}

			public string SignedFileName
			{
				get { return Get<string>("SignedFileName"); }
			}

			public string ConvertionResult
			{
				get { return Get<string>("ConvertionResult"); }
			}

			public bool IsSignatureNotTimestamp
			{
				get { return Get<bool>("IsSignatureNotTimestamp"); }
			}

			public string SavedSignatureFileGuid
			{
				get { return Get<string>("SavedSignatureFileGuid"); }
			}

			public string CreatedSignatureFileName
			{
				get { return Get<string>("CreatedSignatureFileName"); }
			}

			public int SigningResult
			{
				get { return Get<int>("SigningResult"); }
			}

			/// <summary>
			/// Gives the same answer as SavedSignatureFileGuid returning null, since
			/// Get&lt;string&gt; maps DBNull to null.
			/// </summary>
			public bool IsSavedSignatureFileGuidNull()
			{
				return IsNull("SavedSignatureFileGuid");
			}

			/// <summary>
			/// Gives the same answer as CreatedSignatureFileName returning null, for the same
			/// reason.
			/// </summary>
			public bool IsCreatedSignatureFileNameNull()
			{
				return IsNull("CreatedSignatureFileName");
			}
		}

		/// <summary>
		/// ParentID refers to another row of this same table and is filled from the parent argument
		/// of AddMultipleVerificationRow.
		/// </summary>
		public class MultipleVerificationDataTable : TypedTable<MultipleVerificationRow>
		{
			public MultipleVerificationDataTable() : base("MultipleVerification", true, "ParentID", typeof(int), "Time", typeof(DateTime), "Description", typeof(string), "TimeType", typeof(int), "UserGuid", typeof(string))
			{
			}

			/// <summary>
			/// A null parent leaves ParentID DBNull. A non-null parent must already carry the ID
			/// the child should keep.
			/// </summary>
			public MultipleVerificationRow AddMultipleVerificationRow(MultipleVerificationRow parentMultipleVerificationRow, DateTime Time, string Description, int TimeType, string UserGuid)
			{
				return AddRow(parentMultipleVerificationRow, Time, Description, TimeType, UserGuid);
			}
		}

		public class MultipleVerificationRow : TypedRow
		{
			internal MultipleVerificationRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		public class VerifiedFileDataTable : TypedTable<VerifiedFileRow>
		{
			public VerifiedFileDataTable() : base("VerifiedFile", true, "MultipleVerificationID", typeof(int), "SavedFileID", typeof(int), "FileName", typeof(string), "IsUnpaired", typeof(bool), "Position", typeof(int))
			{
			}

			/// <summary>
			/// The verification and saved-file parents become MultipleVerificationID and
			/// SavedFileID, in that order.
			/// </summary>
			public VerifiedFileRow AddVerifiedFileRow(MultipleVerificationRow parentMultipleVerificationRow, SavedFileRow parentSavedFileRow, string FileName, bool IsUnpaired, int Position)
			{
				return AddRow(parentMultipleVerificationRow, parentSavedFileRow, FileName, IsUnpaired, Position);
			}
		}

		public class VerifiedFileRow : TypedRow
		{
			internal VerifiedFileRow(DataRowBuilder builder) : base(builder)
			{
			}
		}

		/// <summary>
		/// InnerSignatureID points back into this same table, so the inner signature row has to
		/// exist before the row that refers to it.
		/// </summary>
		public class VerifiedSignatureDataTable : TypedTable<VerifiedSignatureRow>
		{
			public VerifiedSignatureDataTable() : base("VerifiedSignature", true, "SavedFileID", typeof(int), "VerifiedFileID", typeof(int), "IsSignatureNotTimestamp", typeof(bool), "IsIntegrity", typeof(bool), "VerificationResult", typeof(int), "NextVerificationTime", typeof(DateTime), "FileName", typeof(string), "InnerSignatureID", typeof(int), "VerifiedCreationTime", typeof(DateTime), "Detached", typeof(bool))
			{
			}

			/// <summary>
			/// The ten arguments map in order onto the ten columns after ID. The third from last, a
			/// VerifiedSignatureRow, becomes InnerSignatureID.
			/// </summary>
			public VerifiedSignatureRow AddVerifiedSignatureRow(SavedFileRow parentSavedFileRow, VerifiedFileRow parentVerifiedFileRow, bool IsSignatureNotTimestamp, bool IsIntegrity, int VerificationResult, DateTime NextVerificationTime, string FileName, VerifiedSignatureRow parentVerifiedSignatureRowByInnerSignature, DateTime VerifiedCreationTime, bool Detached)
			{
				return AddRow(parentSavedFileRow, parentVerifiedFileRow, IsSignatureNotTimestamp, IsIntegrity, VerificationResult, NextVerificationTime, FileName, parentVerifiedSignatureRowByInnerSignature, VerifiedCreationTime, Detached);
			}
		}

		public class VerifiedSignatureRow : TypedRow
		{
			internal VerifiedSignatureRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// NextVerificationTime is a non-nullable DateTime in AddVerifiedSignatureRow, so
			/// DBNull can be stored only by clearing it after the row is added.
			/// </summary>
			public void SetNextVerificationTimeNull()
			{
				this["NextVerificationTime"] = DBNull.Value;
			}
		}

		public class VerifiedCertDataTable : TypedTable<VerifiedCertRow>
		{
			public VerifiedCertDataTable() : base("VerifiedCert", true, "VerifiedSignatureID", typeof(int), "SavedFileID", typeof(int), "ReliableCRLUpdateTime", typeof(DateTime), "IsNotRevoked", typeof(bool), "IsIntegrity", typeof(bool), "IsTimeValid", typeof(bool), "IsTrusted", typeof(bool), "IsQualified", typeof(bool), "Thumbprint", typeof(string), "CRLValidationResult", typeof(int), "CRLSignerCertThumbprint", typeof(string), "IsSignerCert", typeof(bool), "CertResult", typeof(int))
			{
			}

			/// <summary>
			/// The thirteen arguments fill the thirteen columns after ID in order. The signature
			/// and saved-file parents come first.
			/// </summary>
			public VerifiedCertRow AddVerifiedCertRow(VerifiedSignatureRow parentVerifiedSignatureRow, SavedFileRow parentSavedFileRow, DateTime ReliableCRLUpdateTime, bool IsNotRevoked, bool IsIntegrity, bool IsTimeValid, bool IsTrusted, bool IsQualified, string Thumbprint, int CRLValidationResult, string CRLSignerCertThumbprint, bool IsSignerCert, int CertResult)
			{
				return AddRow(parentVerifiedSignatureRow, parentSavedFileRow, ReliableCRLUpdateTime, IsNotRevoked, IsIntegrity, IsTimeValid, IsTrusted, IsQualified, Thumbprint, CRLValidationResult, CRLSignerCertThumbprint, IsSignerCert, CertResult);
			}
		}

		public class VerifiedCertRow : TypedRow
		{
			internal VerifiedCertRow(DataRowBuilder builder) : base(builder)
			{
			}

			public void SetSavedFileIDNull()
			{
				this["SavedFileID"] = DBNull.Value;
			}

			/// <summary>
			/// ReliableCRLUpdateTime and CRLValidationResult are value-typed parameters of
			/// AddVerifiedCertRow, so clearing them afterwards is the only way to store DBNull in
			/// those columns.
			/// </summary>
			public void SetReliableCRLUpdateTimeNull()
			{
				this["ReliableCRLUpdateTime"] = DBNull.Value;
			}

			public void SetCRLSignerCertThumbprintNull()
			{
				this["CRLSignerCertThumbprint"] = DBNull.Value;
			}

			public void SetCRLValidationResultNull()
			{
				this["CRLValidationResult"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Flattened read view joining session, file, signature and certificate columns. Like the
		/// signing view, it has no Add method and is only filled.
		/// </summary>
		public class EncapsulatedMultipleVerificationDataTable : TypedTable<EncapsulatedMultipleVerificationRow>
		{
			public EncapsulatedMultipleVerificationDataTable() : base("EncapsulatedMultipleVerification", false, "MultipleVerificationID", typeof(int), "Description", typeof(string), "Time", typeof(DateTime), "TimeType", typeof(int), "VerifiedFileID", typeof(int), "VerifiedFileName", typeof(string), "VerifiedFileGuid", typeof(string), "VerifiedFileIsUnpaired", typeof(bool), "VerifiedSignatureID", typeof(int), "InnerSignatureID", typeof(int), "IsSignatureNotTimestamp", typeof(bool), "SignatureIsDetached", typeof(bool), "SignatureIsIntegrity", typeof(bool), "SignatureVerificationResult", typeof(int), "SignatureNextVerificationTime", typeof(DateTime), "SignatureFileName", typeof(string), "SignatureVerifiedCreationTime", typeof(DateTime), "SignatureFileGuid", typeof(string), "VerifiedCertID", typeof(int), "IsSignerCert", typeof(bool), "CertThumbprint", typeof(string), "CertIsNotRevoked", typeof(bool), "CertIsTrusted", typeof(bool), "CertIsQualified", typeof(bool), "CertIsTimeValid", typeof(bool), "CertIsIntegrity", typeof(bool), "CertReliableCRLUpdateTime", typeof(DateTime), "CertResult", typeof(int))
			{
			}
		}

		public class EncapsulatedMultipleVerificationRow : TypedRow
		{
			internal EncapsulatedMultipleVerificationRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// One view row carries one certificate together with its signature, file and session,
			/// so session values repeat across rows.
			/// </summary>
			public int MultipleVerificationID
			{
				get { return Get<int>("MultipleVerificationID"); }
			}

			public string Description
			{
				get { return Get<string>("Description"); }
			}

			public DateTime Time
			{
				get { return Get<DateTime>("Time"); }
			}

			public int TimeType
			{
				get { return Get<int>("TimeType"); }
			}

			public int VerifiedFileID
			{
				get { return Get<int>("VerifiedFileID"); }
			}

			public string VerifiedFileName
			{
				get { return Get<string>("VerifiedFileName"); }
			}

			public string VerifiedFileGuid
			{
				get { return Get<string>("VerifiedFileGuid"); }
			}

			public bool VerifiedFileIsUnpaired
			{
				get { return Get<bool>("VerifiedFileIsUnpaired"); }
			}

			/// <summary>
			/// Throws StrongTypingException on DBNull, which IsVerifiedSignatureIDNull detects
			/// beforehand.
			/// </summary>
			public int VerifiedSignatureID
			{
				get { return Get<int>("VerifiedSignatureID"); }
			}

			public bool IsSignatureNotTimestamp
			{
				get { return Get<bool>("IsSignatureNotTimestamp"); }
			}

			public bool SignatureIsDetached
			{
				get { return Get<bool>("SignatureIsDetached"); }
			}

			public bool SignatureIsIntegrity
			{
				get { return Get<bool>("SignatureIsIntegrity"); }
			}

			public int SignatureVerificationResult
			{
				get { return Get<int>("SignatureVerificationResult"); }
			}

			/// <summary>
			/// Throws on DBNull; check IsSignatureNextVerificationTimeNull first.
			/// </summary>
			public DateTime SignatureNextVerificationTime
			{
				get { return Get<DateTime>("SignatureNextVerificationTime"); }
			}

			public string SignatureFileName
			{
				get { return Get<string>("SignatureFileName"); }
			}

			public DateTime SignatureVerifiedCreationTime
			{
				get { return Get<DateTime>("SignatureVerifiedCreationTime"); }
			}

			public string SignatureFileGuid
			{
				get { return Get<string>("SignatureFileGuid"); }
			}

			/// <summary>
			/// Throws on DBNull; check IsVerifiedCertIDNull first.
			/// </summary>
			public int VerifiedCertID
			{
				get { return Get<int>("VerifiedCertID"); }
			}

			public bool IsSignerCert
			{
				get { return Get<bool>("IsSignerCert"); }
			}

			public string CertThumbprint
			{
				get { return Get<string>("CertThumbprint"); }
			}

			public bool CertIsNotRevoked
			{
				get { return Get<bool>("CertIsNotRevoked"); }
			}

			public bool CertIsTrusted
			{
				get { return Get<bool>("CertIsTrusted"); }
			}

			public bool CertIsQualified
			{
				get { return Get<bool>("CertIsQualified"); }
			}

			public bool CertIsTimeValid
			{
				get { return Get<bool>("CertIsTimeValid"); }
			}

			public bool CertIsIntegrity
			{
				get { return Get<bool>("CertIsIntegrity"); }
			}

			/// <summary>
			/// Throws on DBNull; check IsCertReliableCRLUpdateTimeNull first.
			/// </summary>
			public DateTime CertReliableCRLUpdateTime
			{
				get { return Get<DateTime>("CertReliableCRLUpdateTime"); }
			}

			public int CertResult
			{
				get { return Get<int>("CertResult"); }
			}

			/// <summary>
			/// These null tests cover the ID and date columns whose getters would throw, and two
			/// text columns whose getters return null instead.
			/// </summary>
			public bool IsVerifiedSignatureIDNull()
			{
				return IsNull("VerifiedSignatureID");
			}

			/// <summary>
			/// InnerSignatureID has this null test but no typed getter, so its value can be read
			/// only through the row's indexer.
			/// </summary>
			public bool IsInnerSignatureIDNull()
			{
				return IsNull("InnerSignatureID");
			}

			public bool IsSignatureNextVerificationTimeNull()
			{
				return IsNull("SignatureNextVerificationTime");
			}

			public bool IsSignatureFileNameNull()
			{
				return IsNull("SignatureFileName");
			}

			public bool IsSignatureFileGuidNull()
			{
				return IsNull("SignatureFileGuid");
			}

			public bool IsVerifiedCertIDNull()
			{
				return IsNull("VerifiedCertID");
			}

			public bool IsCertReliableCRLUpdateTimeNull()
			{
				return IsNull("CertReliableCRLUpdateTime");
			}
		}

		/// <summary>
		/// There is no Add method. Certificates are written through
		/// CustomCACertTableAdapter.Insert, and this table only receives query results.
		/// </summary>
		public class CustomCACertDataTable : TypedTable<CustomCACertRow>
		{
			public CustomCACertDataTable() : base("CustomCACert", true, "UserLogin", typeof(string), "Thumbprint", typeof(string), "Cert", typeof(string), "Qualified", typeof(bool))
			{
			}
		}

		public class CustomCACertRow : TypedRow
		{
			internal CustomCACertRow(DataRowBuilder builder) : base(builder)
			{
			}

			/// <summary>
			/// Returns null when Cert is DBNull.
			/// </summary>
			public string Cert
			{
				get { return Get<string>("Cert"); }
			}
		}
	}
}
