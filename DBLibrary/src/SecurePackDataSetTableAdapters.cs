// TableAdapters of the typed DataSet SecurePackDataSet over SQLite (Mono.Data.Sqlite), written for
// the members DBOperations uses. Update writes new rows through an INSERT built from the table's
// columns; Identity() reads the number SQLite gave the last insert on the adapter's connection.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace DBLibrary.SecurePackDataSetTableAdapters
{
	/// <summary>
	/// Each adapter owns its subclass's table instance only as the column template for
	/// InsertCommand. Fill methods receive the table they fill as a parameter.
	/// </summary>
	public abstract class TableAdapter : Component
	{
		/// <summary>The connection string key of the settings in app.config.</summary>
		private const string ConnectionStringName = "DBLibrary.Properties.Settings.SecurePackDBConnectionString";
		/// <summary>
		/// Used when app.config has no entry under ConnectionStringName. With FailIfMissing,
		/// opening a missing database file fails instead of creating an empty one.
		/// </summary>
		private const string DefaultConnectionString = "Data Source=|DataDirectory|/SecurePackDB.mdb;FailIfMissing=True";

		private readonly DataTable table;
		/// <summary>
		/// Created on first use and kept for the adapter's lifetime. Every command and the data
		/// adapter share it.
		/// </summary>
		private SqliteConnection connection;
		private SqliteDataAdapter adapter;

		protected TableAdapter(DataTable table)
		{
			this.table = table;
			// Set before any Fill so that a fill replaces a table's rows rather than appending to
			// them.
			ClearBeforeFill = true;
		}

		public bool ClearBeforeFill { get; set; }

		internal SqliteConnection Connection
		{
			get
			{
				// The configuration is read once per adapter, and a later change does not reach an
				// existing connection.
				if (connection == null)
				{
					ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
					connection = new SqliteConnection(settings != null ? settings.ConnectionString : DefaultConnectionString);
				}
				return connection;
			}
		}

		internal SqliteDataAdapter Adapter
		{
			get
			{
				// Built lazily with only an INSERT, so Update can write only rows in the Added
				// state.
				if (adapter == null)
				{
					adapter = new SqliteDataAdapter();
					adapter.InsertCommand = InsertCommand();
				}
				return adapter;
			}
		}

		/// <summary>INSERT of every column except the identity ID, each value from its column.</summary>
		private SqliteCommand InsertCommand()
		{
			SqliteCommand command = Connection.CreateCommand();
			string names = "", values = "";
			foreach (DataColumn column in table.Columns)
			{
				// ID is left out so SQLite assigns the number; the local negative value is never
				// sent.
				if (column.AutoIncrement)
					continue;
				// For SavedFile this yields "[FileGuid], [Hash]" and "@FileGuid, @Hash".
				names += (names.Length > 0 ? ", " : "") + "[" + column.ColumnName + "]";
				values += (values.Length > 0 ? ", " : "") + "@" + column.ColumnName;
				SqliteParameter parameter = command.CreateParameter();
				parameter.ParameterName = "@" + column.ColumnName;
				// DateTime, bool and int columns map to their DbType. Every other type, string
				// here, is sent as String.
				parameter.DbType = column.DataType == typeof(DateTime) ? DbType.DateTime : column.DataType == typeof(bool) ? DbType.Boolean : column.DataType == typeof(int) ? DbType.Int32 : DbType.String;
				// SourceColumn makes the data adapter copy that column's value of each row into
				// the parameter during Update.
				parameter.SourceColumn = column.ColumnName;
				command.Parameters.Add(parameter);
			}
			command.CommandText = "INSERT INTO [" + table.TableName + "] (" + names + ") VALUES (" + values + ")";
			return command;
		}

		public int Update(DataRow row)
		{
			// Wraps the single row in an array and returns the rows written, 1 for a successful
			// insert. The data adapter accepts the row's changes afterwards, so calling again with
			// the same row writes nothing and returns 0.
			return Adapter.Update(new DataRow[] { row });
		}

		public object Identity()
		{
			return Execute("SELECT last_insert_rowid()", command => command.ExecuteScalar());
		}

		/// <summary>A command with parameters given as name, value pairs.</summary>
		protected SqliteCommand Command(string sql, params object[] parameters)
		{
			SqliteCommand command = Connection.CreateCommand();
			command.CommandText = sql;
			// parameters alternate name and value, as in ("@Hash", hash). The names must match the
			// placeholders in sql.
			for (int i = 0; i < parameters.Length; i += 2)
				command.Parameters.Add(new SqliteParameter((string)parameters[i], parameters[i + 1]));
			return command;
		}

		protected int Fill(DataTable dataTable, string sql, params object[] parameters)
		{
			// SelectCommand is replaced on each Fill, so the data adapter keeps only the last
			// query's command.
			Adapter.SelectCommand = Command(sql, parameters);
			if (ClearBeforeFill)
				dataTable.Clear();
			// Returns the number of rows loaded. The data adapter opens a closed connection for
			// the fill and closes it again.
			return Adapter.Fill(dataTable);
		}

		/// <summary>Runs a command on the adapter's connection, opening it only when it is closed.</summary>
		protected T Execute<T>(string sql, Func<SqliteCommand, T> run, params object[] parameters)
		{
			using (SqliteCommand command = Command(sql, parameters))
			{
				// Records whether this call opened the connection, so a connection the caller
				// already opened stays open afterwards.
				bool open = Connection.State != ConnectionState.Open;
				if (open)
					Connection.Open();
				try
				{
					return run(command);
				}
				finally
				{
					// Runs even when run throws, so a connection opened by this call is closed in
					// every case.
					if (open)
						Connection.Close();
				}
			}
		}
	}

	public class MultipleSigningTableAdapter : TableAdapter
	{
		public MultipleSigningTableAdapter() : base(new SecurePackDataSet.MultipleSigningDataTable())
		{
		}
	}

	public class MultipleSigning_FileToSignTableAdapter : TableAdapter
	{
		public MultipleSigning_FileToSignTableAdapter() : base(new SecurePackDataSet.MultipleSigning_FileToSignDataTable())
		{
		}
	}

	public class FileToSignTableAdapter : TableAdapter
	{
		public FileToSignTableAdapter() : base(new SecurePackDataSet.FileToSignDataTable())
		{
		}
	}

	public class CreatedSignatureTableAdapter : TableAdapter
	{
		public CreatedSignatureTableAdapter() : base(new SecurePackDataSet.CreatedSignatureDataTable())
		{
		}
	}

	public class SavedFileTableAdapter : TableAdapter
	{
		public SavedFileTableAdapter() : base(new SecurePackDataSet.SavedFileDataTable())
		{
		}

		public int FillByHash(SecurePackDataSet.SavedFileDataTable dataTable, string hash)
		{
			// Sorting by ID puts the earliest stored file with the given hash at row 0.
			return Fill(dataTable, "SELECT ID, FileGuid, Hash FROM SavedFile WHERE Hash = @Hash ORDER BY ID", "@Hash", hash);
		}
	}

	public class EncapsulatedMultipleSigningTableAdapter : TableAdapter
	{
		public EncapsulatedMultipleSigningTableAdapter() : base(new SecurePackDataSet.EncapsulatedMultipleSigningDataTable())
		{
		}

		/// <summary>Rows grouped by session, then by file, as SelectMultipleSigning reads them.</summary>
		public SecurePackDataSet.EncapsulatedMultipleSigningDataTable GetDataByUserGuid(string userGuid)
		{
			// A fresh table on each call, so earlier results held by a caller are untouched and
			// ClearBeforeFill has nothing to clear.
			var dataTable = new SecurePackDataSet.EncapsulatedMultipleSigningDataTable();
			Fill(dataTable, "SELECT * FROM EncapsulatedMultipleSigning WHERE UserGuid = @UserGuid ORDER BY MultipleSigningID, FileToSignID, CreatedSignatureID", "@UserGuid", userGuid);
			return dataTable;
		}
	}

	public class MultipleVerificationTableAdapter : TableAdapter
	{
		public MultipleVerificationTableAdapter() : base(new SecurePackDataSet.MultipleVerificationDataTable())
		{
		}
	}

	public class VerifiedFileTableAdapter : TableAdapter
	{
		public VerifiedFileTableAdapter() : base(new SecurePackDataSet.VerifiedFileDataTable())
		{
		}
	}

	public class VerifiedSignatureTableAdapter : TableAdapter
	{
		public VerifiedSignatureTableAdapter() : base(new SecurePackDataSet.VerifiedSignatureDataTable())
		{
		}
	}

	public class VerifiedCertTableAdapter : TableAdapter
	{
		public VerifiedCertTableAdapter() : base(new SecurePackDataSet.VerifiedCertDataTable())
		{
		}
	}

	public class EncapsulatedMultipleVerificationTableAdapter : TableAdapter
	{
		public EncapsulatedMultipleVerificationTableAdapter() : base(new SecurePackDataSet.EncapsulatedMultipleVerificationDataTable())
		{
		}

		/// <summary>
		/// Rows by session, file, signature (a timestamp after the signature it belongs to) and
		/// certificate, as SelectMultipleVerifications reads them.
		/// </summary>
		public SecurePackDataSet.EncapsulatedMultipleVerificationDataTable GetDataByUserGuid(string userGuid)
		{
			var dataTable = new SecurePackDataSet.EncapsulatedMultipleVerificationDataTable();
			Fill(dataTable, "SELECT * FROM EncapsulatedMultipleVerification WHERE UserGuid = @UserGuid ORDER BY MultipleVerificationID, VerifiedFileID, VerifiedSignatureID, VerifiedCertID", "@UserGuid", userGuid);
			return dataTable;
		}
	}

	public class CustomCACertTableAdapter : TableAdapter
	{
		public CustomCACertTableAdapter() : base(new SecurePackDataSet.CustomCACertDataTable())
		{
		}

		public SecurePackDataSet.CustomCACertDataTable GetDataByUserLogin(string userLogin, bool qualified)
		{
			var dataTable = new SecurePackDataSet.CustomCACertDataTable();
			// @Qualified is bound as a bool, so one call returns either the qualified or the
			// non-qualified certificates of a login.
			Fill(dataTable, "SELECT ID, UserLogin, Thumbprint, Cert, Qualified FROM CustomCACert WHERE UserLogin = @UserLogin AND Qualified = @Qualified ORDER BY ID", "@UserLogin", userLogin, "@Qualified", qualified);
			return dataTable;
		}

		public int? GetThumbprintNum(string userLogin, string thumbprint, bool qualified)
		{
			object count = Execute("SELECT COUNT(*) FROM CustomCACert WHERE UserLogin = @UserLogin AND Thumbprint = @Thumbprint AND Qualified = @Qualified", command => command.ExecuteScalar(),
				"@UserLogin", userLogin, "@Thumbprint", thumbprint, "@Qualified", qualified);
			// ExecuteScalar hands back the count as a SQLite integer, which Convert.ToInt32
			// narrows, for example to 1 for one matching row. A null or DBNull scalar becomes a
			// null result.
			return count == null || count == DBNull.Value ? (int?)null : Convert.ToInt32(count);
		}

		public int Insert(string userLogin, string thumbprint, string cert, bool qualified)
		{
			// Writes directly through Execute rather than through Update, so no
			// CustomCACertDataTable row is involved. It returns the rows affected.
			return Execute("INSERT INTO CustomCACert (UserLogin, Thumbprint, Cert, Qualified) VALUES (@UserLogin, @Thumbprint, @Cert, @Qualified)", command => command.ExecuteNonQuery(),
				"@UserLogin", userLogin, "@Thumbprint", thumbprint, "@Cert", cert, "@Qualified", qualified);
		}

		public int DeleteCert(string userLogin, string thumbprint, bool qualified)
		{
			// Removes every row matching the login, thumbprint and qualification, and returns how
			// many were removed, 0 when none match.
			return Execute("DELETE FROM CustomCACert WHERE UserLogin = @UserLogin AND Thumbprint = @Thumbprint AND Qualified = @Qualified", command => command.ExecuteNonQuery(),
				"@UserLogin", userLogin, "@Thumbprint", thumbprint, "@Qualified", qualified);
		}
	}
}
