// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// A connection given a Jet/OLE DB connection string ("Provider=...;Data Source=<file>;Jet OLEDB:Database
// Password=...;Mode=...") opens the file named by Data Source as an SQLite database. The Jet database
// password is kept as a hash in a hidden table of that file: opening a file that has one needs the same
// password, as Jet does; opening a file without one ignores any password given, as Jet does.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JetEntityFrameworkProvider
{
    public class JetConnection : DbConnection
    {
        /// <summary>Hidden table that holds the hash of the Jet database password, if one is set.</summary>
        internal const string PasswordTable = "MSysJetDatabasePassword";

        private string connectionString = string.Empty;
        private SQLiteConnection inner;

        public JetConnection() { }

        public JetConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>The SQLite connection this one hands on to; null while closed.</summary>
        internal SQLiteConnection InnerConnection => inner;

        /// <summary>Returned as given (the password is not hidden), so callers can append to it.</summary>
        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                connectionString = value ?? string.Empty;
            }
        }

        private string GetValue(string key)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return builder.TryGetValue(key, out object value) ? value?.ToString() : null;
        }

        /// <summary>The database file, from Data Source.</summary>
        public override string DataSource => GetValue("Data Source") ?? string.Empty;

        public override string Database => string.Empty;

        public override string ServerVersion =>
            inner?.ServerVersion ?? throw new InvalidOperationException("The connection is closed.");

        public override ConnectionState State => inner?.State ?? ConnectionState.Closed;

        internal string DatabasePassword => GetValue("Jet OLEDB:Database Password");

        internal bool IsExclusive => (GetValue("Mode") ?? string.Empty).IndexOf("Exclusive", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>The SQLite connection string for the file named by Data Source.</summary>
        internal string SQLiteConnectionString => new SQLiteConnectionStringBuilder
        {
            DataSource = DataSource,
            FailIfMissing = true,
            ForeignKeys = true,                    // Jet enforces relationships
            JournalMode = SQLiteJournalModeEnum.Wal, // a save on one connection while another still reads, as Jet allows
            Pooling = false,
        }.ConnectionString;

        protected override DbProviderFactory DbProviderFactory => JetProviderFactory.Instance;

        /// <summary>
        /// Like Jet: a missing file is an error (nothing is created), a file that is not a database is an
        /// error, and a password-protected file opens only with its password.
        /// </summary>
        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            string file = DataSource;
            if (file.Length == 0 || !File.Exists(file))
                throw new JetException($"Could not find file '{file}'.");

            var connection = new SQLiteConnection(SQLiteConnectionString);
            try
            {
                connection.Open();
                string stored = ReadPasswordHash(connection);
                if (stored != null && stored != Hash(DatabasePassword))
                    throw new JetException("Not a valid password.");
            }
            catch
            {
                connection.Dispose();
                throw;
            }

            inner = connection;
            inner.StateChange += OnInnerStateChange;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        private void OnInnerStateChange(object sender, StateChangeEventArgs e)
        {
            if (e.CurrentState == ConnectionState.Closed && e.OriginalState == ConnectionState.Open)
                Close();
        }

        public override void Close()
        {
            var connection = inner;
            if (connection == null)
                return;
            inner = null;
            connection.StateChange -= OnInnerStateChange;
            // Closed, not disposed: EF6 may dispose a transaction of this connection after closing it.
            connection.Close();
            // Jet has no side file: the saves go back into the database file, so a copy of it is a backup.
            // SQLite does so when its last connection closes, but one whose commands are left undisposed
            // stays open underneath, with its reads or transaction; a new connection does it here.
            using (var checkpoint = new SQLiteConnection(SQLiteConnectionString))
            using (var command = checkpoint.CreateCommand())
            {
                checkpoint.Open();
                command.CommandText = "PRAGMA wal_checkpoint(TRUNCATE)";
                command.ExecuteNonQuery();
            }
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName) =>
            throw new NotSupportedException("A Jet connection has no other database to change to.");

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new JetTransaction(this, Open(nameof(BeginTransaction)).BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new JetCommand { Connection = this };

        public override DataTable GetSchema() => GetSchema("MetaDataCollections");

        public override DataTable GetSchema(string collectionName) => GetSchema(collectionName, new string[0]);

        /// <summary>The Jet OLE DB collections "Tables", "Columns" and "Indexes".</summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues) =>
            JetSchema.Get(Open(nameof(GetSchema)), collectionName, restrictionValues ?? new string[0]);

        internal SQLiteConnection Open(string operation) =>
            inner ?? throw new InvalidOperationException($"{operation} requires an open connection.");

        /// <summary>
        /// ALTER DATABASE PASSWORD new old: needs an exclusive connection (Mode=Share Exclusive) and the
        /// current password as old (NULL when none is set); new NULL removes the password.
        /// </summary>
        internal void ChangePassword(string newPassword, string oldPassword)
        {
            var connection = Open("ALTER DATABASE PASSWORD");
            if (!IsExclusive)
                throw new JetException("The database password can only be changed over a connection opened exclusively (Mode=Share Exclusive).");
            if (ReadPasswordHash(connection) != (oldPassword == null ? null : Hash(oldPassword)))
                throw new JetException("Not a valid password.");

            using (var command = connection.CreateCommand())
            {
                command.CommandText = newPassword == null
                    ? $"DROP TABLE IF EXISTS [{PasswordTable}]"
                    : $"CREATE TABLE IF NOT EXISTS [{PasswordTable}] ([Hash] text not null); DELETE FROM [{PasswordTable}]; INSERT INTO [{PasswordTable}] ([Hash]) VALUES (@hash)";
                if (newPassword != null)
                    command.Parameters.AddWithValue("@hash", Hash(newPassword));
                command.ExecuteNonQuery();
            }
        }

        private static string ReadPasswordHash(SQLiteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Also the first read of the file: a file that is no SQLite database fails here.
                command.CommandText = $"SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = '{PasswordTable}'";
                if (Convert.ToInt64(command.ExecuteScalar()) == 0)
                    return null;
                command.CommandText = $"SELECT [Hash] FROM [{PasswordTable}] LIMIT 1";
                return command.ExecuteScalar() as string;
            }
        }

        private static string Hash(string password)
        {
            if (string.IsNullOrEmpty(password))
                return null;
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password))).Replace("-", "");
        }
    }

    /// <summary>A transaction on a JetConnection, handing on to the SQLite transaction.</summary>
    public class JetTransaction : DbTransaction
    {
        private readonly JetConnection connection;

        internal JetTransaction(JetConnection connection, SQLiteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        internal SQLiteTransaction Inner { get; }

        protected override DbConnection DbConnection => connection;

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        public override void Commit() => Inner.Commit();

        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>An error the Jet engine would report (missing file, wrong password, unsupported SQL).</summary>
    [Serializable]
    public class JetException : DbException
    {
        public JetException(string message) : base(message) { }

        public JetException(string message, Exception innerException) : base(message, innerException) { }
    }
}
