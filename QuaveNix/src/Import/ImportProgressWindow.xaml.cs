/*
 * Window that lets the user stop a running operation: the caller passes in a cancellation token
 * source, and the cancel button signals it.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuaveNix.Import
{
	/// <summary>
	/// ImportProgressWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class ImportProgressWindow : Window
	{
		private System.Threading.CancellationTokenSource cancellationTokenSource;
		
		public ImportProgressWindow(System.Threading.CancellationTokenSource cancellationTokenSource)
		{
			InitializeComponent();
			this.cancellationTokenSource = cancellationTokenSource;
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			// Disabling the button first keeps further clicks from calling Cancel again.
			cancelButton.IsEnabled = false;
			cancellationTokenSource.Cancel();
		}
	}
}
