// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// The EF6 provider services: manifest and SQL generation are System.Data.SQLite.EF6's; the commands it
// builds are wrapped in JetCommands (untranslated, as they are SQLite SQL already) so that EF6 can put them
// on a JetConnection and a JetTransaction.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;

namespace JetEntityFrameworkProvider
{
    public sealed class JetProviderServices : DbProviderServices
    {
        public static readonly JetProviderServices Instance = new JetProviderServices();

        private static readonly Lazy<DbProviderServices> sqlite = new Lazy<DbProviderServices>(() =>
            (DbProviderServices)((IServiceProvider)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices)));

        private JetProviderServices() { }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) =>
            sqlite.Value.GetProviderManifest(manifestToken);

        protected override string GetDbProviderManifestToken(DbConnection connection) =>
            sqlite.Value.GetProviderManifestToken(new SQLiteConnection(((JetConnection)connection).SQLiteConnectionString));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            new JetCommandDefinition(sqlite.Value.CreateCommandDefinition(providerManifest, commandTree));

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value) =>
            sqlite.Value.SetParameterValue(parameter, parameterType, value);

        private sealed class JetCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition inner;

            public JetCommandDefinition(DbCommandDefinition inner)
            {
                this.inner = inner;
            }

            public override DbCommand CreateCommand() => new JetCommand((SQLiteCommand)inner.CreateCommand(), false);
        }
    }
}
