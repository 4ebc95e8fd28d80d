using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using QuaveNix.CommandLine;
using QuaveNix.Licensing;

namespace QuaveNix
{
    /// <summary>
    /// The program's start: command line, splash, licence and edition, database, login, then the
    /// main window.
    /// </summary>
    public partial class App : Application
    {
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);
        private const int ATTACH_PARENT_PROCESS = -1;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            DispatcherUnhandledException += App_DispatcherUnhandledException;

            // the windows before the main window must not end the program when they close
            ShutdownMode = ShutdownMode.OnExplicitShutdown;

            // help and the verbs' messages go to the console the program was started from
            AttachConsole(ATTACH_PARENT_PROCESS);

            var results = new Parser().Parse<Arguments>(e.Args);
            if (results.HelpWasTriggered)
            {
                Shutdown();
                return;
            }
            var arguments = results.Value;
            arguments.Execute();

            // Light Edition does not support Command Line automation
            bool hasVerb = arguments.Import != null || arguments.ImportPayees != null || arguments.ImportPayers != null || arguments.RepairDatabase != null || arguments.Update != null;
            if (hasVerb && Utilities.CurrentEdition == Utilities.Editions.Light)
            {
                new UpgradeWindow().ShowDialog("CL");
                Shutdown();
                return;
            }

            SplashWindow splashWindow = null;
            if (!Globals.Silent)
            {
                splashWindow = new SplashWindow();
                MainWindow = splashWindow;
                splashWindow.Show();

                // an unlicensed copy is offered the License window; without a licence it runs as the Edition found
                if (LicenseManager.CurrentLicense == null)
                {
                    new LicenseWindow() { Owner = splashWindow }.ShowDialog();
                }
            }

            // the main window checks for updates at this address
            AutoUpdaterDotNET.AutoUpdater.AppCastURL = UpdateVerb.AppCastURL;

            // a missing database is asked for (MissingDatabaseWindow) while the main window is built
            var payersWindow = new PayersWindow();

            if (!Globals.Silent && new LoginWindow() { Owner = splashWindow }.ShowDialogIfSecure() != true)
            {
                Shutdown();
                return;
            }

            // the Import verbs use the main window as owner; a silent run keeps it hidden
            MainWindow = payersWindow;
            if (!Globals.Silent)
            {
                ShutdownMode = ShutdownMode.OnMainWindowClose;
                payersWindow.Show();
                splashWindow.Close();
            }

            int exitCode = arguments.RepairDatabase?.Execute() ?? 0;
            exitCode = arguments.Import?.Execute() ?? exitCode;
            exitCode = arguments.ImportPayers?.Execute() ?? exitCode;
            exitCode = arguments.ImportPayees?.Execute() ?? exitCode;
            exitCode = arguments.Update?.Execute() ?? exitCode;

            if (Globals.Silent)
            {
                Shutdown(exitCode);
            }
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            new SystemInfoWindow(e.Exception).ShowDialog();
            // the program goes on after the report
            e.Handled = true;
        }
    }
}
