// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// A command on a JetConnection. Text the project writes (Jet SQL) is translated by JetSql before it is
// handed to an SQLiteCommand; text EF6 generates through JetProviderServices is SQLite SQL already and is
// handed on unchanged. A few Jet statements SQLite has no form for are carried out here.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace JetEntityFrameworkProvider
{
    public class JetCommand : DbCommand
    {
        private readonly SQLiteCommand inner;
        private readonly bool translate;
        private JetConnection connection;
        private JetTransaction transaction;

        public JetCommand() : this(new SQLiteCommand(), true) { }

        internal JetCommand(SQLiteCommand inner, bool translate)
        {
            this.inner = inner;
            this.translate = translate;
            CommandText = inner.CommandText;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get => inner.CommandTimeout;
            set => inner.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => inner.CommandType;
            set => inner.CommandType = value;
        }

        public override bool DesignTimeVisible
        {
            get => inner.DesignTimeVisible;
            set => inner.DesignTimeVisible = value;
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get => inner.UpdatedRowSource;
            set => inner.UpdatedRowSource = value;
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => connection = (JetConnection)value;
        }

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set => transaction = (JetTransaction)value;
        }

        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        public override void Cancel() => inner.Cancel();

        /// <summary>
        /// Prepare does nothing in this stub, whereas an OLE DB command prepares the statement on
        /// the data source; here the text is only bound and translated when the command runs.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery()
        {
            var statement = Bind();
            if (statement.Action != null)
            {
                statement.Action(connection, inner);
                return 0;
            }
            return inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            var statement = Bind();
            if (statement.Action != null)
            {
                statement.Action(connection, inner);
                return null;
            }
            return inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var statement = Bind();
            if (statement.Action != null)
                throw new JetException("This statement returns no rows.");
            return new JetDataReader(inner.ExecuteReader(behavior));
        }

        /// <summary>Puts the SQLite connection, transaction and (translated) text on the inner command.</summary>
        private JetSql.Statement Bind()
        {
            if (connection == null)
                throw new InvalidOperationException("The command has no connection.");
            inner.Connection = connection.Open("Executing a command");
            // With no JetTransaction set, the statement still runs inside any transaction open on
            // the SQLite connection, whereas an OLE DB command on a connection with a pending
            // local transaction throws InvalidOperationException.
            inner.Transaction = transaction?.Inner;
            var statement = translate ? JetSql.Translate(CommandText) : new JetSql.Statement(CommandText, null);
            inner.CommandText = statement.Sql;
            return statement;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
