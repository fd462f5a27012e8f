// Stand-in for Microsoft SQL Server Compact 3.5 (System.Data.SqlServerCe.SqlCeCommand): runs the
// SQL Server syntax LINQ to SQL emits on SQLite (Mono.Data.Sqlite) after SqlCeSyntax rewrote it.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private SqlCeConnection connection;
        private SqlCeTransaction transaction;

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (SqlCeConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (SqlCeTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// Does nothing here, unlike SQL Server Compact, whose Prepare compiles the command on the
        /// data source; this stub rewrites and hands the text to SQLite at every Execute call
        /// instead.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        /// <summary>
        /// Hands the rewritten text to SQLite; null means a statement SQLite has no counterpart
        /// for and needs none (see SqlCeSyntax.ToSqlite).
        /// </summary>
        private bool Prepared()
        {
            inner.CommandText = SqlCeSyntax.ToSqlite(CommandText);
            return inner.CommandText != null;
        }

        public override int ExecuteNonQuery()
        {
            return Prepared() ? inner.ExecuteNonQuery() : 0;
        }

        public override object ExecuteScalar()
        {
            return Prepared() ? inner.ExecuteScalar() : null;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (!Prepared())
                inner.CommandText = "SELECT 0 WHERE 0";
            return new SqlCeDataReader(inner.ExecuteReader(behavior));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
