// Replacement of JRO.JetEngine (Microsoft Jet and Replication Objects 2.6, a COM library of the Windows Jet
// engine, whose interop assembly is Interop.JRO), written for this project with the one member it calls.
// The databases of the Jet provider replacement (stubs/JetEntityFrameworkProvider) are SQLite files: the
// source opens through that replacement, and SQLite's VACUUM INTO writes the compacted copy.
using System.Data.Common;
using JetEntityFrameworkProvider;

namespace JRO
{
    public class JetEngine
    {
        private const string PasswordKey = "Jet OLEDB:Database Password";

        /// <summary>
        /// Compacts the database of the source connection string into the new file of the destination one, as
        /// Jet does: the source opens only with its password (when it has one), and the copy has the password
        /// the destination connection string gives, none when it gives none.
        /// </summary>
        public void CompactDatabase(string sourceConnection, string destConnection)
        {
            var destination = new DbConnectionStringBuilder { ConnectionString = destConnection };
            using (var connection = new JetConnection(sourceConnection))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = "VACUUM INTO @file";
                var file = command.CreateParameter();
                file.ParameterName = "@file";
                file.Value = destination["Data Source"];
                command.Parameters.Add(file);
                command.ExecuteNonQuery();
            }

            // The copy has the source's password, if the source has one (a file without one opens without it).
            var copy = new DbConnectionStringBuilder { ConnectionString = sourceConnection };
            copy["Data Source"] = destination["Data Source"];
            copy.TryGetValue(PasswordKey, out object oldPassword);
            copy.Remove(PasswordKey);
            try
            {
                using (var connection = new JetConnection(copy.ConnectionString))
                    connection.Open();
                oldPassword = null;
            }
            catch (JetException)
            {
            }

            destination.TryGetValue(PasswordKey, out object newPassword);
            copy[PasswordKey] = oldPassword;
            copy["Mode"] = "Share Exclusive";
            using (var connection = new JetConnection(copy.ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = $"ALTER DATABASE PASSWORD {Literal(newPassword)} {Literal(oldPassword)}";
                command.ExecuteNonQuery();
            }
        }

        private static string Literal(object password) =>
            string.IsNullOrEmpty(password as string) ? "NULL" : $"[{password}]";
    }
}
