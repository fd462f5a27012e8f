// Stand-in for Microsoft SQL Server Compact 3.5 (System.Data.SqlServerCe.SqlCeConnection): a
// connection to a .sdf file, which here is a SQLite database opened through Mono.Data.Sqlite.
// Only the Data Source key is used; the password of the .sdf is not applied to the SQLite file.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private readonly SqliteConnection inner = new SqliteConnection();
        private string connectionString = string.Empty;
        private string dataSource = string.Empty;

        internal SqliteConnection Inner
        {
            get { return inner; }
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? string.Empty;
                var builder = new DbConnectionStringBuilder();
                builder.ConnectionString = connectionString;
                object source;
                dataSource = builder.TryGetValue("Data Source", out source) ? Convert.ToString(source) : string.Empty;
                inner.ConnectionString = "Data Source=" + dataSource + ";FailIfMissing=True";
            }
        }

        public override string Database
        {
            get { return dataSource; }
        }

        public override string DataSource
        {
            get { return dataSource; }
        }

        public override string ServerVersion
        {
            get { return "3.5.8080.0"; }
        }

        public override ConnectionState State
        {
            get { return inner.State; }
        }

        public override void Open()
        {
            // SQL Server Compact does not create a missing database file on open.
            if (!File.Exists(dataSource))
                throw new InvalidOperationException("The database file cannot be found. Check the path to the database. [ Data Source = " + dataSource + " ]");
            inner.Open();
            using (var pragma = inner.CreateCommand())
            {
                // SQL Server Compact enforces the foreign keys of its tables; SQLite only when asked.
                pragma.CommandText = "PRAGMA foreign_keys = ON";
                pragma.ExecuteNonQuery();
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (inner.State == ConnectionState.Closed)
                return;
            inner.Close();
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The requested isolation level is not passed on: the SQLite transaction starts at its
            // own default, and IsolationLevel reports that level. SQL Server Compact instead
            // begins the transaction at the level asked for.
            return new SqlCeTransaction(this, inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        internal SqliteTransaction Inner { get; private set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
