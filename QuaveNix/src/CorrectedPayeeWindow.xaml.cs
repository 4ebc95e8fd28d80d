/*
 * A modal dialog that asks how a payee is to be corrected. Each of the three buttons stores its
 * choice in CorrectionKind, sets DialogResult to true and closes the window. A caller should
 * therefore read CorrectionKind only after ShowDialog returns true.
 */
using System.Windows;

namespace QuaveNix
{
    public partial class CorrectedPayeeWindow : Window
    {
        public enum CorrectionKinds { CorrectAndRePrint, CorrectPrintAndEfile, CorrectSecond }
        /// <summary>
        /// If the dialog closes without a button click, this keeps its default value,
        /// CorrectAndRePrint.
        /// </summary>
        public CorrectionKinds CorrectionKind;

        public CorrectedPayeeWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The native window handle first exists here, so the window chrome can be changed at this
        /// point.
        /// </summary>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            WpfWindowHelper.HideSysMenu(this);
            WpfWindowHelper.HideMinimizeAndMaximizeBoxes(this);
            base.OnSourceInitialized(e);
        }

        private void correction1Button_Click(object sender, RoutedEventArgs e)
        {
            this.CorrectionKind = CorrectionKinds.CorrectAndRePrint;
            this.DialogResult = true;
            Close();
        }

        private void correction2Button_Click(object sender, RoutedEventArgs e)
        {
            this.CorrectionKind = CorrectionKinds.CorrectPrintAndEfile;
            this.DialogResult = true;
            Close();
        }

        private void correction3Button_Click(object sender, RoutedEventArgs e)
        {
            this.CorrectionKind = CorrectionKinds.CorrectSecond;
            this.DialogResult = true;
            Close();
        }
    }
}
