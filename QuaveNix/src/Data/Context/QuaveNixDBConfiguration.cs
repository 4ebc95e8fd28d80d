/*
 * Configures Entity Framework for the Jet provider: a retry execution strategy, the Jet connection
 * factory and a connection interceptor. The interceptor does work only when a connection is
 * opening. If the data source file does not exist and Settings.AutoCreateDatabase is false, it
 * shows a modal MissingDatabaseWindow and shuts the application down unless the user confirms.
 * Every other interceptor callback is empty; it exists only because IDbConnectionInterceptor
 * requires it.
 */
using JetEntityFrameworkProvider;
using QuaveNix.Data.Security;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.IO;
using System.Windows;

namespace QuaveNix.Data.Context
{
    /// <summary>
    /// Entity Framework applies a DbConfiguration subclass from the context's assembly; the
    /// constructor registers everything, so the registrations must be made here and not later.
    /// </summary>
    class QuaveNixDBConfiguration : DbConfiguration
    {
        public QuaveNixDBConfiguration()
        {
            // The strategy is given as a factory, so each operation gets a fresh
            // QuaveNixRetryExecutionStrategy with its own retry count.
            this.SetExecutionStrategy(JetProviderInvariantName.Name, () => new QuaveNixRetryExecutionStrategy());
            this.SetDefaultConnectionFactory(new JetConnectionFactory());
            this.AddInterceptor(new QuaveNixDBConnectionInterceptor());
        }
    }


    public class QuaveNixRetryExecutionStrategy : DbExecutionStrategy
    {
        /// <summary>
        /// Defaults to 5 retries, with the delay between attempts capped at 2 seconds.
        /// </summary>
        public QuaveNixRetryExecutionStrategy() : base(5, TimeSpan.FromSeconds(2))
        { }
        public QuaveNixRetryExecutionStrategy(int maxRetryCount, TimeSpan maxDelay) : base(maxRetryCount, maxDelay)
        { }

        /// <summary>
        /// Every non-null exception counts as retryable, so any failure is retried up to the
        /// maximum count before the last error reaches the caller.
        /// </summary>
        protected override bool ShouldRetryOn(Exception exception)
        {
            return exception is null ? false : true;
        }

    }

    /// <summary>
    /// Of all these callbacks, only Opening has any effect.
    /// </summary>
    public class QuaveNixDBConnectionInterceptor : IDbConnectionInterceptor
    {
        public void BeganTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext)
        {
        }

        public void BeginningTransaction(DbConnection connection, BeginTransactionInterceptionContext interceptionContext)
        {
        }

        public void Closed(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
        }

        public void Closing(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
        }

        public void ConnectionStringGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void ConnectionStringGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void ConnectionStringSet(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext)
        {

        }

        public void ConnectionStringSetting(DbConnection connection, DbConnectionPropertyInterceptionContext<string> interceptionContext)
        {

        }

        public void ConnectionTimeoutGetting(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext)
        {

        }

        public void ConnectionTimeoutGot(DbConnection connection, DbConnectionInterceptionContext<int> interceptionContext)
        {

        }

        public void DatabaseGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {

        }

        public void DatabaseGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {

        }

        public void DataSourceGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void DataSourceGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void Disposed(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
        }

        public void Disposing(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
        }

        public void EnlistedTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext)
        {
        }

        public void EnlistingTransaction(DbConnection connection, EnlistTransactionInterceptionContext interceptionContext)
        {
        }

        public void Opened(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
        }

        public void Opening(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
        {
            // Runs before every open, so the prompt can appear on any connection while the file is
            // missing; when Arguments.Execute has set AutoCreateDatabase, the open goes ahead
            // without asking.
            if (!File.Exists(connection.DataSource) && !Settings.AutoCreateDatabase)
            {
                AskForMissingDatabase();
            }
        }

        /// <summary>
        /// Kept apart so that Opening names no WPF type (Mono compiles a whole method at once).
        /// </summary>
        private static void AskForMissingDatabase()
        {
                // Owner ties the dialog to the application's main window while it is shown
                // modally.
                var missingDatabaseWindow = new MissingDatabaseWindow(true) { Owner = Application.Current.MainWindow };
                var results = missingDatabaseWindow.ShowDialog();
                // ShowDialog returns a bool?; null and false both count as a refusal, so only an
                // explicit true lets the application continue.
                if (!(results??false))
                {
                    Application.Current.Shutdown();
                }
        }

        public void ServerVersionGetting(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void ServerVersionGot(DbConnection connection, DbConnectionInterceptionContext<string> interceptionContext)
        {
        }

        public void StateGetting(DbConnection connection, DbConnectionInterceptionContext<System.Data.ConnectionState> interceptionContext)
        {
        }

        public void StateGot(DbConnection connection, DbConnectionInterceptionContext<System.Data.ConnectionState> interceptionContext)
        {
        }
    }

}
