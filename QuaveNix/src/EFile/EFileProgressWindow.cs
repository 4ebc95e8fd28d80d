/*
 * Runs one e-file generation on a worker task while a modal dialog shows payer and payee progress.
 * EFile starts the task, then blocks in ShowDialog. The task reports through OnProgress, which
 * marshals onto the UI thread, and at the end sets canClose and closes the dialog. Window_Closing
 * refuses any close until then, and the Cancel button only signals the token given to the
 * generator.
 */
using System;
using System.ComponentModel;
using System.Windows;
using QuaveNix.Data;

namespace QuaveNix.EFile
{
    public partial class EFileProgressWindow : Window
    {
        private System.Threading.CancellationTokenSource cancellationTokenSource = new System.Threading.CancellationTokenSource();
        private EFile.EFileRequest eFileRequest;
        public EFile.EFileResponse eFileResponse;
        private bool canClose;

        public EFileProgressWindow()
        {
            InitializeComponent();
            DataContext = this;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            cancellationTokenSource.Cancel();
        }

        public bool EFile(EFile.EFileRequest request)
        {
            eFileRequest = request;
            System.Threading.CancellationToken cancellationToken = cancellationTokenSource.Token;

            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Creation sits inside the try, so an unsupported kind, state or year is shown
                    // as a message instead of being lost on the task.
                    EFile eFile = EFileFactory.Create(cancellationToken, eFileRequest);
                    eFile.OnProgress += OnProgress;
                    eFileResponse = eFile.CreateEFile(eFileRequest);
                }
                catch (Exception ex)
                {
                    // A generator that throws (e.g. on a form the file can not hold) ends the run
                    // with its message, so the dialog still closes.
                    eFileResponse = new EFile.EFileResponse { EFileRequest = eFileRequest };
                    Dispatcher.Invoke(() => MessageBox.Show(ex.Message, "E-File"));
                }

                Dispatcher.Invoke(() =>
                {
                    // canClose is set before Close so Window_Closing lets this close through.
                    canClose = true;
                    DialogResult = true;
                    Close();
                });
            }, cancellationToken);

            // ShowDialog returns only after the task's final Invoke, by which point eFileResponse
            // has been assigned on both paths.
            return ShowDialog().Value && eFileResponse.Success;
        }

        public void OnProgress(object sender, EFile.Progress e)
        {
            Dispatcher.Invoke(() =>
            {
                payerProgressBar.Tag = e.PayerName;

                // Shows whole payers done plus the fraction of the current one: payer 3 of 5 at
                // payee 4 of 8 gives 2 + 0.5 = 2.5 against a maximum of 5.
                double num = e.CurrentPayerNumber - 1;
                if (num < 0.0) num = 0.0;
                if (e.NumberOfPayees > 0)
                {
                    num += Convert.ToDouble(decimal.Divide(e.CurrentPayeeNumber, e.NumberOfPayees));
                }
                payerProgressBar.Value = num;
                payerProgressBar.Maximum = e.NumberOfPayers;

                payeeProgressBar.Tag = e.PayeeName;
                payeeProgressBar.Value = e.CurrentPayeeNumber;
                if (e.NumberOfPayees > 0)
                {
                    payeeProgressBar.Maximum = e.NumberOfPayees;
                }
                else
                {
                    // With no payee count, the maximum stays one above the value, so the bar never
                    // reads full.
                    payeeProgressBar.Maximum = payeeProgressBar.Value + 1.0;
                }
            });
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Every close is refused until the worker finishes, including the title bar and
            // keyboard; Cancel only requests cancellation and does not close the window.
            if (!canClose)
            {
                e.Cancel = true;
            }
        }
    }
}
