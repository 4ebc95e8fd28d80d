// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// The ADO.NET factory of the provider. JetConnection names it as its DbProviderFactory, which is how EF6
// goes from a connection to the invariant name (through <system.data><DbProviderFactories> in App.config).
using System.Data.Common;
using System.Data.SQLite;

namespace JetEntityFrameworkProvider
{
    public sealed class JetProviderFactory : DbProviderFactory
    {
        public static readonly JetProviderFactory Instance = new JetProviderFactory();

        public override DbConnection CreateConnection() => new JetConnection();

        public override DbCommand CreateCommand() => new JetCommand();

        public override DbParameter CreateParameter() => new SQLiteParameter();

        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new DbConnectionStringBuilder();
    }
}
