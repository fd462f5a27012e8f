// Stand-in for Microsoft SQL Server Compact 3.5 (System.Data.SqlServerCe): the ADO.NET provider
// factory that LINQ to SQL asks DbProviderFactories for (invariant name "System.Data.SqlServerCe.3.5")
// when a Data Source ends in .sdf. The work is handed to SQLite through Mono.Data.Sqlite.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        /// <summary>DbProviderFactories.GetFactory reads this field.</summary>
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlCeCommand();
        }
    }
}
