// Stand-in for Microsoft SQL Server Compact 3.5 (System.Data.SqlServerCe.SqlCeEngine): creates the
// empty database file named by a connection string's Data Source; here an empty SQLite database.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine
    {
        private readonly string dataSource;

        public SqlCeEngine(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            dataSource = Convert.ToString(builder["Data Source"]);
        }

        public void CreateDatabase()
        {
            if (File.Exists(dataSource))
                throw new InvalidOperationException("File already exists. Try using a different database name. [ File name = " + dataSource + " ]");
            using (var connection = new SqliteConnection("Data Source=" + dataSource))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // SQLite writes the file only with its first page; this makes it a database now.
                    command.CommandText = "PRAGMA user_version = 0; VACUUM;";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
