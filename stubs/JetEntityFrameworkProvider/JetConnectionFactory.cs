// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// EF6's default connection factory (set by QuaveNixDBConfiguration) and the factory the project calls
// directly: a Jet connection string gives a JetConnection over the SQLite file it names.
using System.Data.Common;
using System.Data.Entity.Infrastructure;

namespace JetEntityFrameworkProvider
{
    public class JetConnectionFactory : IDbConnectionFactory
    {
        /// <summary>A string without '=' is taken as the database file name.</summary>
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            if (nameOrConnectionString != null && nameOrConnectionString.IndexOf('=') < 0)
            {
                var builder = new DbConnectionStringBuilder { ["Data Source"] = nameOrConnectionString };
                nameOrConnectionString = builder.ConnectionString;
            }
            return new JetConnection(nameOrConnectionString);
        }
    }
}
