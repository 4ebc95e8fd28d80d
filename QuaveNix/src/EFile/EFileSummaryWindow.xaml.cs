/*
 * A WPF dialog that shows the result of generating an e-file and the next steps for submitting it.
 * ShowDialog(EFileResponse) must run first: it stores the response, fills label templates taken
 * from the XAML, and shows either manual-upload instructions or an in-app submission panel
 * depending on the e-file's Interface. The click handlers then read that stored response to open
 * attachments, websites and Explorer, or to submit. Submission and the activity-history link both
 * re-read the e-file record from a new QuaveNixContext and raise PropertyChanged so bound controls
 * refresh.
 */
using QuaveNix.Data;
using QuaveNix.EFile.IRS;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace QuaveNix.EFile
{
    /// <summary>
    /// Interaction logic for EFileSummaryWindow.xaml
    /// </summary>
    public partial class EFileSummaryWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for eFileResponse. It stays null until ShowDialog assigns it.
        /// </summary>
        private EFile.EFileResponse _eFileResponse;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies bindings only when the new value differs from the current one by Equals, so
        /// assigning the same response object raises nothing.
        /// </summary>
        public EFile.EFileResponse eFileResponse { get { return _eFileResponse; } set { if (Equals(_eFileResponse, value)) return; _eFileResponse = value; this.OnPropertyChanged("eFileResponse"); } }

        public EFileSummaryWindow()
        {
            InitializeComponent();

            // Makes the window its own binding source, so XAML bindings can resolve eFileResponse
            // and its members.
            this.DataContext = this;
        }

        public bool? ShowDialog(EFile.EFileResponse eFileResponse)
        {
            this.eFileResponse = eFileResponse;

            // Picks the first attachment whose Kind matches either transmittal name,
            // case-insensitively under the current culture. A null result hides the view link.
            var viewAttachment = eFileResponse.eFile.Attachments.FirstOrDefault(a => "IRS Transmittal Summary".Equals(a.Kind, StringComparison.CurrentCultureIgnoreCase) ||
                                                                "SSA Transmittal 6559".Equals(a.Kind, StringComparison.CurrentCultureIgnoreCase));
            if (viewAttachment != null)
            {
                // The text set in XAML is a format template, and its {0} receives the attachment's
                // Kind.
                viewTextBlock.Text = string.Format(viewTextBlock.Text, viewAttachment.Kind);
                // Gives the hyperlink the attachment, which ViewHyperlink_Click reads back from
                // the sender's DataContext.
                viewHyperlink.DataContext = viewAttachment;
            }
            else
            {
                viewLabel.Visibility = Visibility.Collapsed;
            }

            totalPayersLabel.Content = eFileResponse.NumberOfDistinctPayers.ToString();
            totalPayeesLabel.Content = eFileResponse.NumberOfPayees.ToString();

            string entityName;

            // Interfaces with a service submitted from this window show step2InterfaceGrid.
            // IRS_AIR_UI and any unknown interface show manual-upload steps, where entityName
            // fills each label template.
            switch (eFileResponse.eFile.Interface)
            {
                case "IRS_AIR_UI":
                    step2ManualGrid.Visibility = Visibility.Visible;
                    step2InterfaceGrid.Visibility = Visibility.Collapsed;

                    entityName = "IRS AIR Site";
                    uploadEFileLabel.Content = string.Format(uploadEFileLabel.Content.ToString(), entityName);
                    browseTextBlock.Text = string.Format(browseTextBlock.Text, entityName);
                    logonLabel.Content = string.Format(logonLabel.Content.ToString(), entityName);
                    fileSizeLabel.Content = string.Format(fileSizeLabel.Content.ToString(), eFileResponse.Size);
                    filenameTextBox.Text = eFileResponse.EFileRequest.Filename;
                    break;
                case "MAG_FIRE":
                case "MAG_AIR":
                    step2InterfaceGrid.Visibility = Visibility.Visible;
                    step2ManualGrid.Visibility = Visibility.Collapsed;
                    submitEFileLabel.Content = string.Format(submitEFileLabel.Content.ToString(), "QUAVENIX System");
                    break;
                case "IRS_IRIS":
                    step2InterfaceGrid.Visibility = Visibility.Visible;
                    step2ManualGrid.Visibility = Visibility.Collapsed;
                    submitEFileLabel.Content = string.Format(submitEFileLabel.Content.ToString(), "IRS IRIS System");
                    break;
                // SSA_EWRWS also has a matching branch in submitButton_Click.
                case "SSA_EWRWS":
                    step2InterfaceGrid.Visibility = Visibility.Visible;
                    step2ManualGrid.Visibility = Visibility.Collapsed;
                    submitEFileLabel.Content = string.Format(submitEFileLabel.Content.ToString(), "SSA EWRWS System");
                    break;
                // Names the upload destination. A state code found in StatesList gives its mapped
                // name plus " state", and an unknown code gives just "state". With no state, a W2
                // gives "SSA Website" and any other kind gives "IRS FIRE Site".
                default:
                    step2ManualGrid.Visibility = Visibility.Visible;
                    step2InterfaceGrid.Visibility = Visibility.Collapsed;

                    if (!string.IsNullOrWhiteSpace(eFileResponse.EFileRequest.State))
                    {
                        var states = new StatesList();
                        if (states.ContainsKey(eFileResponse.EFileRequest.State))
                        {
                            entityName = states[eFileResponse.EFileRequest.State] + " state";
                        }
                        else
                        {
                            entityName = "state";
                        }
                    }
                    else
                    {
                        if(eFileResponse.eFile.Kind == "W2")
                        {
                            entityName = "SSA Website";
                        }
                        else
                        {
                            entityName = "IRS FIRE Site";
                        }
                        
                    }
                    uploadEFileLabel.Content = string.Format(uploadEFileLabel.Content.ToString(), entityName);
                    browseTextBlock.Text = string.Format(browseTextBlock.Text, entityName);
                    logonLabel.Content = string.Format(logonLabel.Content.ToString(), entityName);
                    fileSizeLabel.Content = string.Format(fileSizeLabel.Content.ToString(), eFileResponse.Size);
                    filenameTextBox.Text = eFileResponse.EFileRequest.Filename;
                    break;
            }

            // Opens the window modally only after every label has been formatted.
            return base.ShowDialog();
        }

        private void ViewHyperlink_Click(object sender, RoutedEventArgs e)
        {
            var hyperlink = sender as System.Windows.Documents.Hyperlink;
            var attachment = hyperlink?.DataContext as EFileAttachment;
            // Each view goes into a new temp folder named by a GUID in "N" format (32 hex digits),
            // so files with the same original name do not collide.
            var filename = System.IO.Path.GetTempPath();
            filename = System.IO.Path.Combine(filename, System.Guid.NewGuid().ToString("N"));
            if (!System.IO.Directory.Exists(filename))
            {
                System.IO.Directory.CreateDirectory(filename);
            }
            // GetFileName keeps only the name part of OriginalFilename and drops any directory it
            // contains.
            filename = System.IO.Path.Combine(filename, System.IO.Path.GetFileName(attachment.OriginalFilename));
            attachment.Save(filename);
            // Starts the saved file by path, so the system's default handler for its extension
            // opens it.
            System.Diagnostics.Process.Start(filename);
        }

        private void browseHyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(eFileResponse.WebSite))
            {
                System.Diagnostics.Process.Start(eFileResponse.WebSite);
            }
        }

        private void browse1042Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens a fixed IRS PDF address for Form 1042.
            System.Diagnostics.Process.Start("https://www.irs.gov/pub/irs-pdf/f1042.pdf");
        }

        private void filenameButton_Click(object sender, RoutedEventArgs e)
        {
            // Explorer's /select argument opens the folder with the generated file highlighted.
            // The quotes keep paths with spaces intact.
            System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + eFileResponse.EFileRequest.Filename + "\"");
        }

        /// <summary>
        /// async void as an event handler. Loads the record into this context so the changes the
        /// service makes to localEFile are saved by SaveChanges on the same context.
        /// </summary>
        private async void submitButton_Click(object sender, RoutedEventArgs e)
        {
            using (var context = new QuaveNixContext())
            {
                var localEFile = context.EFiles.FirstOrDefault(f => f.RecordNumber == eFileResponse.eFile.RecordNumber);

                // Submits only while the stored status is "Created". Any other status leaves the
                // record and the display unchanged.
                if (localEFile.Status == "Created")
                {
                    eFileResponse.eFile = localEFile;
                    // eFile was replaced inside the same response object, and the property setter
                    // would see no change, so the event is raised directly.
                    this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("eFileResponse"));

                    // An interface other than these four calls no service, but changes are still
                    // saved.
                    if (localEFile.Interface == "MAG_FIRE")
                    {
                        await FireService.SubmitAsync(localEFile);
                    }
                    else if (localEFile.Interface == "MAG_AIR")
                    {
                        await IRS.AirService.SubmitAsync(localEFile);
                    }
                    else if (localEFile.Interface == "IRS_IRIS")
                    {
                        await IrisService.SubmitAsync(localEFile);
                    }
                    else if (localEFile.Interface == "SSA_EWRWS")
                    {
                        await SsaService.SubmitAsync(localEFile);
                    }

                    // Runs SaveChanges on a thread-pool thread so the UI thread stays responsive
                    // while saving.
                    await Task.Run(() =>
                        context.SaveChanges()
                    );
                }
            }
        }

        private void previousEFilingsHyperlink_Click(object sender, RoutedEventArgs e)
        {
            var efileActivityWindow = new EFileActivityWindow()
            {
                Owner = this
            };

            // Blocks until the activity window closes, then re-reads the record so bindings show
            // its current stored state.
            efileActivityWindow.ShowDialog();

            using (var context = new QuaveNixContext())
            {
                var updatedEFile = context.EFiles.FirstOrDefault(f => f.RecordNumber == eFileResponse.eFile.RecordNumber);
                eFileResponse.eFile = updatedEFile;
                this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("eFileResponse"));

            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate to a local so a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
}
